using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BaseMonitorWpfLibrary
{
    /// <summary>
    /// Search box of the top panel: opening it asks the host for the container ids, and choosing
    /// one, or typing one and pressing Enter, reports it as selected.
    /// </summary>
    public class ContainerSearchControl : UserControl
    {
        public event EventHandler<ContainerListEventArgs> RequestContainerList;
        public event EventHandler<SelectedEventArgs> ContainerSelected;

        private readonly ComboBox m_Box = new ComboBox() { IsEditable = true, MinWidth = 140, Margin = new Thickness(4) };
        private object m_Owner = null;

        public ContainerSearchControl()
        {
            Content = m_Box;
            m_Box.DropDownOpened += (s, e) => FillList();
            m_Box.SelectionChanged += (s, e) =>
            {
                if (m_Box.SelectedItem != null)
                    OnContainerSelected((string)m_Box.SelectedItem);
            };
            m_Box.KeyDown += (s, e) =>
            {
                if (e.Key == Key.Enter)
                    OnContainerSelected(m_Box.Text.Trim().ToUpperInvariant());
            };
        }

        /// <summary>
        /// Connects the control to the monitor window it searches for.
        /// </summary>
        public void InitContainerSearchControl(object owner)
        {
            m_Owner = owner;
        }

        public bool HasFocus
        {
            get { return m_Box.IsKeyboardFocusWithin; }
        }

        /// <summary>
        /// Something else in the monitor was clicked: the open list closes.
        /// </summary>
        public void BaseMonitorClicked(string who)
        {
            if (who != GetType().ToString())
                m_Box.IsDropDownOpen = false;
        }

        private void FillList()
        {
            ContainerListEventArgs args = new ContainerListEventArgs();
            if (RequestContainerList != null)
                RequestContainerList(this, args);
            args.Containers.Sort(StringComparer.Ordinal);
            m_Box.ItemsSource = args.Containers;
        }

        private void OnContainerSelected(string containerId)
        {
            if (ContainerSelected != null)
                ContainerSelected(this, new SelectedEventArgs(containerId));
        }
    }
}
