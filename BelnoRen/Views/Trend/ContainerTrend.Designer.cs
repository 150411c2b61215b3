using DevExpress.XtraCharts;
using Valreren.Translation;

namespace BelnoRen.Views.Trend
{
   partial class ContainerTrend
   {
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;
      private ChartControl chartControl1;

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

      #region Windows Form Designer generated code

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContainerTrend));
         DevExpress.XtraCharts.XYDiagram xyDiagram1 = new DevExpress.XtraCharts.XYDiagram();
         DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
         DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel1 = new DevExpress.XtraCharts.PointSeriesLabel();
         DevExpress.XtraCharts.PointOptions pointOptions1 = new DevExpress.XtraCharts.PointOptions();
         DevExpress.XtraCharts.LineSeriesView lineSeriesView1 = new DevExpress.XtraCharts.LineSeriesView();
         DevExpress.XtraCharts.Series series2 = new DevExpress.XtraCharts.Series();
         DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel2 = new DevExpress.XtraCharts.PointSeriesLabel();
         DevExpress.XtraCharts.LineSeriesView lineSeriesView2 = new DevExpress.XtraCharts.LineSeriesView();
         DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel3 = new DevExpress.XtraCharts.PointSeriesLabel();
         DevExpress.XtraCharts.LineSeriesView lineSeriesView3 = new DevExpress.XtraCharts.LineSeriesView();
         this.chartControl1 = new DevExpress.XtraCharts.ChartControl();
         this.cbLabels = new System.Windows.Forms.CheckBox();
         this.cbShowPoints = new System.Windows.Forms.CheckBox();
         this.lblCursor = new System.Windows.Forms.Label();
         this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
         ((System.ComponentModel.ISupportInitialize)(this.chartControl1)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel1)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(lineSeriesView1)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(series2)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel2)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(lineSeriesView2)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel3)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(lineSeriesView3)).BeginInit();
         this.SuspendLayout();
         //
         // chartControl1
         //
         resources.ApplyResources(this.chartControl1, "chartControl1");
         this.chartControl1.AutoLayoutSettingsEnabled = false;
         //
         // chartControl1.Diagram
         //
         xyDiagram1.AxisX.DateTimeMeasureUnit = DevExpress.XtraCharts.DateTimeMeasurementUnit.Minute;
         xyDiagram1.AxisX.DateTimeOptions.Format = DevExpress.XtraCharts.DateTimeFormat.General;
         xyDiagram1.AxisX.Interlaced = true;
         xyDiagram1.AxisX.Label.Angle = ((int)(resources.GetObject("resource.Angle")));
         xyDiagram1.AxisX.Label.Antialiasing = true;
         xyDiagram1.AxisX.Range.ScrollingRange.SideMarginsEnabled = true;
         xyDiagram1.AxisX.Range.SideMarginsEnabled = true;
         xyDiagram1.AxisX.VisibleInPanesSerializable = "-1";
         xyDiagram1.AxisY.Range.ScrollingRange.SideMarginsEnabled = true;
         xyDiagram1.AxisY.Range.SideMarginsEnabled = true;
         xyDiagram1.AxisY.Title.Text = resources.GetString("resource.Text");
         xyDiagram1.AxisY.VisibleInPanesSerializable = "-1";
         xyDiagram1.EnableAxisXScrolling = true;
         xyDiagram1.EnableAxisXZooming = true;
         xyDiagram1.EnableAxisYScrolling = true;
         xyDiagram1.EnableAxisYZooming = true;
         this.chartControl1.Diagram = xyDiagram1;
         this.chartControl1.Legend.Antialiasing = true;
         this.chartControl1.Legend.MaxHorizontalPercentage = 30D;
         this.chartControl1.Name = "chartControl1";
         //
         // series1
         //
         series1.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
         pointSeriesLabel1.Antialiasing = true;
         pointSeriesLabel1.LineVisible = true;
         pointSeriesLabel1.Visible = false;
         series1.Label = pointSeriesLabel1;
         resources.ApplyResources(series1, "series1");
         pointOptions1.PointView = DevExpress.XtraCharts.PointView.ArgumentAndValues;
         series1.PointOptions = pointOptions1;
         series1.View = lineSeriesView1;
         //
         // series2
         //
         pointSeriesLabel2.LineVisible = true;
         series2.Label = pointSeriesLabel2;
         resources.ApplyResources(series2, "series2");
         series2.View = lineSeriesView2;
         this.chartControl1.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
        series1,
        series2};
         pointSeriesLabel3.LineVisible = true;
         this.chartControl1.SeriesTemplate.Label = pointSeriesLabel3;
         this.chartControl1.SeriesTemplate.View = lineSeriesView3;
         this.chartControl1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.chartControl1_MouseMove);
         //
         // cbLabels
         //
         resources.ApplyResources(this.cbLabels, "cbLabels");
         this.cbLabels.Name = "cbLabels";
         this.cbLabels.UseVisualStyleBackColor = true;
         this.cbLabels.CheckedChanged += new System.EventHandler(this.cbLabels_CheckedChanged);
         //
         // cbShowPoints
         //
         resources.ApplyResources(this.cbShowPoints, "cbShowPoints");
         this.cbShowPoints.Checked = true;
         this.cbShowPoints.CheckState = System.Windows.Forms.CheckState.Checked;
         this.cbShowPoints.Name = "cbShowPoints";
         this.cbShowPoints.UseVisualStyleBackColor = true;
         this.cbShowPoints.CheckedChanged += new System.EventHandler(this.cbShowPoints_CheckedChanged);
         //
         // lblCursor
         //
         resources.ApplyResources(this.lblCursor, "lblCursor");
         this.lblCursor.BackColor = System.Drawing.SystemColors.Info;
         this.lblCursor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
         this.lblCursor.Name = "lblCursor";
         //
         // checkedListBox1
         //
         resources.ApplyResources(this.checkedListBox1, "checkedListBox1");
         this.checkedListBox1.BackColor = System.Drawing.SystemColors.Control;
         this.checkedListBox1.CheckOnClick = true;
         this.checkedListBox1.FormattingEnabled = true;
         this.checkedListBox1.Name = "checkedListBox1";
         this.checkedListBox1.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBox1_ItemCheck);
         //
         // ContainerTrend
         //
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.checkedListBox1);
         this.Controls.Add(this.lblCursor);
         this.Controls.Add(this.cbShowPoints);
         this.Controls.Add(this.cbLabels);
         this.Controls.Add(this.chartControl1);
         this.Name = "ContainerTrend";
         this.ShowInTaskbar = false;
         this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ContainerTrend_FormClosing);
         this.Load += new System.EventHandler(this.ContainerTrend_Load);
         ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel1)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(lineSeriesView1)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel2)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(lineSeriesView2)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(series2)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel3)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(lineSeriesView3)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.chartControl1)).EndInit();
         this.ResumeLayout(false);
         this.PerformLayout();

      }
      #endregion
   }
}
