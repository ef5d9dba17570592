using System;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.IO.Compression;
using System.Windows.Forms;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Collections.Generic;
using Aspose;
using Aspose.Email;

using System.Net.Security;
using System.Security.AccessControl;
using System.Security.Cryptography.X509Certificates;
using Aspose.Email.Clients.Exchange.WebService;
using System.Xml.Linq;
using NReco.PdfGenerator;
using Microsoft.Win32;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Net.NetworkInformation;

namespace QuadeRio
{
    public partial class Wizard : System.Windows.Forms.Form // System.Windows.Forms.Form
    {
        private IEWSClient DV;

        public IEWSClient Client
        {
            get { return DV; }
            set { DV = value; }
        }

        private void Wizard_Load(object sender, System.EventArgs e)
        {
            int tabPageCount = this.tabWiz.TabCount;
            this.tabWiz.SelectedIndex = tabPageCount - 1;
        }

        private void TreeviewFolder()
        {
            TreeNode folder;
            DirectoryInfo dirInfo = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
            folder = new TreeNode("Desktop", 7, 7);
            folder.Tag = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

            foreach (DirectoryInfo subDir in dirInfo.EnumerateDirectories())
            {
                ProcessDirectory(subDir, folder);
            }

            this.tvComputer.Nodes.Insert(0, folder);
        }

        private void ProcessDirectory(DirectoryInfo info, TreeNode node)
        {
            DirectoryInfo[] subDirs = info.GetDirectories();
            TreeNode folder;
            folder = new TreeNode(info.Name, 2, 2);
            folder.Tag = node.Tag + "\\" + info.Name;
            int idx = node.Nodes.Add(folder);

            if (subDirs.Length != 0)
            {
                foreach (DirectoryInfo subDir in subDirs)
                    ProcessDirectory(subDir, folder);
            }
        }

        /// <summary>
        /// Registers the server certificate validation callback.
        /// </summary>
        public static void BypassCertificateError()
        {
            ServicePointManager.ServerCertificateValidationCallback +=
                delegate (
                    Object sender1,
                    X509Certificate certificate,
                    X509Chain chain,
                    SslPolicyErrors sslPolicyErrors)
                {
                    return sslPolicyErrors == SslPolicyErrors.None;
                };
        }

        private void btStart_Click(object sender, System.EventArgs e)
        {
            bool stop = CheckPreRequested();

            add_settings();
            StartProcessing();
            BypassCertificateError();
        }

        private delegate void SetControlValueCallback(int oValue);

