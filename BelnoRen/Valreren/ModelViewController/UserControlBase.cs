using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Valreren.Framework.Business.Interfaces;
using Valreren.Utilities.Logging;

namespace Valreren.ModelViewController
{
    /// <summary>
    /// Base of the views that are user controls (the grids): like MVCViewBase, each instance asks
    /// the remoting client configuration for its own controller.
    /// </summary>
    public class UserControlBase : UserControl, IMVCView
    {
        protected IMVCController controller_ = null;

        public UserControlBase()
        {
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                return;
            try
            {
                controller_ = (Remoting.Configuration.RemotingConfigBase.Instance as BelnoRen.Configuration.IRemotingClientConfig).CreateController(this);
            }
            catch (System.Configuration.ConfigurationErrorsException)
            {
            }
        }

        public bool IsConnected
        {
            get { return controller_ != null && controller_.IsConnected; }
        }

        public T Controller<T>() where T : class, IMVCController
        {
            return controller_ as T;
        }

        public virtual void Initialized(object sender, EventArgs e)
        {
            Log.Error(MethodBase.GetCurrentMethod().Name + " not implemented", Name, ValreRenCategory.Framework);
            throw new NotImplementedException("Inheritors must implement this method");
        }

        public virtual void DataIsDirty(object sender, BusinessObjectEventArgs e)
        {
        }

        public void TimerUpdate()
        {
        }
    }
}
