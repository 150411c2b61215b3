/*
 * Shows eight digital input channels and eight digital output channels as read-only on/off
 * indicators, each with a translated description, and, in demo mode, lets the user drive those
 * channels by hand. When the controller raises Initialized, the form fetches the IO broker and its
 * channel objects. It paints each channel's current state and label, then subscribes to each
 * channel's ChannelChanged event so later changes repaint only the matching indicator. The toggle
 * buttons never touch the check boxes directly: they ask the broker to set a channel, and the
 * indicators follow only when a change event comes back.
 */
using System.Windows.Forms;
using Valreren.Translation;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using System.Collections.Generic;
using Valreren.ModelViewController;
using Valreren.Foundation.DigitalAndAnalogIO;
using Valreren.Domain.TechnicalServices.ActionsGeneral;

namespace BelnoRen.Views
{
    public partial class DigitalIOsimulation : MVCViewBase
    {
        /// <summary>
        /// Fixed at construction; it decides in Initialized whether the toggle buttons stay
        /// visible.
        /// </summary>
        private readonly bool m_DemoMode;
        /// <summary>
        /// Obtained in Initialized, so the toggle and timer handlers depend on Initialized having
        /// run first.
        /// </summary>
        private IDigitalAndAnalogIOBroker m_DigitalAndAnalogIOBroker = null;
        /// <summary>
        /// Holds every channel this view subscribed to, one entry per broker object, added in the
        /// order the broker list returned them.
        /// </summary>
        private List<IIOchannel> m_IOchannels = new List<IIOchannel>();
        
        /// <summary>
        /// The designer layout is built before the flag is stored, and the flag is read only later
        /// in Initialized.
        /// </summary>
        public DigitalIOsimulation(bool demo)
        {
            InitializeComponent();
            m_DemoMode = demo;
        }
        
        /// <summary>
        /// Runs once the MVC base has a controller, because controller_ is used below to reach the
        /// broker.
        /// </summary>
        public override void Initialized(object sender, System.EventArgs e)
        {
            // Demo mode keeps the designer layout, with all toggle buttons visible, and only tints
            // the form pink as a visual cue.
            if (m_DemoMode)
            {
                BackColor = System.Drawing.Color.LightPink;
            }
            else
            {
                // Viewer mode retitles the window and removes every manual control, which leaves a
                // read-only display.
                this.Text = Translator.Translate("Digital IO viewer");

                // The intro text and both toggle headers describe the buttons, so they are hidden
                // together with them.
                lblIntro.Visible = false;
                lblDigInToggle.Visible = false;
                lblDigOutToggle.Visible = false;
                cmdDigInToggle0.Visible = false;
                cmdDigOutToggle0.Visible = false;
                cmdDigInToggle1.Visible = false;
                cmdDigOutToggle1.Visible = false;
                cmdDigInToggle2.Visible = false;
                cmdDigOutToggle2.Visible = false;
                cmdDigInToggle3.Visible = false;
                cmdDigOutToggle3.Visible = false;
                cmdDigInToggle4.Visible = false;
                cmdDigOutToggle4.Visible = false;
                cmdDigInToggle5.Visible = false;
                cmdDigOutToggle5.Visible = false;
                cmdDigInToggle6.Visible = false;
                cmdDigOutToggle6.Visible = false;
                cmdDigInToggle7.Visible = false;
                cmdDigOutToggle7.Visible = false;

                // Each state column and header moves right by 20 pixels to take up the space left
                // by the hidden buttons; the shift applies only once, because Initialized sets the
                // layout a single time.
                lblDigInStates.Left += 20;
                lblDigOutStates.Left += 20;
                chkDigInState0.Left += 20;
                chkDigInState1.Left += 20;
                chkDigInState2.Left += 20;
                chkDigInState3.Left += 20;
                chkDigInState4.Left += 20;
                chkDigInState5.Left += 20;
                chkDigInState6.Left += 20;
                chkDigInState7.Left += 20;
                chkDigOutState0.Left += 20;
                chkDigOutState1.Left += 20;
                chkDigOutState2.Left += 20;
                chkDigOutState3.Left += 20;
                chkDigOutState4.Left += 20;
                chkDigOutState5.Left += 20;
                chkDigOutState6.Left += 20;
                chkDigOutState7.Left += 20;
            }

            // The broker is kept for the click handlers, while the object list is walked once
            // here.
            m_DigitalAndAnalogIOBroker = controller_.GetBroker<IDigitalAndAnalogIOBroker, IIOchannel>();
            IBusinessObjectList processList = controller_.GetBrokerObjects<IDigitalAndAnalogIOBroker, IIOchannel>();
            for (int i = 0; i < processList.Count; i++)
            {
                IIOchannel dIO = (IIOchannel)processList[i];
                m_IOchannels.Add(dIO);
                // firsttime is true only on this call, so this is the only place the description
                // labels are written; the description is passed through the translator first.
                UpdateIndicator(dIO.ModuleID, dIO.ChannelNumber, dIO.ChannelState, true, Translator.Translate(dIO.ChannelDescription));
                // Each channel object gets its own subscription, so one channel may be reported by
                // the broker list more than once only if that list holds duplicates.
                dIO.ChannelChanged += new System.EventHandler<IOchannelChangedEventArgs>(dIO_ChannelChanged);
            }
        }
        /// <summary>
        /// Change events repaint only the state; the empty label is ignored because firsttime is
        /// false.
        /// </summary>
        void dIO_ChannelChanged(object sender, IOchannelChangedEventArgs e)
        {
            UpdateIndicator(e.Module, e.Channel, e.State, false, "");
        }

