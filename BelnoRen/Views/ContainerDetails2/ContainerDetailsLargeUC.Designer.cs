using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using Valreren.Framework.Business;
using Valreren.Framework.Business.Interfaces;
using Valreren.Translation;
namespace BelnoRen.Views.ContainerDetails2
{
    partial class ContainerDetailsLargeUC
    {
        private void UpdateTheContainerDetails(InitTypes reInit)
        {
            this.grpIdentification.Text = m_Container.ContainerID;
            UpdateColourIndicator(m_LastFlashColor);

            IDataPoint controllerTypeUserChoice = m_Container.GetDataPoint(ContainerDataPoint.Generic_General_ControllerType);
            if (controllerTypeUserChoice == null)
            {
                IDataPoint datapointTrackingIndicator = m_Container.GetDataPoint(ContainerDataPoint.COND_TrackingDevice);
                IDataPoint datapointGeoHasBeenAtSea = m_Container.GetDataPoint(ContainerDataPoint.CDA_GeoHasBeenAtSea);
                IDataPoint datapointModemAvailable = m_Container.GetDataPoint(ContainerDataPoint.CDA_ModemAvailable);

                if (datapointTrackingIndicator != null && datapointTrackingIndicator.LastUpdateSource == UpdateSource.RDC)
                {
                    lblControllerType.Text = Translator.Translate("RDC-monitored container");
                }
                else if (datapointTrackingIndicator != null && datapointTrackingIndicator.LastUpdateSource == UpdateSource.ExternalSystem)
                {
                    lblControllerType.Text = Translator.Translate("Externally monitored container");
                }
                else if (datapointGeoHasBeenAtSea != null && datapointGeoHasBeenAtSea.State == ErrorState.OK && (bool)datapointGeoHasBeenAtSea.ObjectValue )
                {
                    lblControllerType.Text = Translator.Translate("Controller type unknown");
                }
                else if (datapointModemAvailable != null && datapointModemAvailable.State == ErrorState.OK && (bool)datapointModemAvailable.ObjectValue)
                {
                    lblControllerType.Text = Translator.Translate("Modem-available container");
                }
                else
                {
                    lblControllerType.Text = Translator.Translate("Modem-missing container");
                }
                if ( (datapointModemAvailable != null && datapointModemAvailable.State == ErrorState.OK && (bool)datapointModemAvailable.ObjectValue) ||
                      (datapointGeoHasBeenAtSea != null && datapointGeoHasBeenAtSea.State == ErrorState.OK && (bool)datapointGeoHasBeenAtSea.ObjectValue))
                {
                    ControllerPicState = ControllerPicStates.ModemAvailable;
                }
                else
                {
                    ControllerPicState = ControllerPicStates.ModemMissing;
                }
            }
            else
            {
                lblControllerType.Text = ReeferControllerTypeConverter.GetDetailedTypeString((ReeferControllerType)controllerTypeUserChoice.ObjectValue, false);
                elementHostpictUnknownContainerType.Visible = false;

                ReeferControllerType ctype = (ReeferControllerType)controllerTypeUserChoice.ObjectValue;
                switch (ctype)
                {
                    case ReeferControllerType.RT_Carrier:
                    case ReeferControllerType.RT_CarrierVector:
                    case ReeferControllerType.RT_CarrierVector2:
                    case ReeferControllerType.RT_CarrierVector2Mess:
                    case ReeferControllerType.RT_CarrierVectorMess:
                        {
                            picControllerType.Image = BelnoRen.Properties.Resources.Carrier;
                            ControllerPicState = ControllerPicStates.Known;
                        }
                        break;

                    case ReeferControllerType.RT_Carrier2:
                    case ReeferControllerType.RT_Carrier2Mess:
                        {
                            picControllerType.Image = BelnoRen.Properties.Resources.Carrier_scroll;
                            ControllerPicState = ControllerPicStates.Known;
                        }
                        break;

                    case ReeferControllerType.RT_CarrierEverfresh:
                        {
                            picControllerType.Image = BelnoRen.Properties.Resources.Carrier_Everfresh;
                            ControllerPicState = ControllerPicStates.Known;
                        }
                        break;

                    case ReeferControllerType.RT_CarrierUtkal:
                    case ReeferControllerType.RT_CarrierMess:
                        {
                            picControllerType.Image = BelnoRen.Properties.Resources.Carrier;
                            ControllerPicState = ControllerPicStates.Known;
                        }
                        break;

                    case ReeferControllerType.RT_CarrierChiller:
                    {
                        int cntrlrSoftVer = -1;
                        object datapoint = m_Container.GetDataPointValue(ContainerDataPoint.Generic_General_ControllerSoftwareVersion);
                        if (datapoint != null)
                        {
                             cntrlrSoftVer = CarrierTypeInterpreter.GetControllerSoftwareVersion(datapoint.ToString());
                        }
                        if (cntrlrSoftVer < 5300)
                        {
                            picControllerType.Image = BelnoRen.Properties.Resources.Carrier;
                        }
                        else
                        {
                            picControllerType.Image = BelnoRen.Properties.Resources.Carrier_scroll; 
                        }
                        ControllerPicState = ControllerPicStates.Known;
                        }
                        break;

                    case ReeferControllerType.RT_CarrierNL:
                        {
                           picControllerType.Image = BelnoRen.Properties.Resources.Carrier_NaturaLine;
                            ControllerPicState = ControllerPicStates.Known;
                        }
                        break;

                    case ReeferControllerType.RT_Daikin:
                    case ReeferControllerType.RT_Daikin2:
                    case ReeferControllerType.RT_Daikin3:
                    case ReeferControllerType.RT_DaikinPT:
                    case ReeferControllerType.RT_DaikinSL:
                    {
                        picControllerType.Image = BelnoRen.Properties.Resources.Daikin;
                        ControllerPicState = ControllerPicStates.Known;
                    }
                    break;
                    case ReeferControllerType.RT_Daikin4:
                        {
                            picControllerType.Image = BelnoRen.Properties.Resources.Daikin_Decos_V_Zestia;
                            ControllerPicState = ControllerPicStates.Known;
                        }
                        break;

                    case ReeferControllerType.RT_Mitsubishi:
                        {
                            picControllerType.Image = BelnoRen.Properties.Resources.Mitsubishi;
                            ControllerPicState = ControllerPicStates.Known;
                        }
                        break;

                    case ReeferControllerType.RT_ModemOnly:
                        {
                            lblControllerType.Text = Translator.Translate("Modem without controller");
                            ControllerPicState = ControllerPicStates.ModemAvailable;
                        }
                        break;

                    case ReeferControllerType.RT_SullairCommDisp:
                        {
                            picControllerType.Image = BelnoRen.Properties.Resources.Starcool_RCCU5;
                            ControllerPicState = ControllerPicStates.Known;
                        }
                        break;

                    case ReeferControllerType.RT_SullairCommServ:
                        {
                            picControllerType.Image = BelnoRen.Properties.Resources.Starcool_SCC6;
                            ControllerPicState = ControllerPicStates.Known;
                        }
                        break;


                    case ReeferControllerType.RT_Unknown:
                        {
                            lblControllerType.Text = Translator.Translate("Controller type unknown");
                            ControllerPicState = ControllerPicStates.ModemAvailable;
                        }
                        break;

                    case ReeferControllerType.RT_Backlit:
                    {
                        lblControllerType.Text = Translator.Translate("ISO Controller");
                        ControllerPicState = ControllerPicStates.KnownButNoPict;
                    }
                    break;
                    case ReeferControllerType.RT_Generic:
                    {
                        ControllerPicState = ControllerPicStates.NoContainer;
                    }
                    break;

                    case ReeferControllerType.RT_ThermoKing:
                        {
                            picControllerType.Image = BelnoRen.Properties.Resources.ThermoKing;
                            ControllerPicState = ControllerPicStates.Known;
                        }
                        break;
                    case ReeferControllerType.RT_ThermoKing_SB4:
                        {
                            picControllerType.Image = BelnoRen.Properties.Resources.Thermo_King_MP2000;
                            ControllerPicState = ControllerPicStates.Known;
                        }
                        break;
                    case ReeferControllerType.RT_ThermoKing_SB4_B:
                        {
                            picControllerType.Image = BelnoRen.Properties.Resources.Thermo_King_MP2000;
                            ControllerPicState = ControllerPicStates.Known;
                        }
                        break;
                    case ReeferControllerType.RT_ThermoKing_SB3:
                        {
                            picControllerType.Image = BelnoRen.Properties.Resources.Thermo_King_MP2000;
                            ControllerPicState = ControllerPicStates.Known;
                        }
                        break;

                    case ReeferControllerType.RT_ThermoKing_SB5:
                        {
                            picControllerType.Image = BelnoRen.Properties.Resources.Thermo_King_MP3000_SuperFreezer;
                            ControllerPicState = ControllerPicStates.Known;
                        }
                        break;

                    case ReeferControllerType.RT_ThermoKing_SB4plus:
                    case ReeferControllerType.RT_ThermoKing_SB4plus_B:
                    {
                        picControllerType.Image = BelnoRen.Properties.Resources.Thermo_King_Magnum_Plus;
                        ControllerPicState = ControllerPicStates.Known;
                    }
                    break;

                    case ReeferControllerType.RT_Frigoblock_GO:
                        {
                            picControllerType.Image = BelnoRen.Properties.Resources.Frigoblock_Go;
                            ControllerPicState = ControllerPicStates.KnownButNoPict;
                        }
                        break;

                    case ReeferControllerType.RT_Frigoblock_G:
                    case ReeferControllerType.RT_Frigoblock_R1:
                    case ReeferControllerType.RT_Frigoblock_R:
                    case ReeferControllerType.RT_Frigoblock_F:
                    case ReeferControllerType.RT_Frigoblock_N:
                    case ReeferControllerType.RT_Frigoblock_NV:
                    {
                        picControllerType.Image = BelnoRen.Properties.Resources.Frigoblock;
                        ControllerPicState = ControllerPicStates.KnownButNoPict;
                    }
                    break;
                    case ReeferControllerType.RT_OldHanbell:
                    case ReeferControllerType.RT_NewOldPlatform_Hanbell:
                    case ReeferControllerType.RT_NewPlatform_Hanbell:
                    case ReeferControllerType.RT_NewOldPlatform_Hanbell2:
                    case ReeferControllerType.RT_NewPlatform_Hanbell2:
                    {
                        ControllerPicState = ControllerPicStates.KnownButNoPict;
                    }
                    break;
                    
                    case ReeferControllerType.RT_Denso: 
                    {
                        ControllerPicState = ControllerPicStates.KnownButNoPict;
                    }
                    break;
                    case ReeferControllerType.RT_DensoPatas:
                    {
                        ControllerPicState = ControllerPicStates.KnownButNoPict;
                    }
                    break;
                    case ReeferControllerType.RT_Star:
                    case ReeferControllerType.RT_StarMess:
                        {
                            picControllerType.Image = BelnoRen.Properties.Resources.Starcool;
                            ControllerPicState = ControllerPicStates.Known;
                        }
                        break;
                    case ReeferControllerType.RT_NSeries:
                    {
                        ControllerPicState = ControllerPicStates.KnownButNoPict;
                    }
                    break;
                    case ReeferControllerType.RT_SSeries:
                    {
                        ControllerPicState = ControllerPicStates.KnownButNoPict;
                    }
                    break;
                    case ReeferControllerType.RT_LgcModemITW:
                    {
                        picControllerType.Image = BelnoRen.Properties.Resources.LGCmodem;
                        ControllerPicState = ControllerPicStates.KnownButNoPict;
                    }
                    break;

                    case ReeferControllerType.RT_Fourpole:
                        {
                            ControllerPicState = ControllerPicStates.Fourpole;
                        }
                        break;

                    default:
                        {
                            ControllerPicState = ControllerPicStates.NoContainer;
                        }
                        break;
                }//switch
            }

            this.chkbutSpecial.Checked = m_Container.IsSpecialReefer;

            // Alarm historic log:
            InitHistoricLog(reInit, ContainerDataPoint.CM_ControllerMessage);
            UpdateAlarmCounts();
                        
            
            
            // Controller operations:
            ReeferControllerType rct = ReeferControllerType.RT_Unknown;
            object ctrlType = m_Container.GetDataPointValue(ContainerDataPoint.Generic_General_ControllerType);
            if (ctrlType != null)
            {
                rct = (ReeferControllerType)ctrlType;
            }
            string strCntrlTypeName = rct.ToString();
            
            bool isPlanned = false;
            bool isContainerId9Digits = false;
            bool isModemAvailable = false;
            bool isOnline = false;
            bool isAexUsers = false;
            bool isAexMonitoring = false;
            m_Container.GetOriginInfo(out isPlanned, out isContainerId9Digits, out isOnline, out isModemAvailable, out isAexUsers, out isAexMonitoring);
            bool isOnlineOnPower = isPlanned? false : isOnline;


            this.butDefrost.Enabled = ((isOnline || isAexUsers) && m_ControllerSupport.Supports(strCntrlTypeName, Valreren.Framework.Business.IBroker.ContainerAction.StartDefrost));
            this.butOpStartDefrost.Enabled = this.butDefrost.Enabled;

            if (!this.butDefrost.Enabled)
            {
                m_DefrostCmdDisabledTipText = Translator.Translate("The Defrost command is disabled because:");
                if (!isOnline && !isAexUsers)
                {
                    m_DefrostCmdDisabledTipText += ("\n   " + Translator.Translate("The container is not online"));
                }
                else
                {
                    m_DefrostCmdDisabledTipText += ("\n   " + Translator.Translate("The controller does not support this command"));
                }
            }

            this.butOpChangeContainerID.Enabled = isOnlineOnPower && m_ControllerSupport.Supports(strCntrlTypeName, Valreren.Framework.Business.IBroker.ContainerAction.ChangeContainerID);
            if (!this.butOpChangeContainerID.Enabled)
            {
                if (isAexUsers)
                {
                    this.butOpChangeContainerID.Visible = false;
                }
                m_ChangeContIDdisabledTipText = Translator.Translate("The Container ID change command is disabled because:");
                if (isPlanned)
                {
                    m_ChangeContIDdisabledTipText += ("\n   " + Translator.Translate("The container is planned"));
                }
                if (!isOnline)
                {
                    m_ChangeContIDdisabledTipText += ("\n   " + Translator.Translate("The container is not online on power line"));
                }
                else if (isAexUsers)
                {
                    m_ChangeContIDdisabledTipText += ("\n   " + Translator.Translate("The Container ID cannot be changed when using EU AEx or FGR"));
                }
                else
                {
                    m_ChangeContIDdisabledTipText += ("\n   " + Translator.Translate("The controller does not support this command"));
                }
            }

            m_BeingInited = false;
            TrigNewsFlash();
        }
        
