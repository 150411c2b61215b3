namespace BelnoRen.Views {
    partial class AlarmSummaryOneOwner {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private BelnoRen.Views.AlarmSummaryGridOneOwner m_alarmGrid;
        private DevExpress.XtraEditors.SimpleButton btAckSelected;
        private DevExpress.XtraEditors.SimpleButton btAckAll;
    }
}
