/*
 * Describes one change to propagate: the target identity goes to the base event args, while the
 * reflected method and the argument array to replay with it are kept here, along with a settable
 * transaction serial.
 */
#region Using Directives
using System;
using System.Reflection;

#endregion

namespace Valreren.Framework.Business.Interfaces {
    [Serializable]
    public class PropagateChangesEventArgs : BusinessObjectEventArgs {
        private MethodInfo method_;
        private Object[] args_;

        /// <summary>
        /// Starts at zero and is never set by either constructor, so callers assign TransactSerial
        /// after construction.
        /// </summary>
        private long t = 0;

        public Int64 TransactSerial {
            get { return t; }
            set { t = value; }
        }

        public PropagateChangesEventArgs(
            string primaryClientInterfaceName, Guid id,
            MethodInfo method, params Object[] args)
            : base(primaryClientInterfaceName, id) {
            method_ = method;
            args_ = args;
        }

        public PropagateChangesEventArgs(IBusinessObject businessObject,
            MethodInfo method, params Object[] args)
            : base(businessObject) {
            method_ = method;
            args_ = args;
        }

        public MethodInfo Method {
            get { return method_; }
        }

        public Object[] Args {
            get { return args_; }
        }
    }
}