        private void UpdateAlarmCounts()
        {
            // The number of alarms has changed
            if (m_Container.AckedAlarms + m_Container.UnackedAlarms != m_NoOfAlarms || m_Container.UnackedAlarms != m_NoOfUnackedAlarms)
            {
                m_NoOfAlarms = m_Container.AckedAlarms + m_Container.UnackedAlarms;
                m_NoOfUnackedAlarms = m_Container.UnackedAlarms;

                foreach (DevExpress.XtraTab.XtraTabPage item in xtraTabControl1.TabPages)
                {
                    if (item.Name == "xtraTabPageAlarms")
                    {
                        string text = item.Text;
                        int pos1 = text.IndexOf("(");
                        int pos2 = text.IndexOf(")");
                        string newText = text.Substring(0, pos1 + 1) + m_NoOfAlarms.ToString();
                        if (m_NoOfUnackedAlarms > 0) newText = newText + "," + m_NoOfUnackedAlarms.ToString();
                        item.Text = newText + text.Substring(pos2);
                        break;
                    }
                }
            }
        }

        private void xtraTabControl1_SizeChanged(object sender, System.EventArgs e)
        {
            OrganizeListsInTabs();
        }

        internal void AlarmFlashInternal(System.Drawing.Color flashColor)
        {
            UpdateColourIndicator(flashColor);
            m_LastFlashColor = flashColor;
        }