        /// <summary>
        /// The channel number picks the indicator row and the module ID picks the group. For
        /// example, a module ID that contains the DigitalOutput tag with channel 3 checks or
        /// unchecks chkDigOutState3. Channel numbers above 7 match no case, and a module ID that
        /// contains neither tag matches no branch, so either one is silently ignored.
        /// </summary>
        void UpdateIndicator(string moduleID, byte channel, bool state, bool firsttime, string label)
        {
            switch (channel)
            {
                case 0:
                    // The input tag is tested first, so a module ID that contains both tags always
                    // lands in the input group.
                    if (moduleID.Contains((IOtypeTags.DigitalInput.ToString())))
                    {
                        if (firsttime) lblDigInDescr0.Text = label;
                        chkDigInState0.Checked = state;
                    }
                    else if (moduleID.Contains((IOtypeTags.DigitalOutput.ToString())))
                    {
                        if (firsttime) lblDigOutDescr0.Text = label;
                        chkDigOutState0.Checked = state;
                    }
                    break;
                case 1:
                    if (moduleID.Contains((IOtypeTags.DigitalInput.ToString())))
                    {
                        if (firsttime) lblDigInDescr1.Text = label;
                        chkDigInState1.Checked = state;
                    }
                    else if (moduleID.Contains((IOtypeTags.DigitalOutput.ToString())))
                    {
                        if (firsttime) lblDigOutDescr1.Text = label;
                        chkDigOutState1.Checked = state;
                    }
                    break;
                case 2:
                    if (moduleID.Contains((IOtypeTags.DigitalInput.ToString())))
                    {
                        if (firsttime) lblDigInDescr2.Text = label;
                        chkDigInState2.Checked = state;
                    }
                    else if (moduleID.Contains((IOtypeTags.DigitalOutput.ToString())))
                    {
                        if (firsttime) lblDigOutDescr2.Text = label;
                        chkDigOutState2.Checked = state;
                    }
                    break;
                case 3:
                    if (moduleID.Contains((IOtypeTags.DigitalInput.ToString())))
                    {
                        if (firsttime) lblDigInDescr3.Text = label;
                        chkDigInState3.Checked = state;
                    }
                    else if (moduleID.Contains((IOtypeTags.DigitalOutput.ToString())))
                    {
                        if (firsttime) lblDigOutDescr3.Text = label;
                        chkDigOutState3.Checked = state;
                    }
                    break;
                case 4:
                    if (moduleID.Contains((IOtypeTags.DigitalInput.ToString())))
                    {
                        if (firsttime) lblDigInDescr4.Text = label;
                        chkDigInState4.Checked = state;
                    }
                    else if (moduleID.Contains((IOtypeTags.DigitalOutput.ToString())))
                    {
                        if (firsttime) lblDigOutDescr4.Text = label;
                        chkDigOutState4.Checked = state;
                    }
                    break;
                case 5:
                    if (moduleID.Contains((IOtypeTags.DigitalInput.ToString())))
                    {
                        if (firsttime) lblDigInDescr5.Text = label;
                        chkDigInState5.Checked = state;
                    }
                    else if (moduleID.Contains((IOtypeTags.DigitalOutput.ToString())))
                    {
                        if (firsttime) lblDigOutDescr5.Text = label;
                        chkDigOutState5.Checked = state;
                    }
                    break;
                case 6:
                    if (moduleID.Contains((IOtypeTags.DigitalInput.ToString())))
                    {
                        if (firsttime) lblDigInDescr6.Text = label;
                        chkDigInState6.Checked = state;
                    }
                    else if (moduleID.Contains((IOtypeTags.DigitalOutput.ToString())))
                    {
                        if (firsttime) lblDigOutDescr6.Text = label;
                        chkDigOutState6.Checked = state;
                    }
                    break;
                case 7:
                    if (moduleID.Contains((IOtypeTags.DigitalInput.ToString())))
                    {
                        if (firsttime) lblDigInDescr7.Text = label;
                        chkDigInState7.Checked = state;
                    }
                    else if (moduleID.Contains((IOtypeTags.DigitalOutput.ToString())))
                    {
                        if (firsttime) lblDigOutDescr7.Text = label;
                        chkDigOutState7.Checked = state;
                    }
                    break;
            }
        }

