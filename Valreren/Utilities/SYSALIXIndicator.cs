/*
 * A process-wide static switch that starts false and is read and written through IsSYSALIX, with
 * one value shared by all callers.
 */
#region Using Directives

using System;

#endregion

namespace Valreren.Utilities {
    public static class SYSALIXIndicator {
        #region Variables
        private static Boolean m_IsSYSALIX = false;
        #endregion

        #region Static Accessors
        public static Boolean IsSYSALIX {
            get { return m_IsSYSALIX; }
            set { m_IsSYSALIX = value; }
        }
        #endregion
    }
}
