/*
 * Event handlers on the wizard form that move the user between tab pages, show or hide navigation
 * and purchase controls by partner setting, edition and selected source, and open web pages
 * through the shell. Several handlers repeat one test: a partner build whose partnerName matches
 * none of seven string-table entries gets the partner link in place of the buy controls, and every
 * other build gets the buy button. Shared fields such as selectedSource, productType,
 * isTrialVersion and isPartnerBuild are only read here, so they must be set before these handlers
 * fire. The continue handler fills selectedFolders from the grid and then hands control to one of
 * four export routines.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using Aspose.Email;
using System.Net.Mail;
using Chilkat;
using BrightIdeasSoftware;
namespace QuadeRio
{
    /// <summary>
    /// Summary description for EmailraserWizard.
    /// </summary>
    public partial class Wizard : System.Windows.Forms.Form
    {
        /// <summary>
        /// Re-applies button and link visibility for the current tab when the advanced option
        /// toggles. With the option on, tabs 0 and 2 are handled; with it off, tabs 0 and 1,
        /// matching the way the later tab's index moves by one with this option in
        /// newConversionButton_Click. Any other tab keeps its current state.
        /// </summary>
        private void advancedCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if ( advancedCheckBox.Checked )
            {
                if ( wizardTabControl.SelectedIndex == 0 )
                {
                    // On the first tab, a partner build outside the seven-name list swaps the buy
                    // button and link for the partner link, and every other build shows the buy
                    // button. Back is disabled because there is no earlier tab.
                    if ( isPartnerBuild
                        && partnerName != StringTable.Get( 1974 )
                        && partnerName != StringTable.Get( 1900 )
                        && partnerName != StringTable.Get( 2011 )
                        && partnerName != StringTable.Get( 2044 )
                        && partnerName != StringTable.Get( 2069 )
                        && partnerName != StringTable.Get( 2096 )
                        && partnerName != StringTable.Get( 2131 ) )
                    {
                        buyButton.Visible = false;
                        buyLink.Visible = false;
                        partnerLinkLabel.Visible = true;
                    }
                    else
                    {
                        buyButton.Visible = true;
                    }
                    backButton.Enabled = false;
                    nextButton.Enabled = true;
                    return;
                }
                if ( wizardTabControl.SelectedIndex != 2 )
                {
                    return;
                }
                // On this tab Next is disabled and Back enabled, so the user can only move
                // backward.
                nextButton.Enabled = false;
                backButton.Enabled = true;
                if ( isPartnerBuild
                    && partnerName != StringTable.Get( 1974 )
                    && partnerName != StringTable.Get( 1900 )
                    && partnerName != StringTable.Get( 2011 )
                    && partnerName != StringTable.Get( 2044 )
                    && partnerName != StringTable.Get( 2069 )
                    && partnerName != StringTable.Get( 2096 )
                    && partnerName != StringTable.Get( 2131 ) )
                {
                    partnerLinkLabel.Visible = false;
                    buyLink.Visible = true;
                }
                else
                {
                    buyButton.Visible = false;
                }
                // Only source 0 goes on to the trial-label step; other sources keep their current
                // export and cancel visibility.
                if ( selectedSource != 0 )
                {
                    return;
                }
                // Both paths hide the export and cancel buttons and differ only in whether
                // trialLabel is shown.
                if ( isTrialVersion )
                {
                    trialLabel.Visible = true;
                    exportButton.Visible = false;
                    cancelButton.Visible = false;
                    return;
                }
                trialLabel.Visible = false;
                exportButton.Visible = false;
                cancelButton.Visible = false;
                return;
            }
            // With the option off the same steps run, with tab 1 taking the role that tab 2 has
            // when the option is on.
            if ( wizardTabControl.SelectedIndex == 0 )
            {
                if ( isPartnerBuild
                    && partnerName != StringTable.Get( 1974 )
                    && partnerName != StringTable.Get( 1900 )
                    && partnerName != StringTable.Get( 2011 )
                    && partnerName != StringTable.Get( 2044 )
                    && partnerName != StringTable.Get( 2069 )
                    && partnerName != StringTable.Get( 2096 )
                    && partnerName != StringTable.Get( 2131 ) )
                {
                    buyButton.Visible = false;
                    buyLink.Visible = false;
                    partnerLinkLabel.Visible = true;
                }
                else
                {
                    buyButton.Visible = true;
                }
                backButton.Enabled = false;
                nextButton.Enabled = true;
                return;
            }
            if ( wizardTabControl.SelectedIndex == 1 )
            {
                nextButton.Enabled = false;
                backButton.Enabled = true;
                if ( isPartnerBuild
                    && partnerName != StringTable.Get( 1974 )
                    && partnerName != StringTable.Get( 1900 )
                    && partnerName != StringTable.Get( 2011 )
                    && partnerName != StringTable.Get( 2044 )
                    && partnerName != StringTable.Get( 2069 )
                    && partnerName != StringTable.Get( 2096 )
                    && partnerName != StringTable.Get( 2131 ) )
                {
                    partnerLinkLabel.Visible = false;
                    buyLink.Visible = true;
                }
                else
                {
                    buyButton.Visible = false;
                }
                if ( selectedSource == 0 )
                {
                    if ( isTrialVersion )
                    {
                        trialLabel.Visible = true;
                        exportButton.Visible = false;
                        cancelButton.Visible = false;
                        return;
                    }
                    trialLabel.Visible = false;
                    exportButton.Visible = false;
                    cancelButton.Visible = false;
                }
            }
        }
        private void headerLabel_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Returns to the first tab and resets the purchase controls the same way as the first-tab
        /// branch of advancedCheckBox_CheckedChanged.
        /// </summary>
        private void homeLink_Click(object sender, EventArgs e)
        {
            if ( isPartnerBuild
                && partnerName != StringTable.Get( 1974 )
                && partnerName != StringTable.Get( 1900 )
                && partnerName != StringTable.Get( 2011 )
                && partnerName != StringTable.Get( 2044 )
                && partnerName != StringTable.Get( 2069 )
                && partnerName != StringTable.Get( 2096 )
                && partnerName != StringTable.Get( 2131 ) )
            {
                buyButton.Visible = false;
                buyLink.Visible = false;
                partnerLinkLabel.Visible = true;
            }
            else
            {
                buyButton.Visible = true;
            }
            wizardTabControl.SelectedIndex = 0;
            backButton.Enabled = false;
            nextButton.Enabled = true;
        }
        /// <summary>
        /// Opens a help page chosen by product: types 3, 14 and 19 each have their own address,
        /// then the lite edition, then a default. The first match wins, so a lite build with
        /// product type 3 still gets the type-3 page.
        /// </summary>
        private void helpLink_Click(object sender, EventArgs e)
        {
            if ( productType == 3 )
            {
                // A ProcessStartInfo holding only a file name is handed to the shell, which opens
                // it with the registered handler.
                Process.Start( new ProcessStartInfo(StringTable.Get( 54053 ) ) );
                return;
            }
            if ( productType == 14 )
            {
                Process.Start( new ProcessStartInfo(StringTable.Get( 54261 ) ) );
                return;
            }
            if ( productType == 19 )
            {
                Process.Start( new ProcessStartInfo(StringTable.Get( 55751 ) ) );
                return;
            }
            if ( isLiteEdition )
            {
                Process.Start( new ProcessStartInfo(StringTable.Get( 55878 ) ) );
                return;
            }
            Process.Start( new ProcessStartInfo(StringTable.Get( 55969 ) ) );
        }
        private void websiteLink_Click(object sender, EventArgs e)
        {
            Process.Start( new ProcessStartInfo(StringTable.Get( 56056 ) ) );
        }
        /// <summary>
        /// Performs the same reset as homeLink_Click: purchase controls, first tab, Back disabled
        /// and Next enabled.
        /// </summary>
        private void restartButton_Click(object sender, EventArgs e)
        {
            if ( isPartnerBuild
                && partnerName != StringTable.Get( 1974 )
                && partnerName != StringTable.Get( 1900 )
                && partnerName != StringTable.Get( 2011 )
                && partnerName != StringTable.Get( 2044 )
                && partnerName != StringTable.Get( 2069 )
                && partnerName != StringTable.Get( 2096 )
                && partnerName != StringTable.Get( 2131 ) )
            {
                buyButton.Visible = false;
                buyLink.Visible = false;
                partnerLinkLabel.Visible = true;
            }
            else
            {
                buyButton.Visible = true;
            }
            wizardTabControl.SelectedIndex = 0;
            backButton.Enabled = false;
            nextButton.Enabled = true;
        }
        private void supportLink_Click(object sender, EventArgs e)
        {
            Process.Start( new ProcessStartInfo(StringTable.Get( 56145 ) ) );
        }
        private void logoPictureBox_Click(object sender, EventArgs e)
        {
        }
        private void wizardTabControl_MouseDown(object sender, MouseEventArgs e)
        {
        }
        private void wizardTabControl_MouseUp(object sender, MouseEventArgs e)
        {
        }
        private void formatList_Changed(object sender, EventArgs e)
        {
        }
        private void formatListBox_Click(object sender, EventArgs e)
        {
        }
        private void resultsListView_CellClick(object sender, CellClickEventArgs e)
        {
        }
        private void Wizard_KeyDown(object sender, KeyEventArgs e)
        {
        }
        private void formatList_Changed(object sender, ColumnClickEventArgs e)
        {
        }
        /// <summary>
        /// Captures the mouse for formatListBox as soon as the pointer enters it, so the list keeps
        /// getting mouse events after the pointer leaves until the capture is released.
        /// </summary>
        private void formatListBox_MouseEnter(object sender, EventArgs e) => formatListBox.Capture = true;
        /// <summary>
        /// For product types 5, 41, 75 and 90 the checkbox shows or hides an extra label and text
        /// box; the label's text is one string for type 5 and another for the other three types.
        /// For any other product only optionMode changes: 0 when checked, 1 when cleared.
        /// </summary>
        private void optionCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if ( productType == 5 || productType == 41 || productType == 75 || productType == 90 )
            {
                if ( productType == 5 )
                    optionLabel.Text = StringTable.Get( 10441 );
                else
                    optionLabel.Text = StringTable.Get( 44825 );
                if ( optionCheckBox.Checked )
                {
                    optionLabel.Visible = true;
                    optionTextBox.Visible = true;
                    return;
                }
                optionLabel.Visible = false;
                optionTextBox.Visible = false;
                return;
            }
            if ( optionCheckBox.Checked )
            {
                optionMode = 0;
                return;
            }
            optionMode = 1;
        }
        /// <summary>
        /// Trial builds with source 24, 25 or 26 open the page that purchaseButton_Click uses as
        /// its default. All other builds, including non-trial builds with those sources, open a
        /// general page.
        /// </summary>
        private void buyLink_Click(object sender, EventArgs e)
        {
            if ( isTrialVersion )
                if ( selectedSource == 24 || selectedSource == 25 || selectedSource == 26 )
                {
                    Process.Start( new ProcessStartInfo(StringTable.Get( 55477 ) ) );
                    return;
                }
            Process.Start( new ProcessStartInfo(StringTable.Get( 56331 ) ) );
        }
        /// <summary>
        /// Partner builds named by entry 1900 or 1974 each open their own page. Any other build,
        /// partner or not, falls through to the default page.
        /// </summary>
        private void purchaseButton_Click(object sender, EventArgs e)
        {
            if ( isPartnerBuild )
                if ( partnerName == StringTable.Get( 1900 ) )
                {
                    Process.Start( new ProcessStartInfo(StringTable.Get( 56442 ) ) );
                    return;
                }
            if ( isPartnerBuild )
                if ( partnerName == StringTable.Get( 1974 ) )
                {
                    Process.Start( new ProcessStartInfo(StringTable.Get( 56555 ) ) );
                    return;
                }
            Process.Start( new ProcessStartInfo(StringTable.Get( 55477 ) ) );
        }
        /// <summary>
        /// Only clicks on column 2 of a data row open the row menu; header clicks carry RowIndex -1
        /// and are ignored. The row index is stored in the menu's Tag so the menu's handlers can
        /// tell which row was clicked.
        /// </summary>
        private void foldersGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if ( e.RowIndex >= 0 && e.ColumnIndex == 2 )
            {
                rowContextMenu.Tag = e.RowIndex;
                rowContextMenu.Show( System.Windows.Forms.Cursor.Position );
            }
        }
        /// <summary>
        /// Resets the wizard for another run: it picks the options tab, re-enables and restores the
        /// output controls, and clears the progress state.
        /// </summary>
        private void newConversionButton_Click(object sender, EventArgs e)
        {
            // Tab choice: with advanced and filter both off the target is 1; filter on adds one
            // and advanced on adds one, so both checked gives 3.
            if ( advancedCheckBox.Checked )
                wizardTabControl.SelectedIndex = 2;
            else
                wizardTabControl.SelectedIndex = 1;
            if ( filterCheckBox.Checked )
                if ( advancedCheckBox.Checked )
                    wizardTabControl.SelectedIndex = 3;
                else
                    wizardTabControl.SelectedIndex = 2;
            // In folder mode, and only while its checkbox is visible, the folders tab page is
            // taken out of the tab control.
            if ( folderModeCheckBox.Checked )
                if ( folderModeCheckBox.Visible )
                    wizardTabControl.TabPages.Remove( foldersTabPage );
            progressBar.Visible = false;
            statusLabel.Visible = false;
            // The status label is emptied and hidden, and statusText is reset to a fixed
            // string-table entry.
            statusLabel.Text = "";
            statusText = StringTable.Get( 43261 );
            exportButton.Enabled = false;
            exportButton.Visible = false;
            cancelButton.Visible = false;
            isRunning = false;
            browseButton.Enabled = true;
            outputPathTextBox.Enabled = true;
            dateFilterCheckBox.Enabled = true;
            // The date pickers follow the date-filter checkbox, so they can be edited only when a
            // date range applies.
            if ( dateFilterCheckBox.Checked )
            {
                fromDatePicker.Enabled = true;
                toDatePicker.Enabled = true;
            }
            else
            {
                fromDatePicker.Enabled = false;
                toDatePicker.Enabled = false;
            }
            doneLabel.Visible = false;
            openFolderButton.Visible = false;
            formatLabel.Visible = true;
            formatComboBox.Visible = true;
            namingLabel.Visible = true;
            namingComboBox.Visible = true;
            formatComboBox.Enabled = true;
            namingComboBox.Enabled = true;
            splitLabel.Enabled = true;
            splitComboBox.Enabled = true;
            mergeCheckBox.Enabled = true;
            // Folder mode hides the format and naming choices; source 31 also hides the split,
            // attachment, embedded-image and header options.
            if ( folderModeCheckBox.Checked )
                if ( folderModeCheckBox.Visible )
                {
                    formatComboBox.Visible = false;
                    namingComboBox.Visible = false;
                    formatLabel.Visible = false;
                    namingLabel.Visible = false;
                    if ( selectedSource == 31 )
                    {
                        splitLabel.Visible = false;
                        splitComboBox.Visible = false;
                        attachmentsCheckBox.Visible = false;
                        embedImagesCheckBox.Visible = false;
                        headerCheckBox.Visible = false;
                    }
                }
            actionButton.Text = StringTable.Get( 56672 );
        }
        /// <summary>
        /// Builds selectedFolders from column 1 of every grid row and stops with a warning when no
        /// row differs from one string-table value. Otherwise it moves to the options tab and
        /// starts the export that fits the source and folder options.
        /// </summary>
        private void continueButton_Click(object sender, EventArgs e)
        {
            bool nothingSelected = true;
            // The list is cleared first so a repeated click never carries over folders from an
            // earlier attempt.
            selectedFolders.Clear();
            foreach ( DataGridViewRow row in foldersGridView.Rows )
            {
                try
                {
                    // A null cell value makes ToString throw, and the outer catch then skips that
                    // row without adding it.
                    string folder = row.Cells[1].Value.ToString();
                    try
                    {
                        // When the marker string is found, the text before it and the marker's
                        // first character are dropped: with the marker at position 5, Remove(0, 6)
                        // removes characters 0 through 5. Two more strings are then removed
                        // wherever they occur.
                        int position = folder.IndexOf(StringTable.Get( 2730), 0 );
                        if ( position != -1 )
                        {
                            folder = folder.Remove(0, position + 1 );
                            folder = folder.Replace(StringTable.Get( 33918), "");
                            folder = folder.Replace(StringTable.Get( 2735), "");
                        }
                    }
                    catch
                    {
                    }
                    selectedFolders.Add( folder );
                    // A row counts as a selection only when its cleaned text differs from entry
                    // 2745, yet rows equal to that entry are still added to selectedFolders.
                    if ( folder != StringTable.Get( 2745 ) )
                    {
                        nothingSelected = false;
                    }
                }
                catch
                {
                }
            }
            // When nothing is selected the user is warned, the tab does not change and
            // continueButton stays enabled.
            if ( nothingSelected )
            {
                string message = StringTable.Get( 56685 );
                MessageBoxButtons buttons = MessageBoxButtons.OK;
                MessageBox.Show( message, appTitle, buttons, MessageBoxIcon.Exclamation );
                return;
            }
            // Continue is disabled from this point on; this handler never enables it again.
            continueButton.Enabled = false;
            // Uses the same tab arithmetic as newConversionButton_Click: 1 or 2 depending on
            // advanced, plus one when the filter is on.
            if ( advancedCheckBox.Checked )
                wizardTabControl.SelectedIndex = 2;
            else
                wizardTabControl.SelectedIndex = 1;
            if ( filterCheckBox.Checked )
                if ( advancedCheckBox.Checked )
                    wizardTabControl.SelectedIndex = 3;
                else
                    wizardTabControl.SelectedIndex = 2;
            // Source 24, and sources 25 and 26, have their own export paths whatever the folder
            // mode. Other sources export only in visible folder mode, per folder or merged
            // depending on mergeCheckBox; otherwise no export starts here.
            if ( selectedSource == 24 )
            {
                RunSingleSourceExport();
                return;
            }
            if ( selectedSource == 25 || selectedSource == 26 )
            {
                RunMultiSourceExport();
                return;
            }
            if ( folderModeCheckBox.Checked )
                if ( folderModeCheckBox.Visible )
                {
                    if ( !mergeCheckBox.Checked )
                    {
                        RunFolderExport();
                        return;
                    }
                    RunMergedFolderExport();
                }
        }
        /// <summary>
        /// Keeps namingOptionIndex equal to the combo box selection, which is -1 when nothing is
        /// selected.
        /// </summary>
        private void namingOptionComboBox_SelectedIndexChanged(object sender, EventArgs e) => namingOptionIndex = namingOptionComboBox.SelectedIndex;
    }
}
