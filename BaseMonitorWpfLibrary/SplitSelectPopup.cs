using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Valreren.Translation;

namespace BaseMonitorWpfLibrary
{
    /// <summary>
    /// Drop-down of a side panel button: where to open the picture, full screen or one half of a
    /// split screen. A choice raises SplitScreenSelectionEvent and closes the popup.
    /// </summary>
    public class SplitSelectPopup : Popup
    {
        public event EventHandler<SplitScreenSelectionEventArgs> SplitScreenSelectionEvent;

        public SplitSelectPopup()
        {
            ListBox options = new ListBox() { Background = new SolidColorBrush(Color.FromRgb(0x05, 0x22, 0x5C)) };
            AddOption(options, Translator.Translate("Full screen"), SplitScreenSelections.NoSplit);
            AddOption(options, Translator.Translate("Top half"), SplitScreenSelections.HorizontalTop);
            AddOption(options, Translator.Translate("Bottom half"), SplitScreenSelections.HorizontalBottom);
            AddOption(options, Translator.Translate("Left half"), SplitScreenSelections.VerticalLeft);
            AddOption(options, Translator.Translate("Right half"), SplitScreenSelections.VerticalRight);
            Child = options;
        }

        private void AddOption(ListBox options, string text, SplitScreenSelections selection)
        {
            TextBlock tb = new TextBlock()
            {
                Text = text,
                Foreground = new SolidColorBrush(Colors.White),
                FontFamily = new FontFamily("Tahoma"),
                FontSize = 12,
                Margin = new Thickness(4, 5, 4, 5),
                Tag = selection
            };
            tb.MouseLeftButtonDown += new MouseButtonEventHandler(tb_MouseLeftButtonDown);
            options.Items.Add(new ListBoxItem() { Content = tb });
        }

        private void tb_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (SplitScreenSelectionEvent != null)
                SplitScreenSelectionEvent(this, new SplitScreenSelectionEventArgs((SplitScreenSelections)((TextBlock)sender).Tag));
            IsOpen = false;
        }
    }
}
