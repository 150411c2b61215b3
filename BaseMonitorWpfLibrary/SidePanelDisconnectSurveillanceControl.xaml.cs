/*
 * A clickable side-panel control that shows whether surveillance is on by swapping an icon and
 * tooltip text, and raises an event when its border is left-clicked. Both tooltip texts are given
 * at construction and reused whenever the state is shown.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WpfGraphicsLibrary;

namespace BaseMonitorWpfLibrary
{
    /// <summary>
    /// Interaction logic for SidePanelDisconnectSurveillanceControl.xaml
    /// </summary>
    public partial class SidePanelDisconnectSurveillanceControl : UserControl
    {
        public event EventHandler DisconnectButtonClicked = null;

        public SidePanelDisconnectSurveillanceControl(string translatedTextWhenOn, string translatedTextWhenOff)
        {
            m_TextWhenOn = translatedTextWhenOn;
            m_TextWhenOff = translatedTextWhenOff;
            InitializeComponent();
        }

        string m_TextWhenOn = "";
        string m_TextWhenOff = "";

        private void theBorder_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Subscribers are optional; with none attached, the click is ignored.
            if (DisconnectButtonClicked != null)
                DisconnectButtonClicked(this, new EventArgs());
        }

        public void ShowSurveillanceEnabled(bool enabled)
        {
            // Each call builds a new icon instance and replaces the border's child, so the shown
            // icon and tooltip follow the latest call.
            if (enabled)
            {
                theBorder.Child = new IconLostPowerEnabled();
                theBorder.ToolTip = m_TextWhenOn;
            }
            else
            {
                theBorder.Child = new IconLostPowerDisabled();
                theBorder.ToolTip = m_TextWhenOff;
            }
        }
    }
}
