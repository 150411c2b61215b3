using System;

namespace Valreren.Utilities
{
    #region Command Routing

    /// <summary>
    /// Identifies different routing directives for a Engine request
    /// </summary>
    [Serializable()]
    public enum CommandRouting
    {
        /// <summary>
        /// Invalid value
        /// </summary>
        NotDefined,

        /// <summary>
        /// Make a call while on the road via PCT
        /// </summary>
        PCT,

        /// <summary>
        /// Issue command to Griffin.
        /// </summary>
        LGPRS,
        // Named so by the business layer (Valreren.Business).
        Manual = 3,
        VIA_LGRPS,
        VIA_RDC,
    }

    #endregion
}