        private void SetControlPropertyValueSearchStatus(int oValue)
        {
            try
            {
                if (this.lbProgressDisplay.InvokeRequired)
                {

                    SetControlValueCallback setPropertyValue = new SetControlValueCallback(SetControlPropertyValueSearchStatus);
                    this.Invoke(setPropertyValue, new object[] { oValue });
                }
                else
                {
                    if (oValue == 0)
                    {
                        this.lbProgressDisplay.Visible = true;
                        this.lbProgressDisplay.Text = "Validating Email Account Credentials ..";
                    }//Process started
                    else if (oValue == 1)
                    {
                        if (EmailAccountValidated && sHostName == "outlook.office365.com" && iVolumeAction == 1)
                            cb_VolumeAction.SelectedIndex = 1;

                        btnValidateGet.Enabled = true;
                        rtbOffice365.Enabled = true;
                        rtbGMail.Enabled = true;
                        rtbOtherEmail.Enabled = true;
                        chkMailBoxBackup.Enabled = true;

                        blSuccessAuth = true;
                        this.lbProgressDisplay.Text = "Email Account(s) successfully authenticated.";
                        blAuthenticated = true;
                        cbUsers.Clear();

                        if ((iAccountAction == 5 || iAccountAction == 41 || iAccountAction == 75 || iAccountAction == 90)
                            && chkMailBoxBackup.Checked)
                        {
                            SearchMails ObjSearchMails = new SearchMails(DestinationMailIdPassword, iAccountAction, false);
                            try
                            {
                                ObjSearchMails.strMessageBoxCaption = strMessageBoxCaption;
                                ObjSearchMails.iListViewSelectedIndex = iAccountAction;
                            }
                            catch { }
                            ObjSearchMails.ShowDialog();
                            if (ObjSearchMails.iButtonPressed == 2)
                            {
                                cbUsers = ObjSearchMails.strAccountsSelected;
                                blManualSelection = true;
                            }
                            else
                            {

                                return;
                            }
                        }
                        else
                        {
                            blManualSelection = false;
                            if (!chkGoDaddyOffice.Checked)
                                cbUsers.Add(sMailBoxToBackup);
                        }

                        if (chkGoDaddyOffice.Checked)
                            tabWiz.SelectedIndex = 2;
                        else
                            tabWiz.SelectedIndex = 1;
                        if (chkPublicFolder.Checked)
                        {
                            if (chkGoDaddyOffice.Checked)
                                tabWiz.SelectedIndex = 3;
                            else
                                tabWiz.SelectedIndex = 2;
                        }

                        if (EmailAccountValidated &&
                            sHostName != ".outlook.office365" &&
                            sHostName != "outlook.office365.com" &&
                            sHostName != "host3.example" &&
                            sHostName != "host4.example" &&
                            sHostName != "host5.example" &&
                            sHostName != "host6.example" &&
                            sHostName != "host7.example")
                        {
                            ptbOrgLogo.Visible = false;
                            cc_TreeView.Visible = true;
                        }
                        else
                        {
                            cb_VolumeAction.Visible = false;
                        }

                        GetSourceFolders.Enabled = false;
                        btGetMails.Enabled = true;

                        if (blSuccessAuth)
                        {
                            TabPage accountPage = null;
                            if (chkGoDaddyOffice.Checked)
                                accountPage = tabWiz.TabPages[2];
                            else
                                accountPage = tabWiz.TabPages[1];
                            if (chkPublicFolder.Checked)
                            {
                                if (chkGoDaddyOffice.Checked)
                                    accountPage = tabWiz.TabPages[3];
                                else
                                    accountPage = tabWiz.TabPages[2];
                            }
                            accountPage.Enabled = true;

                            TabPage nextPage = null;
                            if (chkGoDaddyOffice.Checked)
                                nextPage = tabWiz.TabPages[3];
                            else
                                nextPage = tabWiz.TabPages[2];
                            if (chkPublicFolder.Checked)
                            {
                                if (chkGoDaddyOffice.Checked)
                                    nextPage = tabWiz.TabPages[4];
                                else
                                    nextPage = tabWiz.TabPages[3];
                            }
                            nextPage.Enabled = true;

                            lbFolderLoading.Visible = true;
                            cc_TreeView.Nodes.Clear();
                            pbGifPatience.Visible = true;
                            btnValidateGet.Enabled = false;
                            btnBack.Visible = false;
                            btnNext.Visible = false;
                            btnBack.Enabled = false;
                            btnNext.Enabled = false;
                            rtbYahoo.Enabled = false;
                            rtbHotMail.Enabled = false;
                            rtbRediffMail.Enabled = false;
                            ucMoreServers.Enabled = false;
                            btn_EmailAccounts.Enabled = false;
                            tbAccName.Enabled = false;
                            tbUsername.Enabled = false;
                            tbPassword.Enabled = false;
                            ccAccountType.Enabled = false;
                            chkUnreadMails.Enabled = false;
                            rtbFolderSelection.Enabled = false;
                            btStart.Enabled = false;
                            btSearchMail.Enabled = false;
                            btLoadSearchMails.Enabled = false;
                            bgwLoadFolders.RunWorkerAsync();
                        }
                    }//finished
                    else if (oValue == -1)
                    {
                        btnValidateGet.Enabled = true;
                        rtbOffice365.Enabled = true;
                        rtbGMail.Enabled = true;
                        rtbOtherEmail.Enabled = true;
                        chkMailBoxBackup.Enabled = true;
                        this.lbProgressDisplay.Visible = true;
                        this.lbProgressDisplay.Text = "Unable to connect your email account. Please verify provided details. Thank you.";
                    }//Data Process failed.
                    else if (oValue == -2)
                    {
                        this.lbProgressDisplay.Visible = true;
                        this.lbProgressDisplay.Text = "Preparing PST file(s) - Failed";
                    }
                }

            }
            catch { }
        }

        private delegate void SetFolderStatusValueCallback(int oValue);

