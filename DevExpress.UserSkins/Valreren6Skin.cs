/*
 * Exposes a fixed pair of skin strings through a read-only property.
 */
using DevExpress.UserSkins;

namespace DevExpress.UserSkins
{
    public class Valreren6Skin
    {
        public Valreren6Skin()
        {
        }

        public string[] SkinInfo1
        {
            get
            {
                // Each read returns a new array, so changing one result leaves later reads
                // unaffected.
                return new string[] { "Valreren6Skin", "valreren6skin." };
            }
        }
       
    }
}
