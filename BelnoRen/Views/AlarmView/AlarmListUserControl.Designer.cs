namespace BelnoRen.Views.AlarmView
{
    partial class AlarmListUserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.iAlarmBaseGridControl = new DevExpress.XtraGrid.GridControl();
            this.iAlarmBaseBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colIsAcked = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDelayAppear = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAckName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInAlarm = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAlarmText = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNormalTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOwnerName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAlarmTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAlarmKind = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDelayDisappear = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAckTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.iAlarmBaseGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iAlarmBaseBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // iAlarmBaseGridControl
            // 
            this.iAlarmBaseGridControl.DataSource = this.iAlarmBaseBindingSource;
            this.iAlarmBaseGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.iAlarmBaseGridControl.EmbeddedNavigator.Name = "";
            this.iAlarmBaseGridControl.Location = new System.Drawing.Point(0, 0);
            this.iAlarmBaseGridControl.MainView = this.gridView1;
            this.iAlarmBaseGridControl.Name = "iAlarmBaseGridControl";
            this.iAlarmBaseGridControl.Size = new System.Drawing.Size(690, 479);
            this.iAlarmBaseGridControl.TabIndex = 2;
            this.iAlarmBaseGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // iAlarmBaseBindingSource
            // 
            this.iAlarmBaseBindingSource.DataSource = typeof(Valreren.Framework.Business.Interfaces.IAlarm);
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colIsAcked,
            this.colDelayAppear,
            this.colAckName,
            this.colInAlarm,
            this.colAlarmText,
            this.colNormalTime,
            this.colOwnerName,
            this.colAlarmTime,
            this.colAlarmKind,
            this.colDelayDisappear,
            this.colAckTime});
            this.gridView1.GridControl = this.iAlarmBaseGridControl;
            this.gridView1.Name = "gridView1";
            // 
            // colIsAcked
            // 
            this.colIsAcked.Caption = "IsAcked";
            this.colIsAcked.FieldName = "IsAcked";
            this.colIsAcked.Name = "colIsAcked";
            this.colIsAcked.Visible = true;
            this.colIsAcked.VisibleIndex = 0;
            // 
            // colDelayAppear
            // 
            this.colDelayAppear.Caption = "DelayAppear";
            this.colDelayAppear.FieldName = "DelayAppear";
            this.colDelayAppear.Name = "colDelayAppear";
            this.colDelayAppear.Visible = true;
            this.colDelayAppear.VisibleIndex = 1;
            // 
            // colAckName
            // 
            this.colAckName.Caption = "AckName";
            this.colAckName.FieldName = "AckName";
            this.colAckName.Name = "colAckName";
            this.colAckName.Visible = true;
            this.colAckName.VisibleIndex = 2;
            // 
            // colInAlarm
            // 
            this.colInAlarm.Caption = "InAlarm";
            this.colInAlarm.FieldName = "InAlarm";
            this.colInAlarm.Name = "colInAlarm";
            this.colInAlarm.Visible = true;
            this.colInAlarm.VisibleIndex = 3;
            // 
            // colAlarmText
            // 
            this.colAlarmText.Caption = "AlarmText";
            this.colAlarmText.FieldName = "AlarmText";
            this.colAlarmText.Name = "colAlarmText";
            this.colAlarmText.Visible = true;
            this.colAlarmText.VisibleIndex = 4;
            // 
            // colNormalTime
            // 
            this.colNormalTime.Caption = "NormalTime";
            this.colNormalTime.FieldName = "NormalTime";
            this.colNormalTime.Name = "colNormalTime";
            this.colNormalTime.Visible = true;
            this.colNormalTime.VisibleIndex = 5;
            // 
            // colOwnerName
            // 
            this.colOwnerName.Caption = "OwnerName";
            this.colOwnerName.FieldName = "OwnerName";
            this.colOwnerName.Name = "colOwnerName";
            this.colOwnerName.Visible = true;
            this.colOwnerName.VisibleIndex = 6;
            // 
            // colAlarmTime
            // 
            this.colAlarmTime.Caption = "AlarmTime";
            this.colAlarmTime.FieldName = "AlarmTime";
            this.colAlarmTime.Name = "colAlarmTime";
            this.colAlarmTime.Visible = true;
            this.colAlarmTime.VisibleIndex = 7;
            // 
            // colAlarmKind
            // 
            this.colAlarmKind.Caption = "AlarmKind";
            this.colAlarmKind.FieldName = "AlarmKind";
            this.colAlarmKind.Name = "colAlarmKind";
            this.colAlarmKind.Visible = true;
            this.colAlarmKind.VisibleIndex = 8;
            // 
            // colDelayDisappear
            // 
            this.colDelayDisappear.Caption = "DelayDisappear";
            this.colDelayDisappear.FieldName = "DelayDisappear";
            this.colDelayDisappear.Name = "colDelayDisappear";
            this.colDelayDisappear.Visible = true;
            this.colDelayDisappear.VisibleIndex = 9;
            // 
            // colAckTime
            // 
            this.colAckTime.Caption = "AckTime";
            this.colAckTime.FieldName = "AckTime";
            this.colAckTime.Name = "colAckTime";
            this.colAckTime.Visible = true;
            this.colAckTime.VisibleIndex = 10;
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 442);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(690, 37);
            this.panel1.TabIndex = 3;
            // 
            // AlarmListUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.iAlarmBaseGridControl);
            this.Name = "AlarmListUserControl";
            this.Size = new System.Drawing.Size(690, 479);
            ((System.ComponentModel.ISupportInitialize)(this.iAlarmBaseGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iAlarmBaseBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraGrid.GridControl iAlarmBaseGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn colIsAcked;
        private DevExpress.XtraGrid.Columns.GridColumn colDelayAppear;
        private DevExpress.XtraGrid.Columns.GridColumn colAckName;
        private DevExpress.XtraGrid.Columns.GridColumn colInAlarm;
        private DevExpress.XtraGrid.Columns.GridColumn colAlarmText;
        private DevExpress.XtraGrid.Columns.GridColumn colNormalTime;
        private DevExpress.XtraGrid.Columns.GridColumn colOwnerName;
        private DevExpress.XtraGrid.Columns.GridColumn colAlarmTime;
        private DevExpress.XtraGrid.Columns.GridColumn colAlarmKind;
        private DevExpress.XtraGrid.Columns.GridColumn colDelayDisappear;
        private DevExpress.XtraGrid.Columns.GridColumn colAckTime;
        private System.Windows.Forms.Panel panel1;
        public System.Windows.Forms.BindingSource iAlarmBaseBindingSource;
    }
}
