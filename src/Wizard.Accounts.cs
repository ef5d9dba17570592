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
        /// (0 on a retry). c2cf44088921dfecad6307ab3c72354b3 and UpdateWizardStatus hide it again.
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
        private void c2cf44088921dfecad6307ab3c72354b3()
        {
            try
            {
                if (cd545e8ede21e3335b89623ef942e775a.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(c2cf44088921dfecad6307ab3c72354b3));
                    return;
                }
                prgSearch.Visible = false;
                lblsrh.Visible = false;
                lblpercent.Visible = false;
                c05dd0168b07c0106967136b61d5dd369.Enabled = false;
                c99b1e0d07521ad2e1ab9742da40da311.Text = StringTable.Get(56672);
                cmdSearch.Text = "Search";
                foreach (Control control in new Control[] { c2736574a1a6a910dc942295054c75031, c116ae4bf3baa65cae3346ba457ebe904,
                    c7da46b0cbc478b851fb7abfe4c038e5f, c4f05f0e76aaf75238ee232c601ac49f1, c8e5dafd46994aa7a58038c4e97db0bc0,
                    c6059f0004d57ee5c7ddca74c7d5895e7, cd545e8ede21e3335b89623ef942e775a, c01ad30a675552cc2b6207b036b22065c,
                    c4decab0aa10501130aa9cccfdcc38ef0, cc3c5995b612de4db461d45134c8034ad, c4fddbffdbc503409449115a4bc5af973,
                    c47617c9346c09a1373b2d287a0659f26, c1211eaeb8b4dc133e426ea1ce0166256, c6afbd233beaac16d9ba0c2ba18582083,
                    c02e922942fcc222f1a71902016ce6200, c2dd07eabd31c88dc441296261733733d, c18cdaadc792b7e4b345dd69278ba0b0e,
                    c7cbf1a1e3ad55bb971760959a5b87a6f, cec4b873b9fee3a190e64ff10620703e7, cmdSearch, cmdSelectPST })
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
            int index = cff7dc640ce94afed873199e8bf29d750.SelectedIndex;
            if (index < 0)
                return;
            c32fb081b6cac7ab0629129dabbe511df = index;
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
            if (c8bb38e82e4758936870a1f185aa23ac8.Text.Trim().Length > 0)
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
            ccb64b70cfb6a1c7466653a7c4e3f2afc.Checked = merged;
            if (c6059f0004d57ee5c7ddca74c7d5895e7.Checked)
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
        /// Keeps the settings of the sign-in check just made (button41_Click, after every attempt;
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
