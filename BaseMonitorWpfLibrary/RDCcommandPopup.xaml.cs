/*
 * Shows a popup list of remote commands and reports the one the user clicks. DefineContent fills
 * the list, storing each command under its long display text; a click on an entry's text looks
 * that text up, raises RdcCommandEvent with the matching command, and closes the popup. The
 * text-to-command dictionary is the shared state that links filling the list to resolving a click.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

using Valreren.Translation;

namespace BaseMonitorWpfLibrary
{
    /// <summary>
    /// Interaction logic for RDCcommandPopup.xaml
    /// </summary>
    public partial class RDCcommandPopup : System.Windows.Controls.Primitives.Popup
    {
        /// <summary>
        /// RDC command event to be fired, when one has been selected and validated by the RDC mgr
        /// </summary>
        public event EventHandler<RdcCommandEventArgs> RdcCommandEvent;

        /// <summary>
        /// Used to translate between command string and the command enum
        /// </summary>
        Dictionary<string, RdcCommands> m_RdcCommands = new Dictionary<string, RdcCommands>();

        /// <summary>
        /// Constructor.
        /// </summary>
        public RDCcommandPopup()
        {
            // Creates theOptionsListBox from the markup, so it must run before DefineContent can
            // fill the list.
            InitializeComponent();
        }

        /// <summary>
        /// Options that could be present
        /// </summary>
        public void DefineContent(List<RdcCommands> listOfCommands)
        {
            // Both the visible items and the lookup table are reset, so each call replaces the
            // previous set instead of adding to it.
            theOptionsListBox.Items.Clear();
            m_RdcCommands.Clear();

            foreach(RdcCommands cmd in listOfCommands)
            {
                string txt = GetCommandText(cmd, true);
                // Dictionary.Add throws if two commands produce the same text, for example two
                // commands that both fall through to the empty string.
                m_RdcCommands.Add(txt, cmd);
                AddCommand(txt);
            }
        }

        /// <summary>
        /// Returns the correct text of the command, depending on length
        /// </summary>
        public static string GetCommandText(RdcCommands cmd, bool longVersion)
        {
            // The long version only differs for the four inspection commands: PrepareQuick gives
            // "Prepare inspection" plus " (quick)", while its short form matches PrepareSelect's
            // short form exactly.
            switch (cmd)
            {
                case RdcCommands.ImportDataFile:                    return Translator.Translate("Import data file");
                case RdcCommands.IgnoreDataFile:                    return Translator.Translate("Ignore data file");
                case RdcCommands.PrepareQuick:                  
                    {
                        string ts = Translator.Translate("Prepare inspection");
                        if (longVersion)
                            ts += Translator.Translate(" (quick)");
                        return ts;
                    }
                case RdcCommands.PrepareSelect:
                    {
                        string ts = Translator.Translate("Prepare inspection");
                        if (longVersion)
                            ts += Translator.Translate(" (select)");
                        return ts;
                    }
                case RdcCommands.ReprepareQuick:
                    {
                        string ts = Translator.Translate("Re-prepare inspection");
                        if (longVersion)
                            ts += Translator.Translate(" (quick)");
                        return ts;
                    }
                case RdcCommands.ReprepareSelect:
                    {
                        string ts = Translator.Translate("Re-prepare inspection");
                        if (longVersion)
                            ts += Translator.Translate(" (select)");
                        return ts;
                    }
                case RdcCommands.ShowStatus:                        return Translator.Translate("Show latest status");
                case RdcCommands.SimulateJustConnected:             return Translator.Translate("Simulate connect");
            }
            // Any command without a case, such as NoCommand, has empty text.
            return "";
        }

        /// <summary>
        /// Returns the command given its text
        /// </summary>
        private RdcCommands GetCommandFromText(string txt)
        {
            // A linear scan with exact string comparison, so it only matches text built by
            // GetCommandText with longVersion true.
            foreach(KeyValuePair<string, RdcCommands> pair in m_RdcCommands)
            {
                if (pair.Key.Equals(txt))
                    return pair.Value;
            }
            // Unknown text is reported as NoCommand rather than as an error.
            return RdcCommands.NoCommand;
        }

        /// <summary>
        /// Adds a command to the list
        /// </summary>
        private void AddCommand(string displayName)
        {
            TextBlock tb = new TextBlock();
            tb.Text = displayName;
            tb.Foreground = new SolidColorBrush(Colors.White);
            tb.FontFamily = new FontFamily("Tahoma");
            tb.FontSize = 12;
            tb.Margin = new Thickness(4, 5, 4, 5);
            // The handler sits on the TextBlock, not the ListBoxItem, so a click on the item's
            // margin outside the text does not choose a command.
            tb.MouseLeftButtonDown += new MouseButtonEventHandler(tb_MouseLeftButtonDown);

            ListBoxItem lbi = new ListBoxItem();
            lbi.Content = tb;
            theOptionsListBox.Items.Add(lbi);
        }

        /// <summary>
        /// Command pressed.
        /// </summary>
        void tb_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            TextBlock tbl = sender as TextBlock;
            if (tbl == null)
            {
                // Anything other than a TextBlock clears the selection and leaves the popup open.
                theOptionsListBox.SelectedIndex = -1;
                return;
            }

            // Subscribers see the command before the popup closes.
            if (RdcCommandEvent != null)
                RdcCommandEvent(this, new RdcCommandEventArgs(GetCommandFromText(tbl.Text)));

            IsOpen = false;
        }
    }

    /// <summary>
    /// Carries the chosen command to RdcCommandEvent subscribers; the value is fixed when the
    /// object is created.
    /// </summary>
    public class RdcCommandEventArgs : EventArgs
    {
        private RdcCommands theRdcCommand;
        public RdcCommands RdcCommand
        {
            get { return theRdcCommand; }
            // The private setter leaves the constructor as the only place the command is assigned.
            private set { theRdcCommand = value; }
        }

        public RdcCommandEventArgs(RdcCommands command)
        {
            RdcCommand = command;
        }
    }
}
