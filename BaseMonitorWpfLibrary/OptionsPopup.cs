using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace BaseMonitorWpfLibrary
{
    /// <summary>
    /// A drop-down list of options in the panels' colours; clicking an option closes it and runs
    /// the option's action.
    /// </summary>
    internal static class OptionsPopup
    {
        public static Popup Show(UIElement placementTarget, IEnumerable<KeyValuePair<string, Action>> options)
        {
            ListBox list = new ListBox() { Background = new SolidColorBrush(Color.FromRgb(0x05, 0x22, 0x5C)) };
            Popup popup = new Popup() { Child = list, StaysOpen = false };
            if (placementTarget == null)
                popup.Placement = PlacementMode.Mouse;
            else
                popup.PlacementTarget = placementTarget;
            foreach (KeyValuePair<string, Action> option in options)
            {
                Action action = option.Value;
                TextBlock tb = new TextBlock() { Text = option.Key, Foreground = Brushes.White, FontFamily = new FontFamily("Tahoma"), FontSize = 12, Margin = new Thickness(4, 5, 4, 5) };
                tb.MouseLeftButtonDown += (s, e) => { popup.IsOpen = false; action(); };
                list.Items.Add(new ListBoxItem() { Content = tb });
            }
            popup.IsOpen = true;
            return popup;
        }
    }
}