        private void UpdateColourIndicator( System.Drawing.Color flashColor)
        {
            bool flashOn = (flashColor == System.Drawing.Color.Red);
            bool hasAlarm = false;
            bool noAlarm = true;

            WpfContainerPlan.GeneralLocationRectangle.DrawContainerSquareGeneral(m_ColourIndicator, m_Container, out hasAlarm, flashOn, null, out noAlarm, false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void toolTipCtrlVariousGrids_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.SelectedControl != gridControlHistoricLog
                && e.SelectedControl != gridControlDataLoadData
                && e.SelectedControl != gridControlDataMeasured
                && e.SelectedControl != gridControlDataOther
                && e.SelectedControl != gridControlCommunication)
            {
                return;
            }

            if (HandleToolTipHistoricLog(e))
            {
                return;
            }
            if(HandleToolTipDatapointGrids(e))
            {
            }
        }

        private void picContainerStatusIndicator_Click(object sender, System.EventArgs e)
        {
            BaseMonitor.Instance.SomeElementClicked("ContainerDetailsLarge");
        }

        private void ButtonParentControl_MouseMove(object sender, MouseEventArgs e)
        {           
            Control buttonParent = sender as Control;
            if (buttonParent == null)
                return;
            Control childAtPoint = buttonParent.GetChildAtPoint(e.Location);
            if (childAtPoint == null)
                ButtonParentControl_MouseLeave(sender, e);
            else if (childAtPoint == butOpChangeContainerID && butOpChangeContainerID.Enabled == false && m_DisabledControlWithTooltip == null)
            {
                m_DisabledControlWithTooltip = butOpChangeContainerID;
                toolTip1.Show(m_ChangeContIDdisabledTipText, butOpChangeContainerID, butOpChangeContainerID.Width / 2, butOpChangeContainerID.Height / 2, 10* 1000);
            }                
            else if (childAtPoint == butOpStartDefrost && butOpStartDefrost.Enabled == false && m_DisabledControlWithTooltip == null)
            {
                m_DisabledControlWithTooltip = butOpStartDefrost;
                toolTip1.Show(m_DefrostCmdDisabledTipText, butOpStartDefrost, butOpStartDefrost.Width / 2, butOpStartDefrost.Height / 2, 10 * 1000);
            }
            else if (childAtPoint == butDefrost && butDefrost.Enabled == false && m_DisabledControlWithTooltip == null)
            {
                m_DisabledControlWithTooltip = butDefrost;
                toolTip1.Show(m_DefrostCmdDisabledTipText, butDefrost, butDefrost.Width / 2, butDefrost.Height / 2, 10 * 1000);
            }
        }

        private void ButtonParentControl_MouseLeave(object sender, System.EventArgs e)
        {      
            if (m_DisabledControlWithTooltip != null)
            {
                System.Drawing.Point screenCoordinates = this.PointToScreen(m_DisabledControlWithTooltip.Location);
                bool cursorIsOutside = Cursor.Position.X < screenCoordinates.X
                    || Cursor.Position.X > (screenCoordinates.X + m_DisabledControlWithTooltip.Width)
                    || Cursor.Position.Y < screenCoordinates.Y
                    || Cursor.Position.Y > (screenCoordinates.Y + m_DisabledControlWithTooltip.Height);
                if (cursorIsOutside)
                {
                    this.toolTip1.Hide(m_DisabledControlWithTooltip);
                    m_DisabledControlWithTooltip = null;
                }
            }
        }

        private void chkbutSpecial_CheckedChanged(object sender, System.EventArgs e)
        {
            if (m_Container != null)
            {
                chkbutSpecial.Checked = m_Container.IsSpecialReefer;
            }
        }
    }
}
