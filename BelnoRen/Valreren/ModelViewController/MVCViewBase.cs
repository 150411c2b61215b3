/*
 * Base form for MVC views. The constructor asks the remoting configuration to create a controller
 * for this view, and the controller is dropped again when the form closes. IsConnected is false
 * whenever no controller is held, including after the constructor swallowed a
 * ConfigurationErrorsException. Views must override Initialized and DataIsDirty, because the base
 * versions log an error and throw.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

using Valreren.Framework.Business.Interfaces;
using Valreren.Utilities.Logging;

namespace Valreren.ModelViewController
{
    #region IMVCView
    public interface IMVCView
    {
        void Initialized(object sender, System.EventArgs e);
        bool IsConnected { get; }
        void DataIsDirty(object sender, Valreren.Framework.Business.Interfaces.BusinessObjectEventArgs e);

        void TimerUpdate();
        bool Visible { get; set;  }
    }
    #endregion IMVCView

    public class MVCViewBase : BelnoRen.ValrerenForm, IMVCView, ISynchronizeInvoke
    {
        protected IMVCController controller_ = null;
        private System.ComponentModel.IContainer components = null;

        #region Constructors

        public MVCViewBase() : base()
        {
            InitializeComponent();
            FormClosed += new FormClosedEventHandler(MVCViewBase_FormClosed);

            try
            {
                // Only ConfigurationErrorsException is caught here. controller_ then stays null
                // and the view runs unconnected.
                controller_ = (Remoting.Configuration.RemotingConfigBase.Instance as BelnoRen.Configuration.IRemotingClientConfig).CreateController(this);
            }
            
            catch (System.Configuration.ConfigurationErrorsException) 
            {
            }
        }

        void MVCViewBase_FormClosed(object sender, FormClosedEventArgs e)
        {
            // After close, IsConnected returns false and Controller<T>() returns null.
            controller_ = null;
        }
        #endregion Constructors

        #region public

        public bool IsConnected
        {get
            {
                bool isOK = false;
                if (null != controller_)
                {
                    isOK = controller_.IsConnected;
                }

                return isOK;
            }
        }

        public T Controller<T>() where T:class, Valreren.ModelViewController.IMVCController
        {
            // Returns null when no controller is held or when it is not a T.
            return controller_ as T;
        }
        #endregion public

        public virtual void Initialized(object sender, EventArgs e)
        {
            // The base version logs and then throws NotImplementedException, so a view that
            // receives this call must override it without calling base.
            Log.Error(MethodBase.GetCurrentMethod().Name + " not implemented", Name, ValreRenCategory.Framework);
            throw new System.NotImplementedException("Inheritors must implement this method");
        }

        public virtual void DataIsDirty(object sender, Valreren.Framework.Business.Interfaces.BusinessObjectEventArgs e)
        {
            Log.Error(MethodBase.GetCurrentMethod().Name + " not implemented", Name, ValreRenCategory.Framework);
            throw new System.NotImplementedException("Inheritors must implement this method");
        }

        public void TimerUpdate()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MVCViewBase));
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MVCViewBase";
            this.Text = "MVCViewBase";
            this.ResumeLayout(false);
        }
    }
}
