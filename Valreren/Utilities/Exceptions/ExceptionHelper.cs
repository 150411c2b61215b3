/*
 * Extension methods that send exceptions to the error text log. Every overload ends in the string
 * one, which writes ex.ToString() and does not use the policy name; the overload without a policy
 * uses the General category.
 */
using System;

using Valreren.Framework.Utilities;
#region Using Directives


#endregion

namespace Valreren.Utilities.Exceptions {
    public static class ExceptionHelper {
        public static void HandleException(this Exception ex) {
            HandleException(ex, Logging.ValreRenCategory.General);
        }
        public static void HandleException(this Exception ex, string policyName) {
            TextLog.WriteErrorLog(ex.ToString());
        }
        public static void HandleException(this Exception ex, Logging.ValreRenCategory policy) {
            string policyName = policy.ToString();
            HandleException(ex, policyName);
        }
    }
}
