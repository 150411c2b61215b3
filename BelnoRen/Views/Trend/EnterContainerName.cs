/*
 * Shows a small dialog asking for a container name, closed through the OK or Cancel button's
 * DialogResult. On closing, the text box content is copied into m_ContID, which NameToSearch
 * returns. Callers read NameToSearch after ShowDialog returns and check the dialog result to tell
 * OK from Cancel.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace BelnoRen.Views.Trend
{
  public class EnterContainerName : System.Windows.Forms.Form
  {
    private System.Windows.Forms.Label label1;
    private TextBox txtContID;
    private Label label2;
    private Button butCancel;
    private Button butOK;
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private string m_ContID = "";

    public EnterContainerName()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
    }

    public string NameToSearch
    {
      get
      {
        return this.m_ContID;
      }
    }

    void EnterContainerName_FormClosing( object sender, FormClosingEventArgs e )
    {
      // Runs on every close, Cancel included; before the first close NameToSearch returns an empty
      // string.
      m_ContID = txtContID.Text;
    }
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if ( disposing && components != null )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( EnterContainerName ) );
      this.label1 = new System.Windows.Forms.Label();
      this.txtContID = new System.Windows.Forms.TextBox();
      this.label2 = new System.Windows.Forms.Label();
      this.butCancel = new System.Windows.Forms.Button();
      this.butOK = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // label1
      // 
      this.label1.AccessibleDescription = null;
      this.label1.AccessibleName = null;
      resources.ApplyResources( this.label1, "label1" );
      this.label1.Font = null;
      this.label1.Name = "label1";
      // 
      // txtContID
      // 
      this.txtContID.AccessibleDescription = null;
      this.txtContID.AccessibleName = null;
      resources.ApplyResources( this.txtContID, "txtContID" );
      this.txtContID.BackgroundImage = null;
      this.txtContID.Font = null;
      this.txtContID.Name = "txtContID";
      // 
      // label2
      // 
      this.label2.AccessibleDescription = null;
      this.label2.AccessibleName = null;
      resources.ApplyResources( this.label2, "label2" );
      this.label2.Font = null;
      this.label2.Name = "label2";
      // 
      // butCancel
      // 
      this.butCancel.AccessibleDescription = null;
      this.butCancel.AccessibleName = null;
      resources.ApplyResources( this.butCancel, "butCancel" );
      this.butCancel.BackgroundImage = null;
      this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.butCancel.Font = null;
      this.butCancel.Name = "butCancel";
      this.butCancel.UseVisualStyleBackColor = true;
      // 
      // butOK
      // 
      this.butOK.AccessibleDescription = null;
      this.butOK.AccessibleName = null;
      resources.ApplyResources( this.butOK, "butOK" );
      this.butOK.BackgroundImage = null;
      this.butOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.butOK.Font = null;
      this.butOK.Name = "butOK";
      this.butOK.UseVisualStyleBackColor = true;
      // 
      // EnterContainerName
      // 
      this.AcceptButton = this.butOK;
      this.AccessibleDescription = null;
      this.AccessibleName = null;
      resources.ApplyResources( this, "$this" );
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackgroundImage = null;
      this.CancelButton = this.butCancel;
      this.ControlBox = false;
      this.Controls.Add( this.butOK );
      this.Controls.Add( this.butCancel );
      this.Controls.Add( this.label2 );
      this.Controls.Add( this.txtContID );
      this.Controls.Add( this.label1 );
      this.Font = null;
      this.Icon = null;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "EnterContainerName";
      this.ShowIcon = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.EnterContainerName_FormClosing );
      this.ResumeLayout( false );
      this.PerformLayout();

    }
    #endregion

  }
}
