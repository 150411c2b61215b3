/*
 * Container lengths whose numeric values equal the length in feet, 40 or 20.
 */
namespace ContainerPlanModel.Generator
{
    public enum SizeInFeet
    {
        Feet40 = 40,
        Feet20 = 20
    }
}
