/*
 * Shows a one-row strip of details for the currently selected reefer container: the container ID
 * as a group caption, a WPF colour square drawn from the container's state, and complex text
 * fields bound to parts of a logical view. The constructor subscribes to the base monitor's
 * selection event and to the current container's events, while field binding and creation of the
 * colour square wait for the Load event. A new selection swaps the container event subscriptions
 * and refreshes the caption and square. Property changes redraw the square with the last flash
 * colour, and removal of the container clears it and resets the caption. AlarmFlashInternal lets
 * other code set that flash colour.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using Valreren.ModelViewController;
using Valreren.Translation;
using WpfContainerPlan;

namespace BelnoRen.Views.ContainerDetails2 {
   internal class ContainerDetailsSmallUC : UserControl {

      /// <summary>
      /// Controller used in Load to fetch the statistics broker object.
      /// </summary>
      private readonly IMVCController m_Controller;
      /// <summary>
      /// Kind of refresh passed to UpdateTheContainerDetails; the selection handler picks firstInit
      /// when no container was held before, and reInitNewCont otherwise.
      /// </summary>
      private enum InitTypes {
         /// <summary>The first complete init just after having been constructed</summary>
         firstInit,
         /// <summary>
         /// The same container as before was found and now we need to refresh all
         /// information about the container e.g. times out and back in again.
         /// </summary>
         reInitSameCont,
         /// <summary>
         /// A new container has been selected (from the baseMonitor selection or construction?)
         /// </summary>
         reInitNewCont,
         /// <summary>
         /// The same container is reinitialized and only changed datapoints should be initialized
         /// </summary>
         reInitDatapointOnly
      }

      /// <summary>The current container</summary>
      private IReeferContainer m_Container;
      /// <summary>
      /// Created in Load, so it is null until the control has loaded; UpdateColourIndicator draws
      /// into it.
      /// </summary>
      private ContainerSquare m_ColourIndicator=null;
      /// <summary>
      /// Supplies the data objects that PrepareComplexControl binds to the text fields.
      /// </summary>
      private readonly ContainerDetailsLogicalView m_LogicalView;

      /// <summary>A container for all the complex controls that are on the form.</summary>
      private List<ComplexTextFieldCtrlBase> m_ListOfComplexControls = new List<ComplexTextFieldCtrlBase>();
      /// <summary>The statistics broker object. Used to get statistics e.g. the container list.</summary>
      private IStatistics m_Statistics;
      /// <summary>Timer used to neutalise the news flash when it is active</summary>
      private Timer m_NewsFlashTimer;
      /// <summary>The colour we last flashed </summary>
      private Color m_LastFlashColor = Color.Red;

      /// <summary>Flag used to indicate if the form should be open or not.</summary>
      public bool KeepFormOpen = false;

      private System.ComponentModel.IContainer components = null;
      private DefaultToolTipController defaultToolTipController1;
      private ComplexTextFieldCtrlBase ctfTempSP;
      private ComplexTextFieldCtrlBase ctfContainerDestination;
      private GroupControl grpIdentification;
      private PictureBox picContainerStatusIndicator;
      private ComplexTextFieldCtrlBase ctfLocation;
      private GroupControl groupControl1;
      private GroupControl groupControl2;
      private LabelControl lblTemperature;
      private GroupControl groupControl3;
      private GroupControl groupControl4;
      private ComplexTextFieldCtrlBase ctfSupplyTemp;
      private GroupControl groupControl5;
      private ComplexTextFieldCtrlBase ctfReturnTemp;
      private Panel panel1;

      /// <summary>
      /// Builds the controls only; no container, controller or logical view is set.
      /// </summary>
      public ContainerDetailsSmallUC() {
         InitializeComponent();
      }

      /// <summary>
      /// Sets up the controls, the timer and the event subscriptions; binding of the fields and
      /// creation of the colour square are left to Load.
      /// </summary>
      public ContainerDetailsSmallUC(IReeferContainer container, BaseMonitor baseMon, IMVCController iMVCController, ContainerDetailsLogicalView logicalView) {
         // Suspend layout while initialiting control
         InitializeComponent();

         // The controller
         m_Controller = iMVCController;

         // Timer used for dealing with news flashes
         m_NewsFlashTimer = new Timer();
         // Half-second tick for the news-flash timer.
         m_NewsFlashTimer.Interval = 500;
         m_NewsFlashTimer.Tick += m_NewsFlashTimer_Tick;

         //Handle selection of a new container
         baseMon.ContainerSelectedEvent += BaseMonitor_ContainerSelectedEvent;

         // A null container subscribes to nothing here, and Load then shows the neutral caption.
         m_Container = container;
         if (m_Container != null)
         {
            m_Container.ObjectRemoved += m_Container_ObjectRemoved;
            m_Container.PropertyChanged += m_Container_PropertyChanged;
         }
         
         m_LogicalView = logicalView;

      }

      /// <summary>
      /// Order matters: the fields are bound and the colour square is created before
      /// UpdateTheContainerDetails draws into it.
      /// </summary>
      private void ContainerDetailsSmallUC_Load(object sender, EventArgs e) {
         // Initialise the statistics
         m_Statistics = (IStatistics)m_Controller.GetBrokerObjects<IStatisticsBroker, IStatistics>()[0];

         // Each call sets the field's data object and records the field in
         // m_ListOfComplexControls.
         PrepareComplexControl(ctfLocation, m_LogicalView.Location);

         PrepareComplexControl(ctfContainerDestination, m_LogicalView.ContainerDestination);
         
         PrepareComplexControl(ctfTempSP, m_LogicalView.TempSP);

         PrepareComplexControl(ctfSupplyTemp, m_LogicalView.SupplyTemp);
         PrepareComplexControl(ctfReturnTemp, m_LogicalView.ReturnTemp);

         //
         // Add custom controls
         //
         var tempHost = new System.Windows.Forms.Integration.ElementHost();
         tempHost.Dock = System.Windows.Forms.DockStyle.Fill;
         m_ColourIndicator = new ContainerSquare(true);
         tempHost.Child = m_ColourIndicator;
         m_ColourIndicator.Height = picContainerStatusIndicator.Height;
         m_ColourIndicator.Width = picContainerStatusIndicator.Width;
         picContainerStatusIndicator.Controls.Add(tempHost);

         // Without a container only the caption is reset; with one, a full first init runs.
         if (m_Container == null) NeutralizeForm();
         else {
            UpdateTheContainerDetails(InitTypes.firstInit); // First init of all values
         }
      }



      private void TrigNewsFlash() {
      }

      /// <summary>
      /// Disabling the timer makes each enable produce a single tick, which sets the caption font
      /// back to bold.
      /// </summary>
      private void m_NewsFlashTimer_Tick(object sender, EventArgs e) {
         m_NewsFlashTimer.Enabled = false;
         grpIdentification.AppearanceCaption.Font = new Font(grpIdentification.AppearanceCaption.Font, FontStyle.Bold);
      }

      /// <summary>
      /// Eventhandler for the ContainerSelectedEvent.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void BaseMonitor_ContainerSelectedEvent(object sender, ContainerSelectedEventArgs e) {
         // Initilally, the type of reInitialization is a reInitialization of a new container
         InitTypes reInitType = InitTypes.reInitNewCont;

         // If the "old" container is not null we need to unsubscribe to some events
         if (m_Container != null)
         {
            // Detach from the old container so that its events no longer redraw or reset this
            // control.
            m_Container.ObjectRemoved -= m_Container_ObjectRemoved;
            m_Container.PropertyChanged -= m_Container_PropertyChanged;
         } else // If the previous container was null, this is a first init.
         {
            // No previous container means this selection is treated like the first init.
            reInitType = InitTypes.firstInit;
         }

         m_Container = e.Container;
         
         // The new container's property changes and removal now reach this control.
         m_Container.ObjectRemoved += m_Container_ObjectRemoved;
         m_Container.PropertyChanged += m_Container_PropertyChanged;
		 
         // Update the details
         UpdateTheContainerDetails(reInitType);
      }

      /// <summary>
      /// Redraws with the stored flash colour so that any alarm state shown is kept after a
      /// property change.
      /// </summary>
      private void m_Container_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
         UpdateColourIndicator(m_LastFlashColor);
      }
      /// <summary>
      /// The container has been removed from the broker. The container
      /// must be forcefully removed from the selection.
      /// </summary>
      private void m_Container_ObjectRemoved(object sender, EventArgs e) {
         // Failsafe: remove ourselves from the container events
         m_Container.ObjectRemoved -= m_Container_ObjectRemoved;
         // Detaching before the field is cleared keeps the removed container from calling back
         // into this control.
         m_Container.PropertyChanged -= m_Container_PropertyChanged;

         m_Container = null;
         // The caption falls back to the translated prompt text.
         NeutralizeForm();
      }

      /// <summary>
      /// Neutralizes the form by setting default values everywhere suitable in the UI
      /// </summary>
      private void NeutralizeForm() {
         grpIdentification.Text = Translator.Translate("<Select container>");
      }

      /// <summary>
      /// Binds a field to its logical-view data and keeps it in the list of complex controls.
      /// </summary>
      private void PrepareComplexControl(ComplexTextFieldCtrlBase c, ComplexTextFieldLogicalView v) {
        c.MyDataObject = v;
        m_ListOfComplexControls.Add(c);
     }
     
      /// <summary>
      /// Requires a non-null m_Container, because the caption is set from its ContainerID.
      /// </summary>
      private void UpdateTheContainerDetails(InitTypes reInit) {
         // Set the headline
         grpIdentification.Text = m_Container.ContainerID;
         
         UpdateColourIndicator(m_LastFlashColor);

         // Trigger a news flash
         // - to show that the details display has 
         //   changed.
         TrigNewsFlash();
      }

      /// <summary>
      /// Draws with the new colour first and then stores it, so later property-change redraws reuse
      /// the same colour.
      /// </summary>
      internal void AlarmFlashInternal(Color flashColor)
      {
          UpdateColourIndicator(flashColor);
          m_LastFlashColor = flashColor;
      }

      private void UpdateColourIndicator(Color flashColor)
      {
          // Only Color.Red switches the alarm flash on. Color equality also compares known-colour
          // identity, so Color.FromArgb(255, 0, 0) gives false here.
          bool alarmFlashOn = flashColor == Color.Red;
          bool nothing;
          bool nothingElse;
          // Both out results are discarded; only the drawing into m_ColourIndicator is used.
          WpfContainerPlan.GeneralLocationRectangle.DrawContainerSquareGeneral(m_ColourIndicator, m_Container, out nothing, alarmFlashOn, null, out nothingElse, false);
      }

      private void picContainerStatusIndicator_Click(object sender, EventArgs e)
      {
          // Reports the click to the base monitor singleton under this control's tag string.
          BaseMonitor.Instance.SomeElementClicked(@"ContainerDetailsSmall");
      }

      /// <summary>
      /// Disposes only the designer component container; the news-flash timer is not part of it.
      /// </summary>
      protected override void Dispose(bool disposing) {
         if (disposing && components != null) {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// Lays out one 25-pixel-high row of group controls at x positions 0, 164, 296, 491, 600 and
      /// 709, with a 25-pixel panel anchored to the top right.
      /// </summary>
      private void InitializeComponent() {
         this.components = new System.ComponentModel.Container();
         this.grpIdentification = new GroupControl();
         this.picContainerStatusIndicator = new PictureBox();
         this.defaultToolTipController1 = new DefaultToolTipController(this.components);
         this.groupControl1 = new GroupControl();
         this.ctfLocation = new ComplexTextFieldCtrlBase();
         this.groupControl2 = new GroupControl();
         this.lblTemperature = new LabelControl();
         this.ctfTempSP = new ComplexTextFieldCtrlBase();
         this.groupControl3 = new GroupControl();
         this.ctfSupplyTemp = new ComplexTextFieldCtrlBase();
         this.groupControl4 = new GroupControl();
         this.ctfContainerDestination = new ComplexTextFieldCtrlBase();
         this.groupControl5 = new GroupControl();
         this.ctfReturnTemp = new ComplexTextFieldCtrlBase();
         this.panel1 = new Panel();
         ((System.ComponentModel.ISupportInitialize)(this.grpIdentification)).BeginInit();
         this.grpIdentification.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.picContainerStatusIndicator)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
         this.groupControl1.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
         this.groupControl2.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).BeginInit();
         this.groupControl3.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).BeginInit();
         this.groupControl4.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.groupControl5)).BeginInit();
         this.groupControl5.SuspendLayout();
         this.SuspendLayout();
         // 
         // grpIdentification
         // 
         this.defaultToolTipController1.SetAllowHtmlText(this.grpIdentification, DefaultBoolean.Default);
         this.grpIdentification.Appearance.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         this.grpIdentification.Appearance.Options.UseFont = true;
         this.grpIdentification.Appearance.Options.UseTextOptions = true;
         this.grpIdentification.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
         this.grpIdentification.AppearanceCaption.Font = new Font("Tahoma", 10.5F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         this.grpIdentification.AppearanceCaption.Options.UseFont = true;
         this.grpIdentification.Controls.Add(this.picContainerStatusIndicator);
         this.grpIdentification.Location = new Point(0, 0);
         this.grpIdentification.Name = "grpIdentification";
         this.grpIdentification.Size = new Size(163, 25);
         this.grpIdentification.TabIndex = 8;
         this.grpIdentification.Text = "MWCU3451234";
         // 
         // picContainerStatusIndicator
         // 
         this.defaultToolTipController1.SetAllowHtmlText(this.picContainerStatusIndicator, DefaultBoolean.Default);
         this.picContainerStatusIndicator.BackColor = Color.Transparent;
         this.picContainerStatusIndicator.BorderStyle = BorderStyle.FixedSingle;
         this.picContainerStatusIndicator.ImeMode = ImeMode.NoControl;
         this.picContainerStatusIndicator.Location = new Point(143, 3);
         this.picContainerStatusIndicator.Name = "picContainerStatusIndicator";
         this.picContainerStatusIndicator.Size = new Size(17, 17);
         this.picContainerStatusIndicator.TabIndex = 7;
         this.picContainerStatusIndicator.TabStop = false;
         this.picContainerStatusIndicator.Click += new EventHandler(this.picContainerStatusIndicator_Click);
         // 
         // defaultToolTipController1
         // 
         this.defaultToolTipController1.DefaultController.Appearance.BackColor = SystemColors.Info;
         this.defaultToolTipController1.DefaultController.Appearance.Options.UseBackColor = true;
         this.defaultToolTipController1.DefaultController.AutoPopDelay = 30000;
         this.defaultToolTipController1.DefaultController.ToolTipLocation = ToolTipLocation.RightCenter;
         // 
         // groupControl1
         // 
         this.defaultToolTipController1.SetAllowHtmlText(this.groupControl1, DefaultBoolean.Default);
         this.groupControl1.Appearance.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         this.groupControl1.Appearance.Options.UseFont = true;
         this.groupControl1.Appearance.Options.UseTextOptions = true;
         this.groupControl1.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
         this.groupControl1.AppearanceCaption.Font = new Font("Tahoma", 10.5F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         this.groupControl1.AppearanceCaption.Options.UseFont = true;
         this.groupControl1.Controls.Add(this.ctfLocation);
         this.groupControl1.Location = new Point(164, 0);
         this.groupControl1.Name = "groupControl1";
         this.groupControl1.ShowCaption = false;
         this.groupControl1.Size = new Size(131, 25);
         this.groupControl1.TabIndex = 10;
         // 
         // ctfLocation
         // 
         this.defaultToolTipController1.SetAllowHtmlText(this.ctfLocation, DefaultBoolean.Default);
         this.ctfLocation.AutoSizeMode = AutoSizeMode.GrowAndShrink;
         this.ctfLocation.BackColor = Color.Transparent;
         this.ctfLocation.Description = "Location";
         this.ctfLocation.DescriptionStatic = true;
         this.ctfLocation.Location = new Point(6, 2);
         this.ctfLocation.LocationOfColon = 57;
         this.ctfLocation.Margin = new Padding(5, 4, 5, 4);
         this.ctfLocation.MyDataObject = null;
         this.ctfLocation.Name = "ctfLocation";
         this.ctfLocation.Size = new Size(125, 20);
         this.ctfLocation.TabIndex = 5;
         this.ctfLocation.TooltipText = "The container's location";
         // 
         // groupControl2
         // 
         this.defaultToolTipController1.SetAllowHtmlText(this.groupControl2, DefaultBoolean.Default);
         this.groupControl2.Appearance.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         this.groupControl2.Appearance.Options.UseFont = true;
         this.groupControl2.Appearance.Options.UseTextOptions = true;
         this.groupControl2.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
         this.groupControl2.AppearanceCaption.Font = new Font("Tahoma", 10.5F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         this.groupControl2.AppearanceCaption.Options.UseFont = true;
         this.groupControl2.Controls.Add(this.lblTemperature);
         this.groupControl2.Controls.Add(this.ctfTempSP);
         this.groupControl2.Location = new Point(296, 0);
         this.groupControl2.Name = "groupControl2";
         this.groupControl2.ShowCaption = false;
         this.groupControl2.Size = new Size(194, 25);
         this.groupControl2.TabIndex = 11;
         // 
         // lblTemperature
         // 
         this.lblTemperature.Location = new Point(5, 5);
         this.lblTemperature.Name = "lblTemperature";
         this.lblTemperature.Size = new Size(30, 13);
         this.lblTemperature.TabIndex = 0;
         this.lblTemperature.Text = "Temp.";
         // 
         // ctfTempSP
         // 
         this.defaultToolTipController1.SetAllowHtmlText(this.ctfTempSP, DefaultBoolean.Default);
         this.ctfTempSP.AutoSizeMode = AutoSizeMode.GrowAndShrink;
         this.ctfTempSP.BackColor = Color.Transparent;
         this.ctfTempSP.Description = "Setpoint";
         this.ctfTempSP.DescriptionStatic = true;
         this.ctfTempSP.Location = new Point(39, 2);
         this.ctfTempSP.LocationOfColon = 58;
         this.ctfTempSP.MyDataObject = null;
         this.ctfTempSP.Name = "ctfTempSP";
         this.ctfTempSP.Size = new Size(154, 20);
         this.ctfTempSP.TabIndex = 9;
         this.ctfTempSP.TooltipText = "Temperature setpoint.";
         // 
         // groupControl3
         // 
         this.defaultToolTipController1.SetAllowHtmlText(this.groupControl3, DefaultBoolean.Default);
         this.groupControl3.Appearance.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         this.groupControl3.Appearance.Options.UseFont = true;
         this.groupControl3.Appearance.Options.UseTextOptions = true;
         this.groupControl3.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
         this.groupControl3.AppearanceCaption.Font = new Font("Tahoma", 10.5F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         this.groupControl3.AppearanceCaption.Options.UseFont = true;
         this.groupControl3.Controls.Add(this.ctfSupplyTemp);
         this.groupControl3.Location = new Point(491, 0);
         this.groupControl3.Name = "groupControl3";
         this.groupControl3.ShowCaption = false;
         this.groupControl3.Size = new Size(108, 25);
         this.groupControl3.TabIndex = 12;
         // 
         // ctfSupplyTemp
         // 
         this.defaultToolTipController1.SetAllowHtmlText(this.ctfSupplyTemp, DefaultBoolean.Default);
         this.ctfSupplyTemp.AutoSizeMode = AutoSizeMode.GrowAndShrink;
         this.ctfSupplyTemp.BackColor = Color.Transparent;
         this.ctfSupplyTemp.Description = "Supply";
         this.ctfSupplyTemp.DescriptionStatic = true;
         this.ctfSupplyTemp.Location = new Point(6, 2);
         this.ctfSupplyTemp.LocationOfColon = 46;
         this.ctfSupplyTemp.MyDataObject = null;
         this.ctfSupplyTemp.Name = "ctfSupplyTemp";
         this.ctfSupplyTemp.Size = new Size(102, 20);
         this.ctfSupplyTemp.TabIndex = 9;
         this.ctfSupplyTemp.TooltipText = "Supply temperature (measured).";
         // 
         // groupControl4
         // 
         this.defaultToolTipController1.SetAllowHtmlText(this.groupControl4, DefaultBoolean.Default);
         this.groupControl4.Appearance.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         this.groupControl4.Appearance.Options.UseFont = true;
         this.groupControl4.Appearance.Options.UseTextOptions = true;
         this.groupControl4.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
         this.groupControl4.AppearanceCaption.Font = new Font("Tahoma", 10.5F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         this.groupControl4.AppearanceCaption.Options.UseFont = true;
         this.groupControl4.Controls.Add(this.ctfContainerDestination);
         this.groupControl4.Location = new Point(709, 0);
         this.groupControl4.Name = "groupControl4";
         this.groupControl4.ShowCaption = false;
         this.groupControl4.Size = new Size(143, 25);
         this.groupControl4.TabIndex = 13;
         // 
         // ctfContainerDestination
         // 
         this.defaultToolTipController1.SetAllowHtmlText(this.ctfContainerDestination, DefaultBoolean.Default);
         this.ctfContainerDestination.AutoSizeMode = AutoSizeMode.GrowAndShrink;
         this.ctfContainerDestination.BackColor = Color.Transparent;
         this.ctfContainerDestination.Description = "Outbound";
         this.ctfContainerDestination.DescriptionStatic = false;
         this.ctfContainerDestination.Location = new Point(6, 2);
         this.ctfContainerDestination.LocationOfColon = 58;
         this.ctfContainerDestination.MyDataObject = null;
         this.ctfContainerDestination.Name = "ctfContainerDestination";
         this.ctfContainerDestination.Size = new Size(134, 20);
         this.ctfContainerDestination.TabIndex = 8;
         this.ctfContainerDestination.TooltipText = "The container's immediate destination.";
         // 
         // groupControl5
         // 
         this.defaultToolTipController1.SetAllowHtmlText(this.groupControl5, DefaultBoolean.Default);
         this.groupControl5.Appearance.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         this.groupControl5.Appearance.Options.UseFont = true;
         this.groupControl5.Appearance.Options.UseTextOptions = true;
         this.groupControl5.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
         this.groupControl5.AppearanceCaption.Font = new Font("Tahoma", 10.5F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         this.groupControl5.AppearanceCaption.Options.UseFont = true;
         this.groupControl5.Controls.Add(this.ctfReturnTemp);
         this.groupControl5.Location = new Point(600, 0);
         this.groupControl5.Name = "groupControl5";
         this.groupControl5.ShowCaption = false;
         this.groupControl5.Size = new Size(108, 25);
         this.groupControl5.TabIndex = 14;
         // 
         // ctfReturnTemp
         // 
         this.defaultToolTipController1.SetAllowHtmlText(this.ctfReturnTemp, DefaultBoolean.Default);
         this.ctfReturnTemp.AutoSizeMode = AutoSizeMode.GrowAndShrink;
         this.ctfReturnTemp.BackColor = Color.Transparent;
         this.ctfReturnTemp.Description = "Return";
         this.ctfReturnTemp.DescriptionStatic = true;
         this.ctfReturnTemp.Location = new Point(6, 2);
         this.ctfReturnTemp.LocationOfColon = 46;
         this.ctfReturnTemp.MyDataObject = null;
         this.ctfReturnTemp.Name = "ctfReturnTemp";
         this.ctfReturnTemp.Size = new Size(102, 20);
         this.ctfReturnTemp.TabIndex = 9;
         this.ctfReturnTemp.TooltipText = "Return temperature (measured).";
         // 
         // panel1
         // 
         this.defaultToolTipController1.SetAllowHtmlText(this.panel1, DefaultBoolean.Default);
         this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
         this.panel1.Location = new Point(865, 0);
         this.panel1.Name = "panel1";
         this.panel1.Size = new Size(25, 25);
         this.panel1.TabIndex = 15;
         // 
         // ContainerDetailsSmallUC
         // 
         this.defaultToolTipController1.SetAllowHtmlText(this, DefaultBoolean.Default);
         this.AutoScaleDimensions = new SizeF(6F, 13F);
         this.AutoScaleMode = AutoScaleMode.Font;
         this.BackColor = Color.FromArgb(5, 34, 92);
         this.Controls.Add(this.panel1);
         this.Controls.Add(this.groupControl5);
         this.Controls.Add(this.groupControl4);
         this.Controls.Add(this.groupControl3);
         this.Controls.Add(this.groupControl2);
         this.Controls.Add(this.groupControl1);
         this.Controls.Add(this.grpIdentification);
         this.Name = "ContainerDetailsSmallUC";
         this.Size = new Size(889, 25);
         this.Load += new EventHandler(this.ContainerDetailsSmallUC_Load);
         ((System.ComponentModel.ISupportInitialize)(this.grpIdentification)).EndInit();
         this.grpIdentification.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.picContainerStatusIndicator)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
         this.groupControl1.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
         this.groupControl2.ResumeLayout(false);
         this.groupControl2.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).EndInit();
         this.groupControl3.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).EndInit();
         this.groupControl4.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.groupControl5)).EndInit();
         this.groupControl5.ResumeLayout(false);
         this.ResumeLayout(false);
      }
   }
}
