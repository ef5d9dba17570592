/*
 * Runs the wizard's mailbox-search step: UpdateWizardStatus and UpdateWizardStatus1 put the
 * controls back in an idle state for the chosen source, and two login routines sign in to an EWS
 * endpoint with the name and password typed in. Office365Option tries a fixed list of endpoints,
 * while ExchangeServerOption builds one endpoint from the host in txtpt. After a login, either the
 * organisation's mailbox list is loaded and the method stops, or a new worker thread starts with
 * the controls locked. Methods that can run off the UI thread check InvokeRequired and call
 * themselves again through Invoke, so control changes always happen on the form's thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Net;
using Aspose.Email.Clients.Exchange.WebService;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.PersonalInfo;
namespace QuadeRio
{
    public partial class Wizard : Form
    {
        /// <summary>
        /// Set back to false on every reset by UpdateWizardStatus.
        /// </summary>
        private bool CancelProcess = false;
        /// <summary>
        /// Becomes true only after a login has loaded the mailbox list, and false after a login
        /// without the date option; UpdateWizardStatus shows DateChkBox for sources 14 and 16 only
        /// while it is true.
        /// </summary>
        bool ExchangeServerSource = false;
        /// <summary>
        /// Filled by Client.GetMailboxes() when DateChkBox is checked and visible during login;
        /// left unchanged otherwise.
        /// </summary>
        Contact[] globaladdressBook;
        ExchangeMailboxInfo MailboxInfo;
        /// <summary>
        /// Source code that picks which controls UpdateWizardStatus shows; the groups of values are
        /// listed there.
        /// </summary>
        int SelectedSource = 0;
        bool DeviceFlag;
        /// <summary>
        /// Worker thread for the current extraction; each start replaces it with a new Thread.
        /// </summary>
        Thread t1;
        bool OverAllFolders = false;
        private System.Windows.Forms.TabControl CurrentTabControl;
        private System.Windows.Forms.GroupBox grpDailyBackup;
        private System.Windows.Forms.TextBox txtQcSecKey;
        private System.Windows.Forms.TextBox txtQcKey;
        private System.Windows.Forms.GroupBox grpSavedSearch;
        private System.Windows.Forms.Button btnselectFolder;
        private System.Windows.Forms.Label lblAccount;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Label lblpercent;
        private System.Windows.Forms.TextBox txtTeamSecKey;
        private System.Windows.Forms.Label lblAdminSecretKey;
        private System.Windows.Forms.TextBox txtpt;
        private System.Windows.Forms.Label lblpt;
        private System.Windows.Forms.Label lblPd;
        private System.Windows.Forms.TextBox txtPd;
        private System.Windows.Forms.Label lblUn;
        private System.Windows.Forms.TextBox txtUn;
        private System.Windows.Forms.Button cmdSelectPST;
        private System.Windows.Forms.Label lblProtocol;
        private System.Windows.Forms.ComboBox cmbMailboxSource;
        private System.Windows.Forms.ComboBox cmbProtocol;
        private System.Windows.Forms.TextBox txtPST;
        private System.Windows.Forms.Label lblsrh;
        private System.Windows.Forms.ProgressBar prgSearch;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Button cmdSearch;
        private System.Windows.Forms.Label lblQCSecretKey;
        private System.Windows.Forms.GroupBox grpMailboxesAndFolders;
        private System.Windows.Forms.Button picExchangeMailbox;
        private System.Windows.Forms.CheckBox chkSentItems;
        private System.Windows.Forms.CheckBox DateChkBox;
        private System.Windows.Forms.TabPage pgeMarkMailAsRead;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.DataGridView exchangeFolderListGrid;
        private System.Windows.Forms.CheckBox chkEnableDelegateMailboxExtraction;
        private System.Windows.Forms.TextBox txtDelegateMailbox;
        private System.Windows.Forms.CheckBox chkUseJournalMailbox;
        private System.Windows.Forms.TextBox txtJournalMailbox;
        private System.Windows.Forms.DateTimePicker dtpEndDate;
        private System.Windows.Forms.TextBox txtKeywords;
        private System.Windows.Forms.DateTimePicker dtpStartDate;
        private System.Windows.Forms.CheckBox chkCrossItems;
        private System.Windows.Forms.CheckBox chkIncludeSubFolders;
        private System.Windows.Forms.CheckBox chkMerge;
        private System.Windows.Forms.CheckBox chkMarkMovedMail;
        private System.Windows.Forms.CheckBox chkArchiveFolders;
        private System.Windows.Forms.CheckBox chkArchiveMailbox;
        private System.Windows.Forms.CheckBox chkUseArchiveMailbox;
        private List<string> attachmentNames = new List<string>();
        string HasSelectedPSTFilePath;
        string mailboxHQInformationDescription;

        /// <summary>
        /// Resets the form to idle for the current SelectedSource. Every exception is swallowed, so
        /// a failure partway through leaves the controls after that point unchanged.
        /// </summary>
        private void UpdateWizardStatus()
        {
            try
            {
                // Checking prgSearch tells whether the caller is on the form's thread; otherwise
                // the else branch re-enters through Invoke, which blocks the caller until the
                // reset is done.
                if (!this.prgSearch.InvokeRequired)
                {
                    attachmentNames.Clear();
                    this.CancelProcess = false;
                    this.picExchangeMailbox.Visible = false;
                    this.OverAllFolders = false;
                    this.grpMailboxesAndFolders.Visible = false;
                    this.cmdSearch.Text = "Search";
                    this.btnselectFolder.Enabled = true;
                    this.prgSearch.Visible = false;
                    this.lblsrh.Visible = false;
                    this.lblpercent.Visible = false;
                    this.DeviceFlag = false;
                    this.cmbMailboxSource.Enabled = true;
                    chkMerge.Enabled = true;
                    chkUseArchiveMailbox.Enabled = true;

                    // The mark-as-read tab is removed only when its checkbox is both checked and
                    // visible.
                    if (chkMarkMovedMail.Checked)
                        if (chkMarkMovedMail.Visible)
                            CurrentTabControl.TabPages.Remove(pgeMarkMailAsRead);

                    // Codes 4, 12, 14, 16, 17, 22 and 23 hide the protocol picker; codes 0 and 13
                    // below do the same. Every other code shows it.
                    if (SelectedSource == 4 || SelectedSource == 12 || SelectedSource == 14 || SelectedSource == 16 ||
                        SelectedSource == 17 || SelectedSource == 22 || SelectedSource == 23)
                    {
                        this.cmbProtocol.Visible = false;
                        this.lblProtocol.Visible = false;
                        this.cmbProtocol.Enabled = false;
                        this.lblProtocol.Enabled = false;

                        // DateChkBox is shown only for 14 or 16 after a mailbox list has been
                        // loaded; its label differs between the two codes.
                        if ((SelectedSource == 14 || SelectedSource == 16) && ExchangeServerSource == true)
                        {
                            this.DateChkBox.Visible = true;
                            if (SelectedSource == 16)
                                this.DateChkBox.Text = "Date Extraction";
                            else
                                this.DateChkBox.Text = "Enable Calendar Extraction";
                        }
                    }
                    else if (SelectedSource == 0 || SelectedSource == 13)
                    {
                        this.cmbProtocol.Visible = false;
                        this.lblProtocol.Visible = false;
                        this.cmbProtocol.Enabled = false;
                        this.lblProtocol.Enabled = false;
                    }
                    else
                    {
                        this.cmbProtocol.Visible = true;
                        this.lblProtocol.Visible = true;
                        this.cmbProtocol.Enabled = true;
                        this.lblProtocol.Enabled = true;
                    }

                    this.chkSentItems.Enabled = true;
                    // This block runs after the protocol block and overrides it. For example,
                    // SelectedSource 25 first falls into the else branch above, which shows the
                    // protocol picker, and is then hidden again here.
                    if (SelectedSource == 18 || SelectedSource == 19 || SelectedSource == 20 || SelectedSource == 21 ||
                        SelectedSource == 24 || SelectedSource == 25 || SelectedSource == 26 || SelectedSource == 27 ||
                        SelectedSource == 28 || SelectedSource == 29 || SelectedSource == 30 || SelectedSource == 31)
                    {
                        // Dropping Client and the PST path makes the next search sign in again
                        // instead of reusing an earlier session.
                        Client = null;
                        HasSelectedPSTFilePath = "";
                        this.cmbProtocol.Visible = false;
                        this.lblProtocol.Visible = false;
                        this.cmbProtocol.Enabled = false;
                        this.lblProtocol.Enabled = false;
                        this.txtPST.Visible = false;
                        this.cmdSelectPST.Visible = false;

                        this.lblUn.Visible = true;
                        this.txtUn.Visible = true;
                        this.lblPd.Visible = true;
                        this.txtPd.Visible = true;
                        this.txtUn.Enabled = true;
                        this.txtPd.Enabled = true;
                        this.txtpt.Enabled = true;
                        this.txtTeamSecKey.Enabled = true;
                        this.txtQcKey.Enabled = true;
                        this.txtQcSecKey.Enabled = true;

                        // 25 and 26 add only txtpt. 31 also adds the key field and both key
                        // labels. The other codes in this group hide them. For 25 and 26,
                        // lblQCSecretKey keeps whatever visibility it had.
                        if (SelectedSource == 25 || SelectedSource == 26)
                        {
                            this.lblpt.Visible = true;
                            this.txtpt.Visible = true;
                            this.lblAdminSecretKey.Visible = false;
                            this.txtTeamSecKey.Visible = false;
                        }
                        else if (SelectedSource == 31)
                        {
                            this.lblpt.Visible = true;
                            this.lblAdminSecretKey.Visible = true;
                            this.txtpt.Visible = true;
                            this.txtTeamSecKey.Visible = true;
                            this.lblQCSecretKey.Visible = true;
                        }
                        else
                        {
                            this.lblpt.Visible = false;
                            this.lblAdminSecretKey.Visible = false;
                            this.txtpt.Visible = false;
                            this.txtTeamSecKey.Visible = false;
                            this.lblQCSecretKey.Visible = false;
                        }
                    }

                    // Runs after the source block, so the mark-as-read mode hides the login fields
                    // even for codes that just showed them.
                    if (chkMarkMovedMail.Checked && chkMarkMovedMail.Visible)
                    {
                        this.txtUn.Visible = false;
                        this.txtPd.Visible = false;
                        this.lblUn.Visible = false;
                        this.lblPd.Visible = false;

                        if (SelectedSource == 31)
                        {
                            txtpt.Visible = false;
                            txtTeamSecKey.Visible = false;
                            lblpt.Visible = false;
                            lblAdminSecretKey.Visible = false;
                            lblQCSecretKey.Visible = false;
                        }
                    }

                    this.txtPST.Enabled = true;
                    this.cmdSelectPST.Enabled = true;
                    this.txtPST.Text = string.Empty;
                    this.chkMerge.Enabled = true;
                    this.chkUseArchiveMailbox.Enabled = true;

                    // The two archive options can be used only while chkUseArchiveMailbox is
                    // checked, so their enabled state follows it instead of being forced on.
                    if (this.chkUseArchiveMailbox.Checked)
                    {
                        this.chkArchiveMailbox.Enabled = true;
                        this.chkArchiveFolders.Enabled = true;
                    }
                    else
                    {
                        this.chkArchiveMailbox.Enabled = false;
                        this.chkArchiveFolders.Enabled = false;
                    }

                    this.chkUseJournalMailbox.Enabled = true;
                    this.chkEnableDelegateMailboxExtraction.Enabled = true;
                    this.chkCrossItems.Enabled = true;
                    this.chkIncludeSubFolders.Enabled = true;
                    this.dtpStartDate.Enabled = true;
                    this.dtpEndDate.Enabled = true;
                    this.txtDelegateMailbox.Enabled = true;
                    this.txtKeywords.Enabled = true;
                    this.txtJournalMailbox.Enabled = true;
                    this.cmbMailboxSource.Enabled = true;
                    this.chkMerge.Enabled = true;
                    grpSavedSearch.Enabled = true;
                    grpDailyBackup.Enabled = true;
                    this.btnselectFolder.Enabled = true;
                    this.cmdCancel.Enabled = true;
                }
                else
                {
                    // Marshals the whole reset to the UI thread; the return value of Invoke is not
                    // used.
                    EmailRaserStop d = new EmailRaserStop(UpdateWizardStatus);
                    object obj = this.Invoke(d);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// A smaller reset: it re-enables folder selection, hides lblAccount and disables
        /// cmdCancel, marshalling through Invoke when called off the UI thread and ignoring any
        /// exception.
        /// </summary>
        private void UpdateWizardStatus1()
        {
            try
            {
                if (!this.lblAccount.InvokeRequired)
                {
                    this.btnselectFolder.Enabled = true;
                    this.lblAccount.Visible = false;
                    this.cmdCancel.Enabled = false;
                }
                else
                {
                    UpdateStatusCallback us = new UpdateStatusCallback(UpdateWizardStatus1);
                    object obj = this.Invoke(us);
                }
            }
            catch { }
        }
        /// <summary>
        /// Writes the clicked menu item's text into column 1 of a folder-grid row.
        /// contextMenuStrip1.Tag must hold that row index as a boxed int, or the cast throws.
        /// </summary>
        private void mnu_Click(object sender, EventArgs e)
        {
            ToolStripItem currentsender = sender as ToolStripItem;
            if (currentsender == null)
                return;
            // The "None" item clears the cell to an empty string instead of storing the word.
            if (currentsender.Text == "None")
            {
                exchangeFolderListGrid.Rows[(int)contextMenuStrip1.Tag].Cells[1].Value = "";
                return;
            }
            exchangeFolderListGrid.Rows[(int)contextMenuStrip1.Tag].Cells[1].Value = currentsender.Text;
        }
        /// <summary>
        /// Signs in against a list of hosted EWS endpoints. It then either loads the mailbox list
        /// and stops, or starts the Office365 worker thread. Any failure shows a warning and resets
        /// the form.
        /// </summary>
        public void Office365Option()
        {
            try
            {
                // Both fields must be non-blank after trimming, but the untrimmed text is what
                // goes into the credentials and GetMailboxInfo.
                if (!(txtUn.Text.Trim() == string.Empty) && !(txtPd.Text.Trim() == string.Empty))
                {
                    try
                    {
                        // CreateImapFolder(0) runs before login and CreateImapFolder(1) after a
                        // successful mailbox-list load, so the date option always gets both calls
                        // in that order when the load succeeds.
                        if (DateChkBox.Checked && DateChkBox.Visible)
                            SetControlPropertyValueFolderStatus(0);
                        else
                            ShowHidePictureExpressVersion(-1);

                        // The domain is passed as an empty string, so only the name and password
                        // identify the user.
                        NetworkCredential credentials = new NetworkCredential(txtUn.Text, txtPd.Text, string.Empty);
                        List<string> urls = new List<string>();
                        urls.Add("https://outlook.office365.com/EWS/Exchange.asmx");
                        urls.Add("https://outlook.office365.us/EWS/Exchange.asmx");
                        urls.Add("https://outlook.office365.de/EWS/Exchange.asmx");
                        urls.Add("https://partner.outlook.cn/EWS/Exchange.asmx");
                        urls.Add("https://webmail.serverdata.net/EWS/Exchange.asmx");
                        urls.Add("https://exchange.provenlogic.net/EWS/Exchange.asmx");

                        // Endpoints are tried in list order and the first one whose GetEWSClient
                        // call does not throw is kept. For example, if the first throws and the
                        // second succeeds, the loop stops at index 1 and the rest are never tried.
                        // A session from an earlier search is dropped first, so it is never used
                        // with these credentials.
                        Client = null;
                        for (int i = 0; i < urls.Count; ++i)
                        {
                            try
                            {
                                Client = Aspose.Email.Clients.Exchange.WebService.EWSClient.GetEWSClient(urls[i], credentials);
                                break;
                            }
                            catch { }
                        }

                        Client.UseSlashAsFolderSeparator = true;
                        MailboxInfo = Client.GetMailboxInfo(txtUn.Text);

                        if (Client == null)
                        {
                            string message = "Please provide correct Server name, Login Id or Password";
                            MessageBoxButtons buttons = MessageBoxButtons.OK;
                            DialogResult result = MessageBox.Show(message, mailboxHQInformationDescription, buttons, MessageBoxIcon.Warning);
                            UpdateWizardStatus();
                            return;
                        }

                        // On this path the method returns after loading the mailbox list without
                        // starting a thread. If GetMailboxes throws, the failure is shown and the
                        // form is reset.
                        if (DateChkBox.Checked && DateChkBox.Visible)
                        {
                            try
                            {
                                globaladdressBook = Client.GetMailboxes();
                                ExchangeServerSource = true;
                                SetControlPropertyValueFolderStatus(1);
                                return;
                            }
                            catch
                            {
                                string message = "Search Failed";
                                MessageBoxButtons buttons = MessageBoxButtons.OK;
                                DialogResult result = MessageBox.Show(message, mailboxHQInformationDescription, buttons, MessageBoxIcon.Warning);
                                UpdateWizardStatus();
                                return;
                            }
                        }
                        else
                            ExchangeServerSource = false;
                    }
                    catch
                    {
                        // After a failed sign-in the user is warned and the form is reset.
                        string message = "Please provide correct Server name, Login Id or Password";
                        MessageBoxButtons buttons = MessageBoxButtons.OK;
                        DialogResult result = MessageBox.Show(message, mailboxHQInformationDescription, buttons, MessageBoxIcon.Warning);
                        UpdateWizardStatus();
                        return;
                    }
                    // Reached after a login that did not take the mailbox-list return.
                    ThreadWorkerSetIP();
                }
                else
                {
                    string message = "Please provide correct Login Id or Password";
                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                    DialogResult result = MessageBox.Show(message, mailboxHQInformationDescription, buttons, MessageBoxIcon.Warning);
                    UpdateWizardStatus();
                }
            }
            catch (System.Exception)
            {
                string message = "Search Failed";
                MessageBoxButtons buttons = MessageBoxButtons.OK;
                DialogResult result = MessageBox.Show(message, mailboxHQInformationDescription, buttons, MessageBoxIcon.Warning);
                UpdateWizardStatus();
            }
        }

        /// <summary>
        /// Starts the ThreadWorkerOffice365 thread from the UI thread, marshalling through Invoke
        /// when needed. Any exception resets the form.
        /// </summary>
        private void ThreadWorkerSetIP()
        {
            try
            {
                if (!this.lblStatus.InvokeRequired)
                {
                    cmdSearch.Enabled = true;
                    // A Thread created this way is a foreground thread by default, so it keeps the
                    // process alive until it ends.
                    t1 = new Thread(GenerarEWS);
                    if (t1 != null)
                    {
                        // The search button turns into a cancel button and the login fields are
                        // locked while the thread runs; UpdateWizardStatus puts the button text
                        // back and re-enables the fields.
                        cmdSearch.Text = "Cancel Processing";
                        cmdSelectPST.Enabled = false;
                        txtUn.Enabled = false;
                        txtPd.Enabled = false;
                    }
                    t1.Start();
                }
                else
                {
                    ThreadWorkerQouta tw = new ThreadWorkerQouta(ThreadWorkerSetIP);
                    object us = this.Invoke(tw);
                }
            }
            catch
            {
                UpdateWizardStatus();
            }
        }

        /// <summary>
        /// Signs in to a single EWS endpoint built from txtpt. All three fields must be non-blank.
        /// Apart from the endpoint and the name split, the flow matches Office365Option and ends in
        /// ThreadWorkerExchange.
        /// </summary>
        public void ExchangeServerOption()
        {
            try
            {
                if (!(txtUn.Text.Trim() == string.Empty) && !(txtPd.Text.Trim() == string.Empty) && !(txtpt.Text.Trim() == string.Empty))
                {
                    try
                    {
                        if (DateChkBox.Checked && DateChkBox.Visible)
                            SetControlPropertyValueFolderStatus(0);
                        else
                            ShowHidePictureExpressVersion(-1);

                        string sFullURLname = "https://" + txtpt.Text + "/EWS/Exchange.asmx";
                        // The login is split at its first '@'. For example, "user@corp" gives user
                        // name "user" and domain "corp". Without '@', the whole text is the user
                        // name and the domain stays empty.
                        int AtPos = txtUn.Text.IndexOf("@");
                        string SourceUserName = string.Empty;
                        string SourceDomain = string.Empty;

                        if (AtPos != -1)
                        {
                            SourceUserName = txtUn.Text.Substring(0, AtPos);
                            SourceDomain = txtUn.Text.Substring(AtPos + 1);
                        }
                        else
                            SourceUserName = txtUn.Text;

                        Client = Aspose.Email.Clients.Exchange.WebService.EWSClient.GetEWSClient(sFullURLname, SourceUserName, txtPd.Text, SourceDomain);
                        Client.UseSlashAsFolderSeparator = true;

                        // The no-argument GetMailboxInfo is used here, unlike the Office365 path,
                        // which passes the login name.
                        MailboxInfo = Client.GetMailboxInfo();
                        if (Client == null)
                        {
                            string message = "Please provide correct Server name, Login Id or Password";
                            MessageBoxButtons buttons = MessageBoxButtons.OK;
                            DialogResult result = MessageBox.Show(message, mailboxHQInformationDescription, buttons, MessageBoxIcon.Warning);
                            UpdateWizardStatus();
                            return;
                        }

                        // Same as the Office365 path: after a successful mailbox-list load the
                        // method returns without starting a thread. A failure there is shown and
                        // the form is reset.
                        if (DateChkBox.Checked && DateChkBox.Visible)
                        {
                            try
                            {
                                globaladdressBook = Client.GetMailboxes();
                                ExchangeServerSource = true;
                                SetControlPropertyValueFolderStatus(1);
                                return;
                            }
                            catch
                            {
                                string message = "Search Failed";
                                MessageBoxButtons buttons = MessageBoxButtons.OK;
                                DialogResult result = MessageBox.Show(message, mailboxHQInformationDescription, buttons, MessageBoxIcon.Warning);
                                UpdateWizardStatus();
                                return;
                            }
                        }
                        else
                            ExchangeServerSource = false;
                    }
                    catch (System.Exception)
                    {
                        // A failed sign-in ends the method here, with a warning and a reset.
                        string message = "Please provide correct Server name, Login Id or Password";
                        MessageBoxButtons buttons = MessageBoxButtons.OK;
                        DialogResult result = MessageBox.Show(message, mailboxHQInformationDescription, buttons, MessageBoxIcon.Warning);
                        UpdateWizardStatus();
                        return;
                    }
                    ThreadWorkerExchange();
                }
                else
                {
                    string message = "Please provide correct Server name, Login Id or Password";
                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                    DialogResult result = MessageBox.Show(message, mailboxHQInformationDescription, buttons, MessageBoxIcon.Warning);
                    UpdateWizardStatus();
                }
            }
            catch (System.Exception)
            {
                string message = "Search Failed";
                MessageBoxButtons buttons = MessageBoxButtons.OK;
                DialogResult result = MessageBox.Show(message, mailboxHQInformationDescription, buttons, MessageBoxIcon.Warning);
                UpdateWizardStatus();
            }
        }
        /// <summary>
        /// Starts the ThreadWorkerExchangeServer thread the same way ThreadWorkerSetIP does. It
        /// also locks txtpt, since that host field is one of this source's login inputs.
        /// </summary>
        private void ThreadWorkerExchange()
        {
            try
            {
                if (!this.lblStatus.InvokeRequired)
                {
                    cmdSearch.Enabled = true;
                    t1 = new Thread(GenerarEWSCompleto);
                    if (t1 != null)
                    {
                        cmdSearch.Text = "Cancel Processing";
                        cmdSelectPST.Enabled = false;
                        txtUn.Enabled = false;
                        txtPd.Enabled = false;
                        txtpt.Enabled = false;
                    }
                    t1.Start();
                }
                else
                {
                    // The ThreadWorkerServer delegate wraps this same method so the thread setup
                    // always runs on the form's thread.
                    ThreadWorkerServer tw = new ThreadWorkerServer(ThreadWorkerExchange);
                    object us = this.Invoke(tw);
                }
            }
            catch
            {
                UpdateWizardStatus();
            }
        }

        /// <summary>
        /// BackgroundWorker runs this handler on a pool thread. The helpers that touch controls
        /// check InvokeRequired themselves. The empty catch means the worker never finishes with an
        /// error result.
        /// </summary>
        private void bgwOffice365_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                Office365Option();
            }
            catch
            {
            }
        }
    }
}
