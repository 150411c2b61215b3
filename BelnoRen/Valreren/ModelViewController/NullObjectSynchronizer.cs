using System;
using System.ComponentModel;
using Valreren.Framework.Business.Interfaces;

namespace Valreren.ModelViewController
{
    /// <summary>
    /// The view of a controller that has none: it ignores the callbacks and runs every invoke on
    /// the calling thread.
    /// </summary>
    public class NullObjectSynchronizer : IMVCView, ISynchronizeInvoke
    {
        public void Initialized(object sender, EventArgs e) { }

        public bool IsConnected { get { return true; } }

        public void DataIsDirty(object sender, BusinessObjectEventArgs e) { }

        public void TimerUpdate() { }

        public bool Visible { get; set; }

        public bool InvokeRequired { get { return false; } }

        public IAsyncResult BeginInvoke(Delegate method, object[] args)
        {
            throw new NotSupportedException();
        }

        public object EndInvoke(IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        public object Invoke(Delegate method, object[] args)
        {
            return method.DynamicInvoke(args);
        }
    }
}
