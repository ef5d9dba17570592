/*
 * Handles the wizard steps around a mailbox conversion: clearing the chosen source and tree,
 * filling the folder tree on a BackgroundWorker, choosing the output type and destination, showing
 * filter controls and opening the support link. btnConvert_Click gathers the checked tree nodes
 * into srcMboxFiles and the ListSelected fields, checks the filter inputs, writes a log header and
 * starts ConvertMails on a new thread. While that thread runs, the same button acts as a stop
 * control. Shared fields such as strSourceType, boolOutlook, m_iConvertAs and radioButton1 decide
 * which tabs, dialogs and folder names apply, and BG1_RunWorkerCompleted resets m_iConvertAs to 0
 * after each tree fill.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Media;
using System.Diagnostics;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Security.Cryptography.X509Certificates;
using Domino;

namespace QuadeRio
{
    public partial class Wizard : Form
    {
        #region  "Events"
        //--------------  Events-------------------------------------------------------------------------

        private void btnclear_Click(object sender, EventArgs e)
        {
            // Nothing is cleared unless the user answers Yes; on No the source, destination and
            // tree stay as they were.
            var DialResult = MessageBox.Show("Are you sure you want to clear the selected items.", strMessageCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if(DialResult == DialogResult.Yes)
            {
                txtsource.Text = string.Empty;
                textBox3.Text = string.Empty;
                // For an Outlook source whose strSourceType is none of the listed store or server
                // types, the loader and the tree are hidden and label1 is shown. Every other case,
                // including any non-Outlook source, only makes the loader image visible.
                if (boolOutlook && strSourceType != "Exchange" & strSourceType != "PST" & strSourceType != "EDOUT" & strSourceType != "EDOUTH" & strSourceType !="MAPI" & strSourceType !="EXCHANGEAL" & strSourceType !="EXCHANGEPL" )
                {
                     imgloading1.Visible = false;
                     this.treeView1.Visible = false;
                     label1.Visible = true;
                }
                else
                {
                     imgloading1.Visible = true;
                }
                textBox2.Text = string.Empty;
                // The tree is emptied in every case, so btnConvert_Click finds no checked paths
                // until the tree is filled again.
                this.treeView1.Nodes.Clear();
                // The tab indexes depend on the mode. With radioButton1 checked, pages 2 and 3 are
                // disabled, and pages 1 and 2 otherwise. When checkBox5 is checked, pages 3 and 4
                // are also disabled with radioButton1, or pages 2 and 3 without it.
                if(radioButton1.Checked)
                {
                    TabPage tb = this.tabControl1.TabPages[2];
                    tb.Enabled = false;
                    tb = this.tabControl1.TabPages[3];
                    tb.Enabled = false;    
                }
                else
                {
                    TabPage page = this.tabControl1.TabPages[1];
                    page.Enabled = false;
                    page = this.tabControl1.TabPages[2];
                    page.Enabled = false;
                }
                if(checkBox5.Checked)
                {
                    TabPage tab;

                    if (radioButton1.Checked)
                    {
                        tab = this.tabControl1.TabPages[3];
                        tab.Enabled = false;
                        tab = this.tabControl1.TabPages[4];
                        tab.Enabled = false;
                    }
                    else
                    {
                        tab = this.tabControl1.TabPages[2];
                        tab.Enabled = false;
                        tab = this.tabControl1.TabPages[3];
                        tab.Enabled = false;
                    }
                }

            }
                        
        }   

        /// <summary>
        /// Runs on the worker thread. With radioButton1 checked, each pass copies the i-th entries
        /// of nodes and path1 into the shared fields node, path and strParentnode and adds the node
        /// to ListOfMainNode, then calls FillTree, which therefore sees one entry per pass;
        /// FillTreeOL runs once after the loop. If path1 has fewer entries than nodes, the failed
        /// index is swallowed and FillTree still runs with node updated but path still holding the
        /// previous value.
        /// </summary>
        private void BG1_Doworkevent(object sender, DoWorkEventArgs e)
        {
            // The outer catch swallows every error, so RunWorkerCompleted runs as for a normal
            // finish and the tree may be only partly filled.
            try
            {
                if(this.radioButton1.Checked)
                {
                    for(int i=0; i<nodes.Count;i++)
                    {
                        try
                        {
                            node = nodes[i];
                            path = path1[i];
                            strParentnode = nodes[i];
                            ListOfMainNode.Add(node);  
                        }
                        catch
                        {
                            
                        }
                        this.FillTree( );
                    }
                    this.FillTreeOL( );
                }
                else
                    this.FillTree( );
            }
            catch
            {
            }
        }

        /// <summary>
        /// A Yes answer sets bool_additem to true and a No answer sets it to false, so each click
        /// replaces the earlier choice.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            DialogResult DialogResult =MessageBox.Show("Empty List use this fuction to add more files to list. Click OK", strMessageCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if(DialogResult == DialogResult.Yes)
                bool_additem = true;
            else
                bool_additem = false;
        }

        /// <summary>
        /// After a tree fill, the output list goes back to its first entry and m_iConvertAs to 0,
        /// the value that browsebtn_Click handles with the "msg" target branch.
        /// </summary>
        private void BG1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            cmbconvertas.SelectedIndex = 0;
            m_iConvertAs = 0;
        }

        private void btnConvert_Click(object sender, EventArgs e)
        {
            try
            {
                // The button caption serves as the mode flag: once a run starts it holds
                // StringTable.Get(13649), and a click then asks whether to stop. The conversion
                // thread is not suspended: it goes on while the question is open and reads
                // bool_StopConversion at its next check; a Yes sets it, and a No leaves alone a
                // stop the run itself raised meanwhile.
                if (btnConvert.Text == StringTable.Get(13649))
                {
                    DialogResult stopResult = MessageBox.Show("Empty List use this fuction to add more files to list. Click OK", strMessageCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (stopResult == DialogResult.Yes)
                        bool_StopConversion = true;
                }
                else
                {
                    List<string> selectedTags = new List<string>();
                    // GetCheckedNodes returns the paths of checked nodes and fills selectedTags
                    // through ref. Both lists are stored in ListSelectedTags and ListSelectedPath
                    // before the thread starts.
                    List<string> selectedPaths = GetCheckedNodes(treeView1.Nodes, ref selectedTags);
                    if (selectedPaths.Count == 0)
                    {
                        MessageBox.Show(StringTable.Get(54514), strMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    // srcMboxFiles is cleared first so entries from an earlier run don't remain.
                    // progressBar1 gets one step per selected path, so three checked folders give
                    // a maximum of 3.
                    srcMboxFiles.Clear();
                    ListSelectedTags = selectedTags;
                    ListSelectedPath = selectedPaths;
                    for (int i = 0; i < selectedPaths.Count; i++)
                    {
                        srcMboxFiles.Add(selectedPaths[i].ToString());
                    }
                    strSourcePath = strSourceDirectory;
                    progressBar1.Maximum = srcMboxFiles.Count;
                    if (srcMboxFiles.Count == 0)
                    {
                        MessageBox.Show(StringTable.Get(54656), strMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    // Each checked filter among chkFilter2 to chkFilter5 needs text in its
                    // matching box. The first empty one shows its own message and ends the click
                    // before any logging or thread start.
                    if (chkApplyFilter.Checked)
                    {
                        if (chkFilter3.Checked && txtFilter3.Text.Length == 0)
                        {
                            MessageBox.Show(StringTable.Get(54687), strMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                        if (chkFilter2.Checked && txtFilter2.Text.Length == 0)
                        {
                            MessageBox.Show(StringTable.Get(54764), strMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                        if (chkFilter4.Checked && txtFilter4.Text.Length == 0)
                        {
                            MessageBox.Show(StringTable.Get(54835), strMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                        if (chkFilter5.Checked && txtFilter5.Text.Length == 0)
                        {
                            MessageBox.Show(StringTable.Get(54902), strMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                    }
                    // This is the last confirmation; a No here ends the click with nothing logged
                    // or started.
                    if (MessageBox.Show(StringTable.Get(55023), StringTable.Get(55221), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        return;
                    UpdateProgress(-1);
                    try
                    {
                        // If the log file already exists, two blank lines separate this run from
                        // earlier content. The header holds the start time, which is also kept in
                        // strConversionTime, framed by two StringTable.Get(55319) lines. Logging
                        // errors are swallowed so the conversion still starts.
                        string logFile = strLogDirectory + StringTable.Get(21524);
                        if (File.Exists(logFile))
                        {
                            WriteToLogFile("");
                            WriteToLogFile("");
                        }
                        string startTime = DateTime.Now.ToString("yyyyMMdd_HHmmss");
                        strConversionTime = startTime;
                        string header = StringTable.Get(55278) + startTime;
                        WriteToLogFile(StringTable.Get(55319));
                        WriteToLogFile(header);
                        WriteToLogFile(StringTable.Get(55319));
                    }
                    catch
                    {
                    }
                    // The caption switches to the stop text, and the navigation, browse, close,
                    // option and filter controls are disabled so the settings stay fixed while
                    // ConvertMails runs.
                    conversionThread = new Thread(new ThreadStart(ConvertMails));
                    if (conversionThread != null)
                    {
                        btnConvert.Text = StringTable.Get(13649);
                        btnBack.Enabled = false;
                        btnBrowse.Enabled = false;
                        btnClose.Enabled = false;
                        chkOption1.Enabled = false;
                        chkApplyFilter.Enabled = false;
                        chkOption2.Enabled = false;
                        chkOption3.Enabled = false;
                        chkOption4.Enabled = false;
                        chkFilter1.Enabled = false;
                        chkFilter2.Enabled = false;
                        chkFilter3.Enabled = false;
                        chkFilter4.Enabled = false;
                        filterOption1.Enabled = false;
                        filterOption2.Enabled = false;
                        txtFilter2.Enabled = false;
                        txtFilter3.Enabled = false;
                        txtFilter4.Enabled = false;
                        chkOption1.Enabled = false;
                        chkOption5.Enabled = false;
                        chkOption6.Enabled = false;
                        chkOption7.Enabled = false;
                        chkOption8.Enabled = false;
                        chkOption9.Enabled = false;
                    }
                    // The thread keeps its default settings, which makes it a foreground thread:
                    // the process keeps running until ConvertMails returns, even after the form
                    // closes. A stop asked for in an earlier run is cleared first.
                    bool_StopConversion = false;
                    conversionThread.Start();
                }
            }
            catch (Exception ex)
            {
                // Any exception raised while setting up the run is shown in full, stack trace
                // included, and no thread is started.
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// The filter label, checkboxes, option controls and text boxes are shown or hidden
        /// together, so the filter inputs are visible only while chkApplyFilter is checked.
        /// </summary>
        private void chkApplyFilter_CheckedChanged(object sender, EventArgs e)
        {
            if (chkApplyFilter.Checked)
            {
                lblFilter.Visible = true;
                chkFilter1.Visible = true;
                chkFilter2.Visible = true;
                chkFilter3.Visible = true;
                chkFilter4.Visible = true;
                filterOption1.Visible = true;
                filterOption2.Visible = true;
                lblFilter2.Visible = true;
                txtFilter2.Visible = true;
                txtFilter4.Visible = true;
                txtFilter3.Visible = true;
                lblFilter3.Visible = true;
                return;
            }
            lblFilter.Visible = false;
            chkFilter1.Visible = false;
            chkFilter2.Visible = false;
            chkFilter3.Visible = false;
            chkFilter4.Visible = false;
            filterOption1.Visible = false;
            filterOption2.Visible = false;
            lblFilter2.Visible = false;
            txtFilter2.Visible = false;
            txtFilter4.Visible = false;
            txtFilter3.Visible = false;
            lblFilter3.Visible = false;
        }

        /// <summary>
        /// Product id 34 always opens its own page. Ids 41, 75 and 90 open the alternate page only
        /// when chkAlternateLink is checked. Every other case opens the default page, through the
        /// shell handler for that string.
        /// </summary>
        private void lnkSupport_Click(object sender, EventArgs e)
        {
            if (iProductId == 34)
            {
                Process.Start(new ProcessStartInfo(StringTable.Get(50143)));
                return;
            }
            if ((iProductId == 41 || iProductId == 75 || iProductId == 90) && chkAlternateLink.Checked)
            {
                Process.Start(new ProcessStartInfo(StringTable.Get(55477)));
                return;
            }
            Process.Start(new ProcessStartInfo(StringTable.Get(55596)));
        }

        /// <summary>
        /// These handlers are empty, so clicking the status label or the logo has no effect.
        /// </summary>
        private void lblStatus_Click(object sender, EventArgs e)
        {
        }

        private void picLogo_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The output list is shown with its first entry selected. Outlook sources of type
        /// EXCHANGEAL and EXCHANGEPL preselect entries 22 and 23. FocusedItem is then set to the
        /// selected entry so keyboard movement starts from it.
        /// </summary>
        private void btnShowConvertOptions_Click(object sender, EventArgs e)
        {
            cmbconvertas.Visible = true;
            cmbconvertas.SelectedIndex = 0;
            if (boolOutlook && strSourceType == "EXCHANGEAL")
                cmbconvertas.SelectedIndex = 22;
            else if (boolOutlook && strSourceType == "EXCHANGEPL")
                cmbconvertas.SelectedIndex = 23;
            cmbconvertas.Focus();
            cmbconvertas.FocusedItem = cmbconvertas.SelectedItems[0];
        }
        #endregion
        	/// <summary>
        	/// The destination is chosen by m_iConvertAs. Any value other than 0 and 13 uses the
        	/// folder picker; the chosen path gets fixed text, the Outlook folder name when
        	/// boolOutlook is set, and a timestamp. Cancelling a dialog leaves txtdestination
        	/// unchanged.
        	/// </summary>
        	private void browsebtn_Click(object sender, System.EventArgs e)
			{
                string time, sourcedir;
                if(m_iConvertAs != 0 && m_iConvertAs != 13)
                {
                    if(folderbrowsedlgwithnewbutton.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                    time = DateTime.Now.ToString("yyyyMMdd_HHmmss");
                    sourcedir = folderbrowsedlgwithnewbutton.SelectedPath;
                    if(boolOutlook)
                        sourcedir += StringTable.Get(1844) + outlookFolderName + StringTable.Get(31138) + time;
                    else
                        sourcedir += StringTable.Get(55683) + time;
                    // For every type except 15, the timestamped subfolder is created at once and
                    // set as the destination. Type 15 uses the picked folder as it stands, creates
                    // nothing and also stores it in strDestinationFolder.
                    if(m_iConvertAs != 15)
                    {
                        System.IO.DirectoryInfo di = System.IO.Directory.CreateDirectory(sourcedir);
                        txtdestination.Text = sourcedir;
                        this.m_oDropDownTarget = StringTable.Get(43261);
                        return;
                    }
                    sourcedir = folderbrowsedlgwithnewbutton.SelectedPath;
                    txtdestination.Text = sourcedir;
                    strDestinationFolder = sourcedir;
                    return;
                }
                // Type 0 has three ways to pick a target. With radioButton1 checked it creates a
                // timestamped folder as above. A single-file source gets a save dialog named with
                // the timestamp alone. Otherwise the save dialog name is a prefix, or the Outlook
                // folder name, plus the timestamp.
                if(m_iConvertAs ==0)
                {
                    if(radioButton1.Checked)
                    {
                        if(folderbrowsedlgwithnewbutton.ShowDialog() != DialogResult.OK)
                        {
                            return;
                        }
                        time = System.DateTime.Now.ToString("yyyyMMdd_HHmmss");
                        sourcedir = folderbrowsedlgwithnewbutton.SelectedPath;
                        if(boolOutlook)
                            sourcedir += StringTable.Get(1844) + outlookFolderName + StringTable.Get(31138) + time;
                        else
                            sourcedir += StringTable.Get(55683) + time;
                        System.IO.DirectoryInfo di = Directory.CreateDirectory(sourcedir);
                        txtdestination.Text = sourcedir;
                        this.m_oDropDownTarget = "msg";
                    }
                    else if (boolSingleFile)
                    {
                        time = System.DateTime.Now.ToString("yyyyMMdd_HHmmss");
                        saveFileDg.FileName = time;
                        if(saveFileDg.ShowDialog() != DialogResult.OK)
                        {
                            return;
                        }
                        txtdestination.Text = saveFileDg.FileName;
                        // FileName is reset to the generated name after the dialog closes, so the
                        // next time it opens it offers that name again and not the user's last
                        // choice.
                        saveFileDg.FileName = time;
                        this.m_oDropDownTarget = "msg";
                    }
                    else
                    {
                        sourcedir = System.DateTime.Now.ToString("yyyyMMdd_HHmmss");
                        string strDest = string.Empty;
                        if(boolOutlook)
                            strDest = outlookFolderName + StringTable.Get(31138) + sourcedir;
                        else
                            strDest = StringTable.Get(44331) + sourcedir;
                        saveFileDg.FileName = strDest;
                        if(saveFileDg.ShowDialog() != DialogResult.OK)
                        {
                            return;
                        }
                        txtdestination.Text =saveFileDg.FileName;
                        saveFileDg.FileName = strDest;
                        this.m_oDropDownTarget = "msg";
                    }
                }
                else if(m_iConvertAs ==13)
                {
                    // Type 13 creates a timestamped folder when radioButton1 is checked, like type
                    // 0. Otherwise it shows a save dialog for an OLM file, with the time format
                    // taken from StringTable.Get(36232).
                    if(radioButton1.Checked)
                    {
                        if(folderbrowsedlgwithnewbutton.ShowDialog() != DialogResult.OK)
                        {
                            return;
                        }
                        time = System.DateTime.Now.ToString("yyyyMMdd_HHmmss");
                        sourcedir = folderbrowsedlgwithnewbutton.SelectedPath;
                        if(boolOutlook)
                            sourcedir += StringTable.Get(1844) + outlookFolderName + StringTable.Get(31138) + time;
                        else
                            sourcedir += StringTable.Get(55683) + time;
                        System.IO.DirectoryInfo di = Directory.CreateDirectory(sourcedir);
                        txtdestination.Text = sourcedir;
                        this.m_oDropDownTarget = "msg";
                    }
                    else
                    {
                        time = System.DateTime.Now.ToString(StringTable.Get(36232));
                        string strDest = string.Empty;
                        if(boolOutlook)
                            strDest = outlookFolderName + StringTable.Get(31138) + time;
                        else
                            strDest = StringTable.Get(44331) + time;
                        saveFileDg.FileName = strDest;
                        // The OLM filter holds for this dialog only; the earlier filter comes
                        // back afterwards for the other types' save dialogs.
                        string filter = saveFileDg.Filter;
                        saveFileDg.Filter = "Outlook for mac file|*.olm";
                        if(saveFileDg.ShowDialog() == DialogResult.OK)
                        {
                            txtdestination.Text = saveFileDg.FileName;
                            this.m_oDropDownTarget = "msg";
                        }
                        saveFileDg.Filter = filter;
                    }
                }
			}

            /// <summary>
            /// Every key press is marked handled and suppressed, so typing cannot change txtsource;
            /// its text changes only when the code sets it, as btnclear_Click does.
            /// </summary>
            private void txtsource_KeyDown(object sender, KeyEventArgs e)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
            }

    }
}
