using System;

using Valreren.Framework.Utilities;
#region Using Directives


#endregion

namespace Valreren.Utilities.Exceptions {
    public class ExceptionHelper {
        public static void HandleException(Exception ex, string policyName) {
            TextLog.WriteErrorLog(ex.ToString());
        }
        public static void HandleException(Exception ex, Logging.ValreRenCategory policy) {
            string policyName = policy.ToString();
            HandleException(ex, policyName);
        }
    }
}
