/*
 * A user extract named User with an empty password and no action list, whose IsUserPermitted
 * always returns true; the null list is never read.
 */
using System;

namespace Valreren.Foundation.UserAuthenticationCommon
{
    [Serializable]
    public class SuperUser : UserAccountExtract
    {
        #region Constructors
        public SuperUser()
            : base("User", "", null, false) { }
        #endregion

        #region Public Methods
        public override bool IsUserPermitted(Valreren.Domain.TechnicalServices.RcEventLog.RcUserActionIDs actionID)
        {
            return true;
        }
        #endregion
    }
}