        /// <summary>
        /// The view relies on ChannelChanged events rather than dirty notifications, so this
        /// override does nothing.
        /// </summary>
        public override void DataIsDirty(object sender, BusinessObjectEventArgs e)
        {
        }

        /// <summary>
        /// Input 0 acts as a momentary pulse rather than a toggle: it is set true here and cleared
        /// by timer1 after its 300 ms interval.
        /// </summary>
        private void cmdDigInToggle0_Click(object sender, System.EventArgs e)
        {
            // The broker call is conditional, as its name says; the indicator changes only if a
            // ChannelChanged event follows.
            m_DigitalAndAnalogIOBroker.SetDigitalChannelIfAllowed(IOtypeTags.DigitalInput.ToString(), (byte)0, true);
            // The timer starts after the set request, so the clear in timer1_Tick always comes
            // after it.
            timer1.Start();
        }

        /// <summary>
        /// Each toggle requests the inverse of what the indicator currently shows. For example, if
        /// chkDigInState1 is unchecked, the handler requests true. A second click before the event
        /// arrives sends the same request again.
        /// </summary>
        private void cmdDigInToggle1_Click(object sender, System.EventArgs e)
        {
            m_DigitalAndAnalogIOBroker.SetDigitalChannelIfAllowed(IOtypeTags.DigitalInput.ToString(), (byte)1, !chkDigInState1.Checked);
        }

        private void cmdDigInToggle2_Click(object sender, System.EventArgs e)
        {
            m_DigitalAndAnalogIOBroker.SetDigitalChannelIfAllowed(IOtypeTags.DigitalInput.ToString(), (byte)2, !chkDigInState2.Checked);
        }

        private void cmdDigInToggle3_Click(object sender, System.EventArgs e)
        {
            m_DigitalAndAnalogIOBroker.SetDigitalChannelIfAllowed(IOtypeTags.DigitalInput.ToString(), (byte)3, !chkDigInState3.Checked);
        }

        private void cmdDigInToggle4_Click(object sender, System.EventArgs e)
        {
            m_DigitalAndAnalogIOBroker.SetDigitalChannelIfAllowed(IOtypeTags.DigitalInput.ToString(), (byte)4, !chkDigInState4.Checked);
        }

