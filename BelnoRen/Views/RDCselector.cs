/*
 * Dialog that lets the user choose which containers to include and in what walk-route order, then
 * writes those choices into the selector record it was given. Load fills the controls from that
 * record, with m_BeingInited keeping the selection-type and walk-route handlers from reacting
 * until setup ends; after that, the handlers keep dependent controls enabled or disabled as
 * options change. Apply copies the control states back into the record, calls the owner's
 * PrepareSelectReturn and closes the form. Walk routes can be imported from a text file by
 * ImportWalkRoute and exported in the same line format by butSaveAsFile_Click, so an exported file
 * can be edited and read back in.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Valreren.Domain.DataInterChange.RDCcommon;
using Valreren.Framework.Business.Interfaces;
using Valreren.Foundation.TimeHandling;
using Valreren.ModelViewController;
using ValrerenTimeHandling;
using Valreren.Translation;
using BelnoRen.Settings;
using System.IO;
using Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary;
using RDCcontainerSelectionTypes = Valreren.Domain.DataInterChange.RDCcommon.RDCenums.RDCcontainerSelectionTypes;
using RDCcontainerSelectionFilters = Valreren.Domain.DataInterChange.RDCcommon.RDCenums.RDCcontainerSelectionFilters;
using RDCwalkRouteTypes = Valreren.Domain.DataInterChange.RDCcommon.RDCenums.RDCwalkRouteTypes;

namespace BelnoRen.Views
{
    //-----------------------------------------
    /// <summary> Form to select a subset of containers </summary>
    //-----------------------------------------
    public partial class RDCselector : MVCViewBase
    {
        private readonly RDCmainClass m_OwnerForm;          // form that created this form
        private RDCselectorRecord m_RDCselectorRecord;      // record that contains selection history

        /// <summary>
        /// Checked by the four selection-type handlers and the two walk-route handlers, so that
        /// setting Checked during Load does not run their side effects; Load clears it as its very
        /// last step.
        /// </summary>
        private bool m_BeingInited = true;                  // true while form is being initialised
        /// <summary>
        /// Set once the path tooltip has been shown for the current hover over the path box, so
        /// MouseMove does not show it again on every move; cleared when the pointer is over no
        /// child control of the group.
        /// </summary>
        private bool IsShown = false;

        //-----------------------------------------
        /// <summary>Constructor</summary>
        /// <param name="rdcSelectorRecord">Most recent selection, etc.</param>
        /// <param name="ownerForm">Form that created this form</param>
        //-----------------------------------------
        public RDCselector(RDCselectorRecord rdcSelectorRecord, RDCmainClass ownerForm)
        {
            // Controls must exist before anything else happens; nothing from the record is applied
            // here, that is done in the Load handler.
            InitializeComponent();
            m_RDCselectorRecord = rdcSelectorRecord;
            m_OwnerForm = ownerForm;
        }//RDCselector

        //--------------------------------------------------------
        // Implementation of interface
        public override void DataIsDirty(object sender, BusinessObjectEventArgs e) { }
        //--------------------------------------------------------
        // Implementation of interface
        public override void Initialized(object sender, EventArgs e) { }

        //--------------------------------------------------------
        /// <summary>close the form</summary>
        //--------------------------------------------------------
        public void CloseOrHide()
        {
            // Closes without touching the record; unlike Apply, the owner's PrepareSelectReturn is
            // not called.
            this.Close();
        }//CloseOrHide

        //--------------------------------------------------------
        /// <summary>click the OK button</summary>
        //--------------------------------------------------------
        private void butOK_Click(object sender, EventArgs e)
        {
            // OK stores the choices without the quick-start flag; butPrepareAndSave_Click calls
            // the same method with true.
            Apply(false);
        }//butOK_Click

        //--------------------------------------------------------
        /// <summary>Save settings, inform owner form that OK was clicked, and close this form</summary>
        /// <param name="SaveForQuick">Save the settings from this form, for Quick start selection</param>
        //--------------------------------------------------------
        private void Apply(bool SaveForQuick)
        {
            // The quick-start flag is written on every apply, so an OK after an earlier quick save
            // sets it back to false.
            m_RDCselectorRecord.SaveAsQuick = SaveForQuick;
            // The first checked option among filter-only, filter-and-list and list-only decides
            // the type; anything else, including no option checked, falls back to ContSummDecides.
            if      (this.optFilterOnly.Checked) m_RDCselectorRecord.SelectionType = RDCcontainerSelectionTypes.FilterDefinition;
            else if (this.optFilterAndList.Checked) m_RDCselectorRecord.SelectionType = RDCcontainerSelectionTypes.BothListAndFilter;
            else if (this.optListOnly.Checked) m_RDCselectorRecord.SelectionType = RDCcontainerSelectionTypes.ListOfIDs;
            else m_RDCselectorRecord.SelectionType = RDCcontainerSelectionTypes.ContSummDecides;

            // A missing selected item is read as an empty string, so the fallback below is used.
            // The fallback below also needs the combo to hold at least one item.
            string selContSumm = Convert.ToString(cmbSelectContSumm.SelectedItem);
            // Because of Trim, an item made only of spaces also takes the fallback.
            if (selContSumm == null || selContSumm.Trim().Equals(string.Empty))  // this can happen if the combo is empty and user just clicks the checkbox
                selContSumm = cmbSelectContSumm.Properties.Items[0].ToString();
            m_RDCselectorRecord.SelectedContSumm = selContSumm;


            
            // The path is taken as displayed; the alphabetic and default-route handlers clear it,
            // and only Load and ImportWalkRoute set it.
            m_RDCselectorRecord.WalkRouteFilePath = txtWalkRouteFilePath.Text;
            //
            if (this.optAllContainers.Checked) m_RDCselectorRecord.SelectionFilter = RDCcontainerSelectionFilters.AllContainers;
            else if (this.optNoModem.Checked)
            {
                // With no-modem chosen, the extra check box splits it into two filters: checked
                // gives NoFreshDataContainersOnly, unchecked gives NoModemContainersOnly. If no
                // filter option is checked at all, SelectionFilter keeps the value it had.
                if (this.chkIncludeMissingData.Checked) m_RDCselectorRecord.SelectionFilter = RDCcontainerSelectionFilters.NoFreshDataContainersOnly;
                else m_RDCselectorRecord.SelectionFilter = RDCcontainerSelectionFilters.NoModemContainersOnly;
            }
            else if (this.optWithAlarms.Checked) m_RDCselectorRecord.SelectionFilter = RDCcontainerSelectionFilters.ContainersWithAlarmsOnly;
            else if (this.optSpecialReefers.Checked) m_RDCselectorRecord.SelectionFilter = RDCcontainerSelectionFilters.SpecialReefersOnly;
            //
            m_RDCselectorRecord.ExcludeIfNoLocationInLoadData = chkExclLocationUnknownInLoadData.Checked;
            // The two exclusion flags are copied even when the filter group is disabled, so their
            // last state is kept for a later filter selection.
            m_RDCselectorRecord.ExcludeIfGhost = chkExclGhosts.Checked;

            //
            if (optAlphabeticByID.Checked || m_RDCselectorRecord.LastSelectedWalkRoute == null) m_RDCselectorRecord.WalkRouteType = RDCwalkRouteTypes.AlphabeticalByID;
            else if (this.optDefaultWalkRoute.Checked) m_RDCselectorRecord.WalkRouteType = RDCwalkRouteTypes.DefaultWalkRoute;
            else m_RDCselectorRecord.WalkRouteType = RDCwalkRouteTypes.DefinedByFile;

            // Alphabetical order was forced above whenever LastSelectedWalkRoute is null, so a
            // default or file type is only stored together with a route. The owner is notified
            // before the form closes.
            m_OwnerForm.PrepareSelectReturn();
            this.Close();
        }//Apply

        //--------------------------------------------------------
        /// <summary>click the Cancel button</summary>
        //--------------------------------------------------------
        private void butCancel_Click(object sender, EventArgs e)
        {
            // Cancel only closes; record changes already made during this session by Load, the
            // default-route handler or ImportWalkRoute stay in the record.
            this.Close();
        }//butCancel_Click

        //--------------------------------------------------------
        /// <summary>click the Walk Route Browse button</summary>
        //--------------------------------------------------------
        private void butBrowse_Click(object sender, EventArgs e)
        {
            // The dialog opens at the currently shown path; after the alphabetic or default
            // handler has cleared it, it opens with an empty name.
            openFileDialog1.FileName = this.txtWalkRouteFilePath.Text;
            // The import result is not used here; on every failure path ImportWalkRoute has
            // already shown its own message and left the controls unchanged.
            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
                ImportWalkRoute(openFileDialog1.FileName);
        }//butBrowse_Click

        //--------------------------------------------------------
        /// <summary>click the Walk Route Show button</summary>
        //--------------------------------------------------------
        private void butShowWalkroute_Click(object sender, EventArgs e)
        {
            // Without a stored route the click ends after the message and no viewer is opened.
            if (m_RDCselectorRecord.LastSelectedWalkRoute == null)
            {
                MessageBox.Show("Unexpected: Walk route not defined");
                return;
            }

            // The caption defaults to the default-route wording and switches to the custom wording
            // only when the file option is checked; with alphabetic order checked, a stored route
            // is shown under the default caption.
            string haeder = Valreren.Translation.Translator.Translate("default walk route");
            if (this.optWalkrouteLoadedFromFile.Checked) haeder = Valreren.Translation.Translator.Translate("custom walk route");
            // The viewer is shown modally, so this form waits until it is closed.
            RDCwalkRouteViewOrEdit wr = new RDCwalkRouteViewOrEdit(m_RDCselectorRecord.LastSelectedWalkRoute, haeder);
            wr.ShowDialog(this);
        }//butShowWalkroute_Click

        //--------------------------------------------------------
        /// <summary> Set up form based on most recent settings </summary>
        //--------------------------------------------------------
        private void RDCselector_Load(object sender, EventArgs e)
        {
            // Layouts owned by the container summary fill the combo box. Names starting with three
            // underscores are kept out of the list but still count when matching the saved layout
            // name.
            List<LayoutSetting> layoutList = LayoutSetting.GetOrCreateLayoutsForType(FlashingGridBase.LayoutOwners[LayoutOwner.ContainerSummary]);
            bool savedSett = false;
            foreach (LayoutSetting element in layoutList)
            {
                if (!element.Name.StartsWith("___"))  // do not list default layout
                    cmbSelectContSumm.Properties.Items.Add(element.Name);
                if (element.Name == m_RDCselectorRecord.SelectedContSumm)
                    savedSett = true;
            }
            // If the saved name matches no layout, the first layout in the list is used, which may
            // be one of the hidden underscore layouts; the list must hold at least one layout for
            // this index to succeed.
            if (!savedSett)
                m_RDCselectorRecord.SelectedContSumm = layoutList[0].Name;
            // The saved name is written through SelectedText, not through SelectedItem.
            cmbSelectContSumm.SelectedText = m_RDCselectorRecord.SelectedContSumm;






            //
            if (m_RDCselectorRecord.ListOfIDs.ListOfIDs.Count == 0)  // special case: this is first time user selects containers
            {
                // Without a stored ID list, list-based types are downgraded to filter-only, and
                // the list options stay disabled until CreateListOfIDs receives a non-empty list.
                if (m_RDCselectorRecord.SelectionType == RDCcontainerSelectionTypes.BothListAndFilter || m_RDCselectorRecord.SelectionType == RDCcontainerSelectionTypes.ListOfIDs)
                    m_RDCselectorRecord.SelectionType = RDCcontainerSelectionTypes.FilterDefinition; 
                optFilterAndList.Enabled = false;
                optListOnly.Enabled = false;
                butShowIDlist.Enabled = false;
            }
            else UpdateListOfIDsTexts();


            // preselect selection
            switch (m_RDCselectorRecord.SelectionType)
            {
                // Each case checks one type option and sets the filter and layout groups to match;
                // m_BeingInited is still true, so the CheckedChanged handlers return early and
                // this switch does their work instead.
                case RDCcontainerSelectionTypes.ListOfIDs:
                    optListOnly.Checked = true;
                    ToggleFilterOptionsEnable(false);
                    grpContSummSelect.Enabled = false;
                    break;

                case RDCcontainerSelectionTypes.FilterDefinition:
                    optFilterOnly.Checked = true;
                    ToggleFilterOptionsEnable(true);
                    grpContSummSelect.Enabled = false;
                    break;

                case RDCcontainerSelectionTypes.BothListAndFilter:
                    optFilterAndList.Checked = true;
                    ToggleFilterOptionsEnable(true);
                    grpContSummSelect.Enabled = false;
                    break;

                // Any other type, including ContSummDecides, checks the layout option and enables
                // only the layout combo group.
                default: //.ContainerSummary: 
                    optContSumm.Checked = true;
                    ToggleFilterOptionsEnable(false);
                    grpContSummSelect.Enabled = true;
                    break;
            }//end select selection

            // preselect filter criteria
            switch (m_RDCselectorRecord.SelectionFilter)
            {
                // No-modem and no-fresh-data share one option and differ only by the extra check
                // box, the reverse of the mapping in Apply. A filter value matching no case checks
                // nothing here.
                case RDCcontainerSelectionFilters.AllContainers:
                    optAllContainers.Checked = true;
                    break;

                case RDCcontainerSelectionFilters.NoModemContainersOnly:
                    // optNoModem_CheckedChanged has no m_BeingInited guard, so checking it here
                    // already updates the extra check box's enabled state when the filter group is
                    // enabled.
                    optNoModem.Checked = true;
                    chkIncludeMissingData.Checked = false;
                    break;

                case RDCcontainerSelectionFilters.NoFreshDataContainersOnly:
                    optNoModem.Checked = true;
                    chkIncludeMissingData.Checked = true;
                    break;

                case RDCcontainerSelectionFilters.ContainersWithAlarmsOnly:
                    optWithAlarms.Checked = true;
                    break;

                case RDCcontainerSelectionFilters.SpecialReefersOnly:
                    optSpecialReefers.Checked = true;
                    break;
            }//end preselect filter criteria

            // The exclusion check boxes are restored for every selection type, even when their
            // group is disabled.
            chkExclLocationUnknownInLoadData.Checked = m_RDCselectorRecord.ExcludeIfNoLocationInLoadData;
            chkExclGhosts.Checked = m_RDCselectorRecord.ExcludeIfGhost;



            // preselect walk route
            txtWalkRouteFilePath.Text = m_RDCselectorRecord.WalkRouteFilePath;
            // The tooltip carries the full path for the MouseMove handler to display.
            txtWalkRouteFilePath.ToolTip = m_RDCselectorRecord.WalkRouteFilePath;
            // Font shrinking measures the text just set, so it has to follow the Text assignment.
            ResizeTextboxFont(txtWalkRouteFilePath);
            txtWalkRouteFilePath.Enabled = false;  // no keying

            // A default route counts as received only if it is non-null and its UniqueID differs
            // from Guid.Empty; otherwise the default option and the export button are disabled and
            // a default type is changed to alphabetical.
            if (m_RDCselectorRecord.DefaultWalkRouteLastRetrieved == null || m_RDCselectorRecord.DefaultWalkRouteLastRetrieved.UniqueID == Guid.Empty)
            {
                // no default walk route received
                optDefaultWalkRoute.Enabled = false;
                butSaveAsFile.Enabled = false; 
                // if earlier OK, set to alphabetic instead
                if (m_RDCselectorRecord.WalkRouteType == RDCwalkRouteTypes.DefaultWalkRoute)
                    m_RDCselectorRecord.WalkRouteType = RDCwalkRouteTypes.AlphabeticalByID;
            }


            // With no route stored, only the received default route can be taken over; otherwise
            // the form shows alphabetical order with Show and Save disabled and the file option
            // unavailable.
            if (m_RDCselectorRecord.LastSelectedWalkRoute == null)
            {
                // check if spontaneously arrived default walk route is to be used
                if (m_RDCselectorRecord.WalkRouteType == RDCwalkRouteTypes.DefaultWalkRoute && m_RDCselectorRecord.DefaultWalkRouteLastRetrieved != null && m_RDCselectorRecord.DefaultWalkRouteLastRetrieved.UniqueID != Guid.Empty)
                {
                    // user has earlier checked to use default walk route, do it
                    m_RDCselectorRecord.LastSelectedWalkRoute = m_RDCselectorRecord.DefaultWalkRouteLastRetrieved;
                    // Setting Checked here does not run the body of
                    // optDefaultWalkRoute_CheckedChanged during load, so the two buttons are
                    // enabled directly.
                    optDefaultWalkRoute.Checked = true;
                    butShowWalkroute.Enabled = true;
                    butSaveAsFile.Enabled = true;
                }
                else
                {
                    // alphabetic
                    butShowWalkroute.Enabled = false;
                    butSaveAsFile.Enabled = false;

                    optAlphabeticByID.Checked = true;
                    optWalkrouteLoadedFromFile.Enabled = false;
                }
            }
            else
            {
                // check which type was used last time
                optWalkrouteLoadedFromFile.Enabled = false;
                // With a stored route, the file option starts disabled and is enabled again only
                // in the custom-route branch below.
                if (m_RDCselectorRecord.WalkRouteType == RDCwalkRouteTypes.AlphabeticalByID)
                {
                    optAlphabeticByID.Checked = true;
                }
                else if (m_RDCselectorRecord.WalkRouteType == RDCwalkRouteTypes.DefaultWalkRoute)
                {
                    optDefaultWalkRoute.Checked = true;
                }
                else   // data interchange walkroute
                {
                    // Both lists are filled by ValidateCustomWalkroute; the messages in this form
                    // report locationsNotInWalkRoute as route locations absent from the container
                    // plan and locationsNotInContPlan as plan locations absent from the route.
                    List<string> locationsNotInWalkRoute = new List<string>();
                    List<string> locationsNotInContPlan = new List<string>();
                    // When the check passes, uncovered plan locations only show the red incomplete
                    // label, and the file route stays selected.
                    if (m_RDCselectorRecord.ValidateCustomWalkroute(ref locationsNotInWalkRoute, ref locationsNotInContPlan))
                    {
                        // OK, locations in custom walk route and container plan are the same
                        if (locationsNotInContPlan.Count > 0) lblIncomplete.Visible = true;
                        optWalkrouteLoadedFromFile.Enabled = true;
                        optWalkrouteLoadedFromFile.Checked = true;
                   }
                    else
                    {
                        // On a failed check the user is asked only when route locations are
                        // missing from the plan; a failure with that list empty selects the file
                        // route without asking.
                        optWalkrouteLoadedFromFile.Enabled = true;
                        if (locationsNotInWalkRoute.Count > 0)
                        {
                            string sMsg = Translator.Translate(@"In the custom walk route,") + "\n" +
                                locationsNotInWalkRoute.Count.ToString() + " " + Translator.Translate(@"locations are defined that are") + "\n" +
                                Valreren.Translation.Translator.Translate(@"not found in the container plan.") + "\n";
                            // At most four locations are listed, tab-separated: with seven
                            // missing, the heading says first four and items 0 to 3 are joined by
                            // three tabs, with no tab after the last.
                            if (locationsNotInWalkRoute.Count > 4) sMsg += Translator.Translate(@"The first four missing locations are:") + "\n";
                            else sMsg += Translator.Translate(@"The missing locations are:") + "\n";
                            int max = locationsNotInWalkRoute.Count;
                            if (max > 4) max = 4;
                            for (int i = 0; i < max; i++)
                            {
                                sMsg += locationsNotInWalkRoute[i];
                                if (i < max - 1) sMsg += "\t";
                            }
                            sMsg += "\n\n" + Translator.Translate(@"Do you want to use the custom walk route anyway?");
                            if (MessageBox.Show(sMsg, Translator.Translate(@"Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) optWalkrouteLoadedFromFile.Checked = true;
                            else
                            {
                                // Declining replaces the stored route with the last received
                                // default route, which may be null, and falls back to alphabetical
                                // order with the file option disabled.
                                m_RDCselectorRecord.LastSelectedWalkRoute = m_RDCselectorRecord.DefaultWalkRouteLastRetrieved;
                                optAlphabeticByID.Checked = true;
                                optWalkrouteLoadedFromFile.Enabled = false;
                            }
                        }
                        else optWalkrouteLoadedFromFile.Checked = true;
                    }             
                }
            }

            // The warning colour is set once all options are in place, because the type handlers
            // skipped it while m_BeingInited was true.
            DecideIgnoreWarningColour();

            // From here on the CheckedChanged handlers react to user changes.
            m_BeingInited = false;
        }//RDCselector_Load

        //--------------------------------------------------------
        /// <summary>Update texts for external ID list</summary>
        //--------------------------------------------------------
        private void UpdateListOfIDsTexts()
        {
            // use different text when a list is already used
            if (m_RDCselectorRecord.ListOfIDs.IsNew)
                lblListStatus.Text = Translator.Translate(@"List of IDs was created") + " " + m_RDCselectorRecord.
                    ListOfIDs.LastUpdateTime;
            else
                lblListStatus.Text = Translator.Translate(@"Already used list of IDs was created") + " " +
                                     m_RDCselectorRecord.ListOfIDs.LastUpdateTime;
        }//UpdateListOfIDsTexts

        //--------------------------------------------------------
        /// <summary>Create list of IDs from external source</summary>
        /// <param name="listOfIDs">List of IDs</param>
        /// <returns>Creation was successful</returns>
        //--------------------------------------------------------
        public bool CreateListOfIDs(MyIDList listOfIDs)
        {
            // Remembered before the list is replaced, so the list options are enabled only on the
            // change from no list to a list. An empty input leaves the record and controls
            // untouched and returns false.
            bool wasEmpty = (m_RDCselectorRecord.ListOfIDs.ListOfIDs.Count == 0);
            if (listOfIDs.Count > 0)
            {
                m_RDCselectorRecord.ListOfIDs = new RDClistOfIDs(listOfIDs); 
                UpdateListOfIDsTexts();
                if (wasEmpty)
                {
                    // make available to user
                    optListOnly.Enabled = true;
                    optFilterAndList.Enabled = true;
                    butShowIDlist.Enabled = true;
                }
                // Once Load has run, checking list-only runs its handler, which disables the
                // filter options and the layout combo group.
                optListOnly.Checked = true;
                return true;  // OK
            }
            else return false;
        }//CreateListOfIDs

        //--------------------------------------------------------
        /// <summary>click the List selected show</summary>
        //--------------------------------------------------------
        private void butShowIDlist_Click(object sender, EventArgs e)
        {
            // The list text comes from GetListForDisplay and is shown in a plain information
            // message box.
            MessageBox.Show(m_RDCselectorRecord.ListOfIDs.GetListForDisplay(), Translator.Translate(@"Selected containers"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }//butShowIDlist_Click

        /// <summary>
        /// Enables or disables the filter options as one group. The extra data check box is enabled
        /// only when the group is enabled and no-modem is the chosen filter.
        /// </summary>
        private void ToggleFilterOptionsEnable(bool doEnable)
        {
            if (doEnable) 
                chkIncludeMissingData.Enabled = optNoModem.Checked;
            else 
                chkIncludeMissingData.Enabled = false;
            optNoModem.Enabled = doEnable;
            optWithAlarms.Enabled = doEnable;
            optSpecialReefers.Enabled = doEnable;
            optAllContainers.Enabled = doEnable;
            chkExclLocationUnknownInLoadData.Enabled = doEnable;
            chkExclGhosts.Enabled = doEnable;
        }//ToggleFilterOptionsEnable

        /// <summary>
        /// The ignore warning label is black only for filter-only together with the no-modem
        /// filter; every other combination shows it red.
        /// </summary>
        private void DecideIgnoreWarningColour()
        {
            if (optFilterOnly.Checked && optNoModem.Checked)
                lblIgnoreWarning.ForeColor = Color.Black;
            else
                lblIgnoreWarning.ForeColor = Color.Red;
        }

        /// <summary>
        /// The four selection-type handlers act only on the option being checked, not on the one
        /// being unchecked, and do nothing while loading. Filter types enable the filter options,
        /// list-only and layout types disable them, and only the layout type enables the layout
        /// combo group.
        /// </summary>
        private void optFilterOnly_CheckedChanged(object sender, EventArgs e)
        {
            if (m_BeingInited) return;
            if (!optFilterOnly.Checked) return;
            ToggleFilterOptionsEnable(true);
            grpContSummSelect.Enabled = false;
            DecideIgnoreWarningColour();
        }//optFilterOnly_CheckedChanged

        private void optFilterAndList_CheckedChanged(object sender, EventArgs e)
        {
            if (m_BeingInited) return;
            if (!optFilterAndList.Checked) return;
            ToggleFilterOptionsEnable(true);
            grpContSummSelect.Enabled = false;
            DecideIgnoreWarningColour();
        }//optFilterAndList_CheckedChanged

        private void optListOnly_CheckedChanged(object sender, EventArgs e)
        {
            if (m_BeingInited) return;
            if (!optListOnly.Checked) return;
            ToggleFilterOptionsEnable(false);
            grpContSummSelect.Enabled = false;
            DecideIgnoreWarningColour();
        }//optListOnly_CheckedChanged

        private void optContSumm_CheckedChanged(object sender, EventArgs e)
        {
            if (m_BeingInited) return;
            if (!optContSumm.Checked) return;
            ToggleFilterOptionsEnable(false);
            grpContSummSelect.Enabled = true;
            DecideIgnoreWarningColour();
        }//optContSumm_CheckedChanged

        /// <summary>
        /// Runs even during load. When the filter group is disabled, the extra check box's state is
        /// left to ToggleFilterOptionsEnable.
        /// </summary>
        private void optNoModem_CheckedChanged(object sender, EventArgs e)
        {
            if (optNoModem.Enabled)
                chkIncludeMissingData.Enabled = optNoModem.Checked;
            DecideIgnoreWarningColour();
        }//optNoModem_CheckedChanged

        /// <summary>
        /// The other filter options only refresh the warning colour; unchecking no-modem through
        /// its own handler is what disables the extra check box.
        /// </summary>
        private void optWithAlarms_CheckedChanged(object sender, EventArgs e)
        {
            DecideIgnoreWarningColour();
        }//optWithAlarms_CheckedChanged

        private void optSpecialReefers_CheckedChanged(object sender, EventArgs e)
        {
            DecideIgnoreWarningColour();
        }//optSpecialReefers_CheckedChanged

        private void optAllContainers_CheckedChanged(object sender, EventArgs e)
        {
            DecideIgnoreWarningColour();
        }//optAllContainers_CheckedChanged

        /// <summary>
        /// Choosing alphabetic order clears the shown path, hides the incomplete label and disables
        /// the file option. The stored route object and the Show and Save buttons are not touched.
        /// </summary>
        private void optAlphabeticByID_CheckedChanged(object sender, EventArgs e)
        {
            if (m_BeingInited || !optAlphabeticByID.Checked)  // or prerequisite would fail
                return;

            optWalkrouteLoadedFromFile.Enabled = false;
            lblIncomplete.Visible = false;
            txtWalkRouteFilePath.Text = "";
            txtWalkRouteFilePath.ToolTip = Translator.Translate(@"Please select Browse");
        }//optAlphabeticByID_CheckedChanged

        /// <summary>
        /// Choosing the default route copies the last received default route into the record at
        /// once, so it stays there even if the form is then cancelled.
        /// </summary>
        private void optDefaultWalkRoute_CheckedChanged(object sender, EventArgs e)
        {
            if (m_BeingInited || !optDefaultWalkRoute.Checked)
                return;

            optWalkrouteLoadedFromFile.Enabled = false;
            lblIncomplete.Visible = false;
            txtWalkRouteFilePath.Text = "";
            txtWalkRouteFilePath.ToolTip = Translator.Translate(@"Please select Browse");
            butSaveAsFile.Enabled = true;
            butShowWalkroute.Enabled = true;

            m_RDCselectorRecord.LastSelectedWalkRoute = m_RDCselectorRecord.DefaultWalkRouteLastRetrieved;
            m_RDCselectorRecord.WalkRouteType = RDCwalkRouteTypes.DefaultWalkRoute;
        }//optDefaultWalkRoute_CheckedChanged

        //---------------------------------------
        /// <summary> attempt to load and connect to source walk route file</summary>
        /// <param name="sourceFile">source file path</param>
        /// <returns>true if OK</returns>
        //---------------------------------------
        private bool ImportWalkRoute(string sourceFile)
        {
            // Reads a walk-route text file: // lines and blank lines are skipped, ## lines name
            // areas and subareas, :: lines start a new area, and every other line is one location
            // belonging to the latest area. Any exception from here on, including file open
            // errors, ends in the generic read warning and false.
            try
            {
                // Collects the naming strings and areas; it becomes part of the new route only
                // after the whole file has been read.
                RdcPlusValrerenXmlFileAreasData rarasd = new RdcPlusValrerenXmlFileAreasData();

                using (StreamReader sr = new StreamReader(sourceFile))
                {
                    MyLocationDataList locationsInWalkRoute = new MyLocationDataList();
                    // Counts location lines, duplicates included, so the first location gets index
                    // 1.
                    int nWalkRouteIndex = 0;
                    int nLocLength = 0;
                    int nPlanLocLength = 0;
                    bool isItShip = false;
                    bool convertShipLocations = false;
                    int mInt;
                    // Ship conversion is considered only when a usable default route exists and is
                    // a ship version. Its first sorted location decides: if it parses as an int,
                    // file lines may be converted, and its length picks the conversion below.
                    if (m_RDCselectorRecord.DefaultWalkRouteLastRetrieved != null && m_RDCselectorRecord.DefaultWalkRouteLastRetrieved.UniqueID != Guid.Empty && m_RDCselectorRecord.DefaultWalkRouteLastRetrieved.IsShipVersion)
                    {
                        // first complete location string in sortedLoaclations, and imported file,is used to detect if it is ship version 
                        isItShip = true;
                        string locString = m_RDCselectorRecord.DefaultWalkRouteLastRetrieved.SortedLocations.Keys[0];
                        if (int.TryParse(locString, out mInt))
                        {
                            convertShipLocations = true;
                            nPlanLocLength = locString.Length;
                        }
                    }

                    string sLine = "";
                    int nAreasInFile = 0;
                    do
                    {
                        // The do-while reads at least one line; on an empty file ReadLine returns
                        // null, nothing is added, and the loop ends because EndOfStream is true.
                        sLine = sr.ReadLine();
                        if (sLine != null && !string.IsNullOrEmpty(sLine) && !sLine.StartsWith("//"))
                        {
                            if (sLine.StartsWith("##"))                   // this line defines contained name
                            {
                                // The name is the text between the first two quotes; an empty name
                                // or a missing closing quote leaves the line without effect.
                                // Example: ##Area is called singular: "Zone" gives Zone for
                                // AreaIsCalledSingular.
                                int firstquote = sLine.IndexOf("\"");
                                if (firstquote > 0)
                                {
                                    int secondquote = sLine.IndexOf("\"", firstquote + 1);
                                    if (secondquote > firstquote + 1)
                                    {
                                        string containedName = sLine.Substring(firstquote+1, secondquote - firstquote-1);
                                        // Lower-casing comes after the name is taken, so the name
                                        // keeps its case while keyword matching ignores case.
                                        // Keywords are tried in the order plural, singular, short,
                                        // long.
                                        sLine = sLine.ToLower();
                                        if (sLine.Contains("plural"))
                                            rarasd.AreaIsCalledPlural = containedName;
                                        else if (sLine.Contains("singular"))
                                            rarasd.AreaIsCalledSingular = containedName;
                                        else if (sLine.Contains("short"))
                                            rarasd.SubAreaIsCalledShort = containedName;
                                        else if (sLine.Contains("long"))
                                            rarasd.SubAreaIsCalledLong = containedName;
                                    }
                                }
                            }
                            else if (sLine.StartsWith("::"))                   // this line defines an area
                            {
                                // Areas get IDs 1, 2, 3 in file order. Defaults are A plus the
                                // number and the singular area word plus the number: the third
                                // area with singular word Zone gives A3 and Zone 3.
                                nAreasInFile++;
                                string sA = "A" + nAreasInFile;
                                string sAL = rarasd.AreaIsCalledSingular + " " + nAreasInFile;
                                int firstquote = sLine.IndexOf("\"");
                                if (firstquote > 0)
                                {
                                    int secondquote = sLine.IndexOf("\"", firstquote + 1);
                                    if (secondquote > firstquote + 1)
                                    {
                                        sA = sLine.Substring(firstquote + 1, secondquote - firstquote - 1);
                                        // The rest after the short name is searched for the long
                                        // name, whose opening quote must not be its first
                                        // character: ::Area "East" "Eastern quay" works, but
                                        // ::Area "East""Eastern quay" keeps the default long name.
                                        sLine = sLine.Substring(secondquote + 1);
                                        firstquote = sLine.IndexOf("\"");
                                        if (firstquote > 0)
                                        {
                                            secondquote = sLine.IndexOf("\"", firstquote + 1);
                                            if (secondquote > firstquote + 1)
                                                sAL = sLine.Substring(firstquote + 1, secondquote - firstquote - 1);
                                        }
                                    }
                                }
                                RdcPlusValrerenXmlFileAreaData rarad = new RdcPlusValrerenXmlFileAreaData(sA, sAL);
                                rarad.ID = nAreasInFile;
                                rarasd.Areas.Add(rarad);
                            }
                            else
                            {
                                // The first location line fixes the expected length and confirms
                                // ship conversion: an all-digit line turns it off, otherwise the
                                // line must have B at 0, R at 3 and T at 6.
                                if (nLocLength == 0)                    // set length from first location line in file
                                {
                                    nLocLength = sLine.Length;
                                    if (convertShipLocations)           // if this line is all digits, no conversion; else check for ship format with delimiters
                                    {
                                        if (int.TryParse(sLine, out mInt)) convertShipLocations = false;
                                        else convertShipLocations = sLine.StartsWith("B") && sLine.Substring(3).StartsWith("R") && sLine.Substring(6).StartsWith("T");
                                    }
                                }
                                else if (nLocLength != sLine.Length && convertShipLocations)  // too bad, length in imported line does not fit, exit
                                {
                                    // Differing lengths are rejected only while converting;
                                    // without conversion, lines of any length are accepted.
                                    MessageBox.Show(Translator.Translate(@"Walk route could not be read") + @"." + "\n" +
                                        Translator.Translate(@"All location strings in file must be same length."), Translator.Translate(@"Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return false;
                                }

                                // Replace removes every occurrence. With plan length 6, B01R02T03
                                // loses B, R and T to become 010203; with plan length 7 the B
                                // becomes 0, giving 0010203, matching the layout
                                // butSaveAsFile_Click writes back.
                                if (convertShipLocations)
                                {
                                    if (nPlanLocLength == 6) sLine = sLine.Replace("B", "");
                                    else if (nPlanLocLength == 7) sLine = sLine.Replace("B", "0");
                                    sLine = sLine.Replace("R", "").Replace("T", "");
                                }

                                // add and check for duplicate keys
                                nWalkRouteIndex++;
                                try
                                {
                                    // The location maps to its 1-based order and the current area
                                    // count, which is 0 for lines before any :: line. A failing
                                    // Add is reported as a duplicate; if the user continues, that
                                    // line is dropped but its index number stays used.
                                    locationsInWalkRoute.Add(sLine, new LocationData(nWalkRouteIndex, nAreasInFile));
                                }
                                catch (Exception)
                                {
                                    sLine = Translator.Translate(@"In the imported walk route") + "," +"\n" +
                                        Translator.Translate(@"the following location was found twice") + ": " + sLine;
                                    sLine += "\n\n" + Translator.Translate(@"Do you want to ignore the duplicate and continue anyway?");
                                    DialogResult dr = MessageBox.Show(sLine, Translator.Translate(@"Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                                    if (dr == DialogResult.No) return false;
                                }
                            }
                        }
                    } while (!sr.EndOfStream);
                    // Fewer than two location lines reject the file; the count includes dropped
                    // duplicates.
                    if (nWalkRouteIndex <= 1)
                    {
                        if (nWalkRouteIndex == 0) sLine = Translator.Translate(@"The selected file was empty.");
                        else sLine = Translator.Translate(@"There was only one line in the file.");
                        MessageBox.Show(Translator.Translate(@"Walk route could not be read") + @"." + "\n" + sLine, Translator.Translate(@"Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                    bool complete = false;
                    // The walk route is stored in the record before the completeness check and the
                    // validation prompts. If the route is incomplete or the user answers No later on,
                    // the previous route and route type are put back in the record.
                    var previousRoute = m_RDCselectorRecord.LastSelectedWalkRoute;
                    var previousType = m_RDCselectorRecord.WalkRouteType;
                    // The constructor reports through complete whether a route could be built.
                    m_RDCselectorRecord.LastSelectedWalkRoute = new RDCwalkRoute(null, rarasd, null, locationsInWalkRoute, isItShip, ref complete);
                    if (!complete)
                    {
                        MessageBox.Show(Translator.Translate(@"Walk route could not be created") + @"." + "\n" + Translator.Translate(@"The specific reason can not be specified"), Translator.Translate(@"Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        m_RDCselectorRecord.LastSelectedWalkRoute = previousRoute;
                        return false;
                    }
                    // The type is switched to file only after the route was built; the No answers
                    // below restore both route and type.
                    m_RDCselectorRecord.WalkRouteType = RDCwalkRouteTypes.DefinedByFile;
                    List<string> locationsNotInWalkRoute = new List<string>();
                    List<string> locationsNotInContPlan = new List<string>();
                    // validate
                    if (m_RDCselectorRecord.ValidateCustomWalkroute(ref locationsNotInWalkRoute, ref locationsNotInContPlan))
                    {
                        // check if there are extra locations 
                        if (locationsNotInContPlan.Count > 0)
                        {
                            // A passing check can still leave plan locations outside the route;
                            // the user is shown up to four of them and may keep the route anyway.
                            sLine = Translator.Translate(@"In the container plan") + "," + "\n";
                            sLine += locationsNotInContPlan.Count + " " + Translator.Translate(@"locations are defined that are") + "\n";
                            sLine += Translator.Translate(@"not found in the imported walk route.") + "\n";
                            if (locationsNotInContPlan.Count > 4) sLine += Translator.Translate(@"The first four not covered locations are:") + "\n";
                            else sLine += Translator.Translate(@"The not covered locations are:") + "\n";
                            int max = locationsNotInContPlan.Count;
                            if (max > 4) max = 4;
                            for (int i = 0; i < max; i++)
                            {
                                sLine += locationsNotInContPlan[i];
                                if (i < max - 1) sLine += "\t";
                            }
                            sLine += "\n\n" + Translator.Translate(@"Do you want to use the imported walk route anyway?");
                            if (MessageBox.Show(sLine, Translator.Translate(@"Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                            {
                                m_RDCselectorRecord.LastSelectedWalkRoute = previousRoute;
                                m_RDCselectorRecord.WalkRouteType = previousType;
                                return false;
                            }
                        }
                    }
                    else  // locations are not identical
                    {
                        // A failed check with no route locations missing from the plan is accepted
                        // without a question.
                        if (locationsNotInWalkRoute.Count > 0)
                        {
                            sLine = Translator.Translate(@"In the imported walk route") + "," + "\n";
                            sLine += locationsNotInWalkRoute.Count + " " + Translator.Translate(@"locations are defined that are") + "\n";
                            sLine += Translator.Translate(@"not found in the container plan.") + "\n";
                            if (locationsNotInWalkRoute.Count > 4) sLine += Translator.Translate(@"The first four missing locations are:") + "\n";
                            else sLine += Translator.Translate(@"The missing locations are:") + "\n";
                            int max = locationsNotInWalkRoute.Count;
                            if (max > 4) max = 4;
                            for (int i = 0; i < max; i++)
                            {
                                sLine += locationsNotInWalkRoute[i];
                                if (i < max - 1) sLine += "\t";
                            }
                            sLine += "\n\n" + Translator.Translate(@"Do you want to use the imported walk route anyway?");
                            if (MessageBox.Show(sLine, Translator.Translate(@"Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                            {
                                m_RDCselectorRecord.LastSelectedWalkRoute = previousRoute;
                                m_RDCselectorRecord.WalkRouteType = previousType;
                                return false;
                            }
                        }
                    }
                    // Only a fully accepted import gets here: the file option is enabled and
                    // checked, Show is enabled and the path is displayed, while the record keeps
                    // the new route and the file type. The file option has no CheckedChanged
                    // handler.
                    optWalkrouteLoadedFromFile.Enabled = true;
                    optWalkrouteLoadedFromFile.Checked = true;
                    butShowWalkroute.Enabled = true;
                    txtWalkRouteFilePath.Text = sourceFile;
                    txtWalkRouteFilePath.ToolTip = sourceFile;
                    ResizeTextboxFont(txtWalkRouteFilePath);
                }
            }
            catch (Exception)
            {
                // Open, read and parse errors alike end in this one generic message.
                MessageBox.Show(Translator.Translate(@"Walk route could not be read") + @"." + "\n" + Translator.Translate(@"Are you sure you selected a text file?"), Translator.Translate(@"Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }//ImportWalkRoute

        //---------------------------------------
        /// <summary> Set font size so full text is displayed a textbox</summary>
        /// <param name="c">Control</param>
        //---------------------------------------
        private void ResizeTextboxFont(Control c)
        {
            // Shrinks the font by one point per pass until the text fits the path box width or the
            // size reaches 6 points or below. Width is always taken from txtWalkRouteFilePath, not
            // from c. Example from 8.25: 7.25, 6.25, then 5.25, where the loop stops without
            // measuring the last size.
            Graphics gr = this.CreateGraphics();
            Font currentFont = c.Font;
            bool done = false;
            bool doneSomething = false;
            do
            {
                SizeF size = gr.MeasureString(c.Text, currentFont);
                int px = (int)Math.Ceiling(size.Width);
                if (px > txtWalkRouteFilePath.Width) // isn't enought
                {
                    currentFont = new Font(currentFont.FontFamily, currentFont.SizeInPoints - 1);
                    doneSomething = true;
                }
                else done = true;
            } while (!done && currentFont.SizeInPoints > 6.0F);
            gr.Dispose();
            // The control's font changes only if at least one step was taken; a text that fits at
            // once keeps its font.
            if (doneSomething) c.Font = currentFont;
        }//ResizeTextboxFont

        //--------------------------------------------------------
        /// <summary>Save settings for Quick start selection, inform owner form, and close this form</summary>
        //--------------------------------------------------------
        private void butPrepareAndSave_Click(object sender, EventArgs e)
        {
            // Same as OK, but marks the settings as quick-start ones; this button is also the
            // form's AcceptButton.
            Apply(true);
        }//butPrepareAndSave_Click

        private void groupControl1_MouseMove(object sender, MouseEventArgs e)
        {
            if (txtWalkRouteFilePath.ToolTip == string.Empty)  // dpn't interfere if there is no relevant text
                return;
            // Hit-tests the group's own children at the mouse position; the tooltip appears 25
            // pixels right of and below the pointer, once per visit to the path box.
            Control c = groupControl1.GetChildAtPoint(e.Location);

            if (c != null)
            {
                if (c == txtWalkRouteFilePath && !IsShown)
                {
                    toolTip1.Show(txtWalkRouteFilePath.ToolTip, groupControl1, e.Location.X + 25, e.Location.Y + 25);
                    IsShown = true;
                }
            }
            else
            {
                // Moving over empty group area hides the tooltip and allows it to show again;
                // moving from the box straight onto another child leaves IsShown set.
                toolTip1.Hide(this.txtWalkRouteFilePath);
                IsShown = false;
            }
        }

        private void butSaveAsFile_Click(object sender, EventArgs e)
        {
            string lastFile = string.Empty;
            string strVersion;
            string sHeader = Translator.Translate(@"Save ");
            // The header and the version word follow the stored route type, not the checked
            // option: the file type exports as custom, every other type as default.
            if (m_RDCselectorRecord.WalkRouteType == RDCwalkRouteTypes.DefinedByFile)
            {
                sHeader += Translator.Translate("custom");
                strVersion = "custom";
            }
            else
            {
                sHeader += Translator.Translate("default");
                strVersion = "default";
            }
            sHeader += Translator.Translate(@" walk route as");

            this.saveFileDialog1.Title = sHeader;
            saveFileDialog1.Filter = @"txt files (*.txt)|*.txt|All files (*.*)|*.*";
            saveFileDialog1.FilterIndex = 1;
            saveFileDialog1.RestoreDirectory = true;
            saveFileDialog1.CheckPathExists = true;
            saveFileDialog1.CheckFileExists = false;
            // The dialog allows new file names but requires an existing folder; cancelling returns
            // without writing anything.
            if (saveFileDialog1.ShowDialog(this) != DialogResult.OK) return;

            lastFile = saveFileDialog1.FileName;
            try
            {
                using (StreamWriter sw = new StreamWriter(lastFile))                 // create the file
                {
                    // Every guidance line starts with //, so ImportWalkRoute skips all of them
                    // when the file is read back.
                    sw.WriteLine("// This is a copy of the " + strVersion + " walkroute, exported by user " + ValrerenForm.CurrentUser.Name + @" on " + ValrerenTime.UtcNow.ToStandardDate());
                    sw.WriteLine(@"//");
                    sw.WriteLine(@"// You may create a customised walkroute by editing this file and then importing it to VALREREN.");
                    sw.WriteLine(@"// Please carefully follow these guidelines:");
                    sw.WriteLine(@"//  - Any line like this, starting with //, is a comment, being ignored by the import software.");
                    sw.WriteLine(@"//    You may add (or delete) comment lines anywhere in the file.");
                    sw.WriteLine(@"//  - There normally are four lines starting with ##. These lines define what to call the");
                    sw.WriteLine(@"//    concepts ""area"" and ""subarea"" in the RDC+ display, in various contexts.");
                    sw.WriteLine(@"//    You may change the word(s) within the quotes, however, keep them short!");
                    sw.WriteLine(@"//  - A line starting with :: defines an area, like this example (though without comment //):");
                    sw.WriteLine(@"//    ::Area ""East"" ""Eastern quay""");
                    sw.WriteLine(@"//    that is, the word Area followed by");
                    sw.WriteLine(@"//     - a very short name for the area, max 4 characters, used in left column on RDC+");
                    sw.WriteLine(@"//     - a longer (but still quite short) name for the area, used in RDC+ caption.");
                    sw.WriteLine(@"//  - Most lines define locations. Each such line must contain one complete location string,");
                    sw.WriteLine(@"//    and nothing else. Every single location defined in your Container Plan must be found.");
                    sw.WriteLine(@"//    Do not include a location that is not in the Container Plan. Locations are not allowed");
                    sw.WriteLine(@"//    to be duplicated. Any location belongs to the last area defined above it in the file.");
                    sw.WriteLine(@"//  - You may add a new area by inserting a :: line where appropriate.");
                    sw.WriteLine(@"//  - You may remove an area by deleting the :: line. All locations in that area will then");
                    sw.WriteLine(@"//    relate to the previous area. Do not delete the first area!");
                    sw.WriteLine(@"//  - You may MOVE locations using cut and paste. We recommend that you never type in or edit");
                    sw.WriteLine(@"//    location strings, and you never delete location strings. Always paste immediately after cut!");
                    sw.WriteLine(@"//");
                    // The four naming lines carry the keywords singular, plural, short and long
                    // that ImportWalkRoute looks for, with each name in quotes.
                    sw.WriteLine(@"##Area is called singular: """ + m_RDCselectorRecord.LastSelectedWalkRoute.AreasData.AreaIsCalledSingular + @"""");
                    sw.WriteLine(@"##Area is called plural: """ + m_RDCselectorRecord.LastSelectedWalkRoute.AreasData.AreaIsCalledPlural + @"""");
                    sw.WriteLine(@"##Subarea is called short: """ + m_RDCselectorRecord.LastSelectedWalkRoute.AreasData.SubAreaIsCalledShort + @"""");
                    sw.WriteLine(@"##Subarea is called long: """ + m_RDCselectorRecord.LastSelectedWalkRoute.AreasData.SubAreaIsCalledLong + @"""");
                    Dictionary<int, string> completeRows;
                    bool hasAreas = true;
                    // A route without areas is written with one area line keyed 1, and every
                    // location is put under it.
                    if (m_RDCselectorRecord.LastSelectedWalkRoute.AreasData.Areas.Count == 0)
                    {
                        hasAreas = false;
                        string addString = @"::Area ""All"" ""All locations""";
                        completeRows = new Dictionary<int, string>() {{1, addString}};
                    }
                    else
                    {
                        // Area lines are keyed by area ID, and each location is later appended to
                        // the text under its area's key.
                        completeRows = new Dictionary<int, string>();
                        for (int i = 0; i < m_RDCselectorRecord.LastSelectedWalkRoute.AreasData.Areas.Count; i++)
                        {
                            string addString = @"::Area """ + m_RDCselectorRecord.LastSelectedWalkRoute.AreasData.Areas[i].ShortName + @""" """ + m_RDCselectorRecord.LastSelectedWalkRoute.AreasData.Areas[i].LongName + @"""";
                            completeRows.Add(m_RDCselectorRecord.LastSelectedWalkRoute.AreasData.Areas[i].ID, addString);
                        }
                    }


                    // Locations are written in walk-route order by looking up the location whose
                    // index equals i, from 0 through the count. An index with no matching
                    // location, or a location whose area ID has no key, throws inside the loop,
                    // and that index is passed over by the empty catch.
                    for (int i = 0; i <= m_RDCselectorRecord.LastSelectedWalkRoute.SortedLocations.Count; i++)     //loop thru all rows in data table
                        try
                        {
                            string currentLocation = m_RDCselectorRecord.LastSelectedWalkRoute.SortedLocations.First(ld => ld.Value.WalkRouteIndex == i).Key;
                            // Ship locations get the B, R and T markers back: 0010203 (length 7,
                            // first digit dropped) and 010203 (length 6) both become B01R02T03.
                            if (m_RDCselectorRecord.LastSelectedWalkRoute.IsShipVersion)
                            {
                                // write location as 7 characters with delimeters
                                if (currentLocation.Length == 7) currentLocation = "B" + currentLocation.Substring(1, 2) + "R" + currentLocation.Substring(3, 2) + "T" + currentLocation.Substring(5, 2);
                                else if (currentLocation.Length == 6) currentLocation = "B" + currentLocation.Substring(0, 2) + "R" + currentLocation.Substring(2, 2) + "T" + currentLocation.Substring(4, 2); ;
                            }
                            int areaId = 1;
                            if (hasAreas) areaId = m_RDCselectorRecord.LastSelectedWalkRoute.SortedLocations.First(ld => ld.Value.WalkRouteIndex == i).Value.AreaId;
                            // Each location goes on its own line after its area line.
                            completeRows[areaId] += Environment.NewLine + currentLocation;
                        }
                        catch
                        {
                        }
                    // Each area block is preceded by a // line, which import ignores.
                    foreach (KeyValuePair<int, string> item in completeRows)
                    {
                        sw.WriteLine(@"//");
                        sw.WriteLine(item.Value);
                    }

                    sw.Flush();
                    sw.Close();
                }
            }
            catch (Exception ex)
            {
                // A write error is shown with its own message, and no success message follows.
                System.Windows.Forms.MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            System.Windows.Forms.MessageBox.Show(Translator.Translate("The walk route has been saved to the following file\n") + lastFile, Translator.Translate(@"Completed"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
    }
}
