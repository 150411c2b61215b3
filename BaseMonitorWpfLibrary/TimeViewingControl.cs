using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Valreren.Foundation.TimeHandling;
using Valreren.Translation;

namespace BaseMonitorWpfLibrary
{
    /// <summary>
    /// The clock of the top panel, in UTC or local monitor time (LMT). A click offers to switch
    /// between them or to open the clock settings.
    /// </summary>
    public class TimeViewingControl : UserControl
    {
        public event EventHandler<SingleStringArgs> SomeItemClicked;
        public event EventHandler OpenClockSetting;

        private readonly TextBlock m_Time = new TextBlock() { Foreground = Brushes.White, FontSize = 14, Margin = new Thickness(8, 0, 8, 0), VerticalAlignment = VerticalAlignment.Center };
        private System.Windows.Controls.Primitives.Popup m_Popup = null;

        public TimeViewingControl()
        {
            Content = m_Time;
            MouseLeftButtonDown += (s, e) =>
            {
                if (SomeItemClicked != null)
                    SomeItemClicked(this, new SingleStringArgs(GetType().ToString()));
                ShowPopup();
            };
            TwiceAsecond(false);
        }

        public bool ShowingLMT { get; private set; }

        /// <summary>
        /// Redraws the clock; the colon blinks with flip.
        /// </summary>
        public void TwiceAsecond(bool flip)
        {
            DateTime now = ShowingLMT ? ValrerenTimeHandling.ValrerenTime.Now : ValrerenTimeHandling.ValrerenTime.UtcNow;
            m_Time.Text = now.ToString(flip ? "HH mm" : "HH:mm") + (ShowingLMT ? " LMT" : " UTC");
        }

        public void EscapeWasPressed()
        {
            if (m_Popup != null)
                m_Popup.IsOpen = false;
        }

        private void ShowPopup()
        {
            Dictionary<string, Action> options = new Dictionary<string, Action>();
            TimeSelectCommands change = ShowingLMT ? TimeSelectCommands.ChangeToUTC : TimeSelectCommands.ChangeToLMT;
            options.Add(ShowingLMT ? Translator.Translate("Show UTC") : Translator.Translate("Show local time"), () => DoCommand(change));
            options.Add(Translator.Translate("Clock settings"), () => DoCommand(TimeSelectCommands.ShowClockSetting));
            m_Popup = OptionsPopup.Show(this, options);
        }

        private void DoCommand(TimeSelectCommands command)
        {
            switch (command)
            {
                case TimeSelectCommands.ChangeToUTC: ShowingLMT = false; break;
                case TimeSelectCommands.ChangeToLMT: ShowingLMT = true; break;
                case TimeSelectCommands.ShowClockSetting:
                    if (OpenClockSetting != null)
                        OpenClockSetting(this, EventArgs.Empty);
                    break;
            }
            TwiceAsecond(false);
        }
    }
}