        private void cmdDigInToggle5_Click(object sender, System.EventArgs e)
        {
            m_DigitalAndAnalogIOBroker.SetDigitalChannelIfAllowed(IOtypeTags.DigitalInput.ToString(), (byte)5, !chkDigInState5.Checked);
        }

        private void cmdDigInToggle6_Click(object sender, System.EventArgs e)
        {
            m_DigitalAndAnalogIOBroker.SetDigitalChannelIfAllowed(IOtypeTags.DigitalInput.ToString(), (byte)6, !chkDigInState6.Checked);
        }

        private void cmdDigInToggle7_Click(object sender, System.EventArgs e)
        {
            m_DigitalAndAnalogIOBroker.SetDigitalChannelIfAllowed(IOtypeTags.DigitalInput.ToString(), (byte)7, !chkDigInState7.Checked);
        }

        /// <summary>
        /// Output toggles use the same pattern with the DigitalOutput tag; output 0 is an ordinary
        /// toggle, not a pulse.
        /// </summary>
        private void cmdDigOutToggle0_Click(object sender, System.EventArgs e)
        {
            m_DigitalAndAnalogIOBroker.SetDigitalChannelIfAllowed(IOtypeTags.DigitalOutput.ToString(), (byte)0, !chkDigOutState0.Checked);
        }

        private void cmdDigOutToggle1_Click(object sender, System.EventArgs e)
        {
            m_DigitalAndAnalogIOBroker.SetDigitalChannelIfAllowed(IOtypeTags.DigitalOutput.ToString(), (byte)1, !chkDigOutState1.Checked);
        }

        private void cmdDigOutToggle2_Click(object sender, System.EventArgs e)
        {
            m_DigitalAndAnalogIOBroker.SetDigitalChannelIfAllowed(IOtypeTags.DigitalOutput.ToString(), (byte)2, !chkDigOutState2.Checked);
        }

        private void cmdDigOutToggle3_Click(object sender, System.EventArgs e)
        {
            m_DigitalAndAnalogIOBroker.SetDigitalChannelIfAllowed(IOtypeTags.DigitalOutput.ToString(), (byte)3, !chkDigOutState3.Checked);
        }

        private void cmdDigOutToggle4_Click(object sender, System.EventArgs e)
        {
            m_DigitalAndAnalogIOBroker.SetDigitalChannelIfAllowed(IOtypeTags.DigitalOutput.ToString(), (byte)4, !chkDigOutState4.Checked);
        }

        private void cmdDigOutToggle5_Click(object sender, System.EventArgs e)
        {
            m_DigitalAndAnalogIOBroker.SetDigitalChannelIfAllowed(IOtypeTags.DigitalOutput.ToString(), (byte)5, !chkDigOutState5.Checked);
        }

        private void cmdDigOutToggle6_Click(object sender, System.EventArgs e)
        {
            m_DigitalAndAnalogIOBroker.SetDigitalChannelIfAllowed(IOtypeTags.DigitalOutput.ToString(), (byte)6, !chkDigOutState6.Checked);
        }

        private void cmdDigOutToggle7_Click(object sender, System.EventArgs e)
        {
            m_DigitalAndAnalogIOBroker.SetDigitalChannelIfAllowed(IOtypeTags.DigitalOutput.ToString(), (byte)7, !chkDigOutState7.Checked);
        }

        /// <summary>
        /// This handler ends the pulse that cmdDigInToggle0_Click started.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            // The timer is stopped before the reset so the tick fires only once per pulse;
            // otherwise input 0 would be cleared again every 300 ms.
            timer1.Stop();
            m_DigitalAndAnalogIOBroker.SetDigitalChannelIfAllowed(IOtypeTags.DigitalInput.ToString(), (byte)0, false);
        }

        /// <summary>
        /// The designer also assigns this button as both the accept button and the cancel button,
        /// so Enter and Escape reach the same close.
        /// </summary>
        private void cmd_OK_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
    }
}