        private void SetControlPropertyValueFolderStatus(int oValue)
        {
            try
            {
                if (cc_TreeView.InvokeRequired)
                {
                    SetFolderStatusValueCallback setPropertyValue = new SetFolderStatusValueCallback(SetControlPropertyValueFolderStatus);
                    this.Invoke(setPropertyValue, new object[] { oValue });
                    return;
                }

                pbFolderProgress.Visible = true;
                lbFolderProgress.Visible = true;
                if (oValue > 0)
                    pbFolderProgress.Value = oValue;

                if (oValue == 0)
                {
                    lbFolderProgress.Visible = true;
                    lbFolderProgress.Text = "Loading destination mailboxes ...";
                    btnMapAccountsNext.Enabled = false;
                    dgvAccountMapping.Rows.Clear();
                    lstDestinationAccounts.Clear();
                    cmsDestinationAccounts.Items.Clear();
                    tpAccountMapping.Text = "Map Accounts";
                    lbAccountMappingInfo.Text = "Select the destination account for each source account.";
                    if (iDestinationAccountAction == 24)
                        dgvAccountMapping.Columns[1].HeaderText = "Destination Account";
                    else if (iDestinationAccountAction == 25 || iDestinationAccountAction == 26)
                        dgvAccountMapping.Columns[1].HeaderText = "Destination Mailbox";
                    else
                    {
                        tpAccountMapping.Text = "Map Folders";
                        dgvAccountMapping.Columns[1].HeaderText = "Destination Folder";
                        lbAccountMappingInfo.Text = "Select the destination folder for each source account.";
                    }
                }
                else if (oValue == 1)
                {
                    bool mailboxDestination = iDestinationAccountAction == 24 || iDestinationAccountAction == 25 || iDestinationAccountAction == 26;

                    if (mailboxDestination)
                    {
                        List<string> selectedAccounts = new List<string>();
                        List<string> userNames = new List<string>();
                        if (DestinationMailboxes != null && DestinationMailboxes.Length >= 100)
                        {
                            SearchMails ObjSearchMails = new SearchMails(DestinationMailboxes, iDestinationAccountAction, true);
                            try
                            {
                                ObjSearchMails.strMessageBoxCaption = strMessageBoxCaption;
                                ObjSearchMails.iListViewSelectedIndex = iDestinationAccountAction;
                            }
                            catch { }
                            ObjSearchMails.ShowDialog();
                            if (ObjSearchMails.iButtonPressed == 2)
                            {
                                userNames = ObjSearchMails.strUserName;
                                selectedAccounts = ObjSearchMails.strAccountsSelected;
                                for (int index = 0; index < userNames.Count; index++)
                                {
                                    try
                                    {
                                        lstDestinationAccounts.Add(userNames[index] + " <" + selectedAccounts[index] + ">");
                                    }
                                    catch { }
                                }
                            }
                        }

                        if (lstDestinationAccounts.Count == 0)
                        {
                            for (int index = 0; index < DestinationMailboxes.Length; index++)
                            {
                                try
                                {
                                    string address = ((Aspose.Email.MailAddress)DestinationMailboxes[index].EmailAddresses[0]).Address;
                                    if (address.IndexOf("/o=", 0, StringComparison.OrdinalIgnoreCase) == 0 &&
                                        DestinationMailboxes[index].EmailAddresses.Count > 1)
                                        address = ((Aspose.Email.MailAddress)DestinationMailboxes[index].EmailAddresses[1]).Address;
                                    string[] addressParts = address.Split(new char[] { ',' });
                                    lstDestinationAccounts.Add(DestinationMailboxes[index].DisplayName + " <" + addressParts[0] + ">");
                                }
                                catch { }
                            }
                        }
                    }

                    tabWiz.TabPages.Remove(tpAccountMapping);
                    if (chkGoDaddyOffice.Checked)
                        tabWiz.TabPages.Insert(4, tpAccountMapping);
                    else
                        tabWiz.TabPages.Insert(3, tpAccountMapping);
                    lbFolderProgress.Visible = false;
                    lbFolderProgress.Text = "";
                    pbFolderProgress.Visible = false;
                    if (chkGoDaddyOffice.Checked)
                        tabWiz.SelectedIndex = 4;
                    else
                        tabWiz.SelectedIndex = 3;
                    btnMapAccountsNext.Enabled = true;

                    for (int row = 0; row < cbUsers.Count; row++)
                    {
                        try
                        {
                            dgvAccountMapping.Rows.Add();
                            dgvAccountMapping.Rows[row].Cells[0].Value = cbUsers[row];
                            dgvAccountMapping.Rows[row].Cells[1].Value = "Not Mapped";
                            dgvAccountMapping.Rows[row].Cells[2].Value = "Pending";
                        }
                        catch { }
                    }

                    List<string> destinations = mailboxDestination ? lstDestinationAccounts : lstDestinationFolders;

                    for (int index = 0; index < destinations.Count; index++)
                    {
                        try
                        {
                            ToolStripMenuItem menuItem = (ToolStripMenuItem)cmsDestinationAccounts.Items.Add(destinations[index]);
                            menuItem.Click += new EventHandler(mnu_Click);
                        }
                        catch { }
                    }

                    for (int row = 0; row < cbUsers.Count; row++)
                    {
                        try
                        {
                            string sourceAccount = cbUsers[row];
                            for (int index = 0; index < destinations.Count; index++)
                            {
                                try
                                {
                                    string destination = destinations[index];
                                    if (destination.Contains(sourceAccount) ||
                                        destination.IndexOf(sourceAccount, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                    {
                                        dgvAccountMapping.Rows[row].Cells[1].Value = destination;
                                    }
                                    else
                                    {
                                        int dotIndex = sourceAccount.IndexOf('.');
                                        if (dotIndex != -1)
                                        {
                                            sourceAccount = sourceAccount.Substring(0, dotIndex);
                                            if (destination.Contains(sourceAccount) ||
                                                destination.IndexOf(sourceAccount, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                                dgvAccountMapping.Rows[row].Cells[1].Value = destination;
                                        }
                                    }
                                }
                                catch { }
                            }
                        }
                        catch { }
                    }
                }
                else if (oValue == -1)
                {
                    lbFolderProgress.Visible = true;
                    lbFolderProgress.Text = "Unable to connect your email account. Please verify provided details. Thank you.";
                }
            }
            catch { }
        }
    }
}
