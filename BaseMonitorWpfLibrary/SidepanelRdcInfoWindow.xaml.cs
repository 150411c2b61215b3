/*
 * Shows a window with a header, a colored status box and a two-column grid of key/value lines. The
 * constructor stores its arguments, builds the XAML-defined controls, and then fills them in
 * InitContents. All three fields are read only once, while the controls are filled, so the content
 * is fixed after construction. The close button's handler just closes the window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using static Valreren.Domain.DataInterChange.RDCcommon.RDCenums;

namespace BaseMonitorWpfLibrary
{
    /// <summary>
    /// Interaction logic for SidepanelRdcInfoWindow.xaml
    /// </summary>
    public partial class SidepanelRdcInfoWindow : Window
    {
        private readonly string m_Header;
        private readonly RdcInfoStates m_State;
        private readonly Dictionary<string,string> m_Body;

        /// <summary>
        /// A null body makes the foreach in InitContents throw, so the exception comes out of this
        /// constructor.
        /// </summary>
        public SidepanelRdcInfoWindow(string header, RdcInfoStates state, Dictionary<string,string> body)
        {
            m_Header = header;
            m_State = state;
            m_Body = body;
            // InitContents writes to the named controls lblHeader, statusBox and gridBody, so it
            // must run after InitializeComponent creates them.
            InitializeComponent();
            InitContents();
        }

        private void InitContents()
        {
            lblHeader.Text = m_Header;

            switch (m_State)
            {
                case RdcInfoStates.OK:
                    // OK is pure green and Error is pure red; Warning uses the named yellow.
                    statusBox.Background = new SolidColorBrush(Color.FromRgb(0, 255, 0));
                    break;
                case RdcInfoStates.Warning:
                    statusBox.Background = new SolidColorBrush(Colors.Yellow);
                    break;
                case RdcInfoStates.Error:
                    statusBox.Background = new SolidColorBrush(Color.FromRgb(255, 0, 0));
                    break;
                default:
                    // A state other than OK, Warning or Error throws from the constructor, so the
                    // window is never shown.
                    throw new ArgumentOutOfRangeException();
            }

            int iBodyLineIndex = 0;
            foreach (var bodyLine in m_Body)
            {
                // The first entry uses row 0 without adding a definition, and each later entry
                // adds one row. For example, three entries add two rows and fill rows 0, 1 and 2.
                // An empty body adds no rows and no children.
                if (iBodyLineIndex > 0)
                {
                    var rowDefinition = new RowDefinition();
                    gridBody.RowDefinitions.Add(rowDefinition);
                }
                var textBlockKey = new TextBlock();
                textBlockKey.Foreground = new SolidColorBrush(Colors.White);
                Grid.SetColumn(textBlockKey, 0);
                Grid.SetRow(textBlockKey, iBodyLineIndex);
                textBlockKey.VerticalAlignment = VerticalAlignment.Center;
                textBlockKey.Text = bodyLine.Key;
                gridBody.Children.Add(textBlockKey);
                // The value goes in column 1, right-aligned and bold at size 14, with a left
                // margin of 10 that keeps it apart from the key.
                var textBlockValue = new TextBlock();
                textBlockValue.Foreground = new SolidColorBrush(Colors.White);
                Grid.SetColumn(textBlockValue, 1);
                Grid.SetRow(textBlockValue,iBodyLineIndex);
                textBlockValue.HorizontalAlignment = HorizontalAlignment.Right;
                textBlockValue.Margin = new Thickness(10,0,0,3);
                textBlockValue.FontSize = 14;
                textBlockValue.FontWeight = FontWeights.Bold;
                textBlockValue.Text = bodyLine.Value;
                gridBody.Children.Add(textBlockValue);
                iBodyLineIndex++;
            }
        }

        private void theCloseButton_VariousPictureButtonClicked(object sender, VariousPictureButtonEventArgs e)
        {
            Close();
        }
    }
}
