/*
 * Sign-in, folder tree, start and mapping steps that the wizard's files call but did not define:
 * the busy display and its reset around a sign-in or copy, the post-fill step of the folder tree,
 * the page step back, the settings kept after a sign-in check, the start of a backup and the
 * export of the accounts mapped on the mapping page. Methods that can run on a worker thread
 * call themselves again through Invoke, as the code around them does.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace QuadeRio
{
    public partial class Wizard : Form
    {
        /// <summary>
        /// Busy display of a sign-in or copy: -1 shows it, 0 and up put the bar at that percentage
        /// (0 on a retry). ResetAfterSignInOrCopy and UpdateWizardStatus hide it again.
        /// </summary>
        private void ShowHidePictureExpressVersion(int value)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new SetControlValueCallback(ShowHidePictureExpressVersion), new object[] { value });
                    return;
                }
                prgSearch.Visible = true;
                lblsrh.Visible = true;
                lblpercent.Visible = value >= 0;
                if (value >= 0)
                {
                    prgSearch.Value = Math.Min(value, prgSearch.Maximum);
                    lblpercent.Text = value + "%";
                }
            }
            catch { }
        }

        /// <summary>
        /// End of a sign-in check or a copy, whatever its outcome: hides the busy display and gives
        /// back the inputs that StartMigration, RetrieveIMAPEmails, ThreadWorkerSetIP and
        /// ThreadWorkerExchange locked.
        /// </summary>
        private void ResetAfterSignInOrCopy()
        {
            try
            {
                if (ctlCopyLockedInput2.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(ResetAfterSignInOrCopy));
                    return;
                }
                prgSearch.Visible = false;
                lblsrh.Visible = false;
                lblpercent.Visible = false;
                btnEnabledDuringCopy.Enabled = false;
                btnStartStopCopy.Text = StringTable.Get(56672);
                cmdSearch.Text = "Search";
                foreach (Control control in new Control[] { ctlCopyLockedInput1, txtUn,
                    txtPd, txtpt, txtTeamSecKey,
                    cb_UseChilkat, ctlCopyLockedInput2, ctlCopyLockedInput3,
                    ctlCopyLockedInput4, ctlCopyLockedInput5, chkDateFilter,
                    chkSenderFilter, chkSubjectFilter, chkRecipientFilter,
                    dtp_MsgStartDate, dtp_MsgEndDate, txtSenderFilter,
                    txtSubjectFilter, txtRecipientFilter, cmdSearch, cmdSelectPST })
                    control.Enabled = true;
            }
            catch { }
        }

        /// <summary>
        /// Steps the wizard back one page after an input prompt; safe from a worker thread.
        /// </summary>
        private void PreviousPage()
        {
            if (wizardTabControl.InvokeRequired)
            {
                wizardTabControl.Invoke(new MethodInvoker(PreviousPage));
                return;
            }
            if (wizardTabControl.SelectedIndex > 0)
                wizardTabControl.SelectedIndex--;
        }

        /// <summary>
        /// Opens the whole folder tree after a fill; the fills call it from the worker thread.
        /// </summary>
        private void ExpandTreeView()
        {
            if (tvFolder.InvokeRequired)
            {
                tvFolder.Invoke(new MethodInvoker(ExpandTreeView));
                return;
            }
            tvFolder.ExpandAll();
            if (tvFolder.Nodes.Count > 0)
                tvFolder.Nodes[0].EnsureVisible();
        }

        /// <summary>
        /// Output list selection: keeps the chosen output's code and shows that output's inputs.
        /// </summary>
        private void mailfilter_comBo_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = olvFunctions.SelectedIndex;
            if (index < 0)
                return;
            SelectedSource = index;
            UpdateWizardStatus();
        }

        /// <summary>
        /// Post-fill step of the folder tree (FillTree, on the loader's worker thread): ends the
        /// loading state that SetControlPropertyValueSearchStatus(1) set and opens the folder step.
        /// </summary>
        private void loadmailfolders()
        {
            try
            {
                if (treeView1.InvokeRequired)
                {
                    treeView1.Invoke(new MethodInvoker(loadmailfolders));
                    return;
                }
                lbFolderLoading.Visible = false;
                pbGifPatience.Visible = false;
                imgloading1.Visible = false;
                treeView1.Visible = true;
                if (treeView1.Nodes.Count > 0)
                    treeView1.Nodes[0].Expand();
                btnBack.Visible = true;
                btnNext.Visible = true;
                foreach (Control control in new Control[] { btnBack, btnNext, btStart, btSearchMail, btLoadSearchMails, rtbFolderSelection, chkUnreadMails })
                    control.Enabled = true;
            }
            catch { }
        }

        /// <summary>
        /// Last step of a fill over several roots (BG1_Doworkevent with radioButton1): each root
        /// named in ListOfMainNode is tagged with its path and opened, and the loading state ends
        /// (also when there was no root to fill).
        /// </summary>
        private void FillTreeOL()
        {
            if (treeView1.InvokeRequired)
            {
                treeView1.Invoke(new MethodInvoker(FillTreeOL));
                return;
            }
            for (int i = 0; i < ListOfMainNode.Count; i++)
                foreach (TreeNode root in treeView1.Nodes.Find(ListOfMainNode[i], true))
                {
                    if (root.Tag == null && i < path1.Count)
                        root.Tag = path1[i];
                    root.Expand();
                }
            loadmailfolders();
        }

        /// <summary>
        /// Says whether the backup must not start yet: true, after telling the user, while the
        /// output path the routines write to is empty.
        /// </summary>
        private bool CheckPreRequested()
        {
            if (destinationTextBox.Text.Trim().Length > 0)
                return false;
            MessageBox.Show("Please choose where the output is to be saved.", strMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return true;
        }

        /// <summary>
        /// Starts the backup of the folders ticked in the tree, as the convert button does.
        /// </summary>
        private void StartProcessing()
        {
            btnConvert_Click(btStart, EventArgs.Empty);
        }

        /// <summary>
        /// Continue on the mapping page with Office 365 (24) or Exchange (25, 26) mailboxes as
        /// destinations: the copy thread that the sign-in left for the mapping page now starts,
        /// with each source account impersonating the mailbox mapped for it.
        /// </summary>
        private void RunSingleSourceExport()
        {
            SetMappedAccounts(true);
            ThreadWorkerSetIP();
        }

        private void RunMultiSourceExport()
        {
            SetMappedAccounts(true);
            ThreadWorkerExchange();
        }

        /// <summary>
        /// Continue on the mapping page with folders as destinations (the IMAP targets): the IMAP
        /// copy thread starts as after its sign-in (Chilkat when c6059f00 is ticked). Each source
        /// account gets a folder of its own at the destination, or, merged, its folders go into the
        /// destination's own (the engine's skip-user-folder option, ccb64b70).
        /// </summary>
        private void RunFolderExport()
        {
            StartMappedFolderCopy(false);
        }

        private void RunMergedFolderExport()
        {
            StartMappedFolderCopy(true);
        }

        private void StartMappedFolderCopy(bool merged)
        {
            SetMappedAccounts(false);
            cb_SkipUserFolder.Checked = merged;
            if (cb_UseChilkat.Checked)
                RetrieveIMAPEmails();
            else
                StartMigration();
        }

        /// <summary>
        /// Hands the mapping grid to the copy engine: ListCIC_Folders[i] is a source account and
        /// ListUserCriteria[i] the destination picked for it (the address of "Name &lt;address&gt;");
        /// rows left unmapped are not passed. The folders ticked in the tree are the selection when
        /// none was made yet.
        /// </summary>
        private void SetMappedAccounts(bool mailboxes)
        {
            ListCIC_Folders.Clear();
            ListUserCriteria.Clear();
            for (int row = 0; row < foldersGridView.Rows.Count && row < selectedFolders.Count; row++)
            {
                object source = foldersGridView.Rows[row].Cells[0].Value;
                string destination = selectedFolders[row].Trim();
                if (source == null || destination.Length == 0 || destination == "Not Mapped" || destination == StringTable.Get(2745))
                    continue;
                int open = destination.LastIndexOf('<');
                if (open != -1)
                    destination = destination.Substring(open + 1).TrimEnd('>');
                ListCIC_Folders.Add(source.ToString());
                ListUserCriteria.Add(destination);
            }
            cb_ImpersonateUsers.Checked = mailboxes;
            if (ListSelectedPath.Count == 0)
            {
                List<string> tags = new List<string>();
                ListSelectedPath = GetCheckedNodes(treeView1.Nodes, ref tags);
                ListSelectedTags = tags;
            }
        }

        /// <summary>
        /// Keeps the settings of the sign-in check just made (CheckSignIn, after every attempt;
        /// the backup start too) for the folder tree and the copy. Host, port, login, domain and
        /// endpoints are the same values under the names FillTree and the engine read
        /// (Wizard.Values.cs); the source password, the account node's label and the mailbox to
        /// back up are kept here.
        /// </summary>
        private void add_settings()
        {
            strPassword = emailpass;
            strAccount = emailusername;
            sMailBoxToBackup = emailusername;
        }

        /// <summary>
        /// Guard of the sign-in checks that try one guessed host after another: without a login
        /// and password there is nothing to try, so the check is reported as failed and skipped.
        /// </summary>
        private bool blockiteration()
        {
            if (!string.IsNullOrWhiteSpace(emailusername) && !string.IsNullOrEmpty(emailpass))
                return false;
            SetControlPropertyValueSearchStatus(-1);
            MessageBox.Show("Please enter the login and password of the account.", caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return true;
        }

        /// <summary>
        /// The same guard for the POP3 check, which also needs the server typed in imapaddr.
        /// </summary>
        private bool blockpopiteration()
        {
            if (imapaddr.Text.Trim().Length > 0)
                return blockiteration();
            SetControlPropertyValueSearchStatus(-1);
            MessageBox.Show("Please enter the POP3 server of the account.", caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return true;
        }
    }
}
