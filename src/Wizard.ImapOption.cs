/*
 * Checks the account fields for the option held in SelectedSource, then picks
 * an IMAP host and port for that option. Over SSL it connects, logs in and creates the destination
 * mailbox; if creation fails it retries with a prefixed folder name, and for LotusIMAP it also
 * tries two more hosts. Every failure shows a message, unchecks DateChkBox
 * and calls chkIMAPConnect_CheckedChanged before returning. On success, IMAPOption either calls
 * DestinationFolderSelected or calls RetrieveIMAPEmails, which disables the inputs and starts
 * ProcessIMAPEmails on a new thread. Host, port, login and password are kept in form fields, not
 * locals, so they remain set after the method returns.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Chilkat;

namespace QuadeRio
{
    public partial class Wizard : Form
    {
        /// <summary>
        /// Runs wholly on the calling thread and blocks it during Connect, Login and CreateMailbox.
        /// The outer catch turns any exception not handled below into a generic message and a call
        /// to chkIMAPConnect_CheckedChanged, but unlike the other failure exits it does not uncheck
        /// DateChkBox first.
        /// </summary>
        public void IMAPOption()
        {
            try
            {

                // Reset on every call before any validation, so even the earliest return leaves
                // this field at 0.
                intTargetClientType = 0;
                // Both the login text and the password text must be non-blank after trimming, so a
                // field holding only spaces counts as empty. The untrimmed text is what is later
                // sent to the server.
                if ((txtUn.Text.Trim() == string.Empty) || (txtPd.Text.Trim() == string.Empty))
                {
                    // The message depends on the option. An option matched by none of the branches
                    // below keeps the empty string, so the box opens with no text.
                    string stErrorMsg = string.Empty;
                    if (SelectedSource == (int)WizardOptionSelected.CHilKatOutlook2007IMAP)
                    {
                        stErrorMsg = MailSoftServerResource.MailServerResource.GetResource(40227);
                    }
                    else if (SelectedSource == (int)WizardOptionSelected.GmailWithCHilKatIMAP)
                    {
                        stErrorMsg = MailSoftServerResource.MailServerResource.GetResource(40322);
                    }
                    else if (SelectedSource == (int)WizardOptionSelected.YahooWithIMAP)
                        stErrorMsg = MailSoftServerResource.MailServerResource.GetResource(40421);
                    else if (SelectedSource == (int)WizardOptionSelected.AOLWithIMAP)
                        stErrorMsg = MailSoftServerResource.MailServerResource.GetResource(40516);
                    else if (SelectedSource == (int)WizardOptionSelected.OutlookLiveIMAP)
                        stErrorMsg = MailSoftServerResource.MailServerResource.GetResource(40621);
                    else if (SelectedSource == (int)WizardOptionSelected.LotusIMAP)
                        stErrorMsg = MailSoftServerResource.MailServerResource.GetResource(40724);
                    else if (SelectedSource == (int)WizardOptionSelected.zimbraIMAP)
                        stErrorMsg = MailSoftServerResource.MailServerResource.GetResource(40839);
                    else if (SelectedSource == (int)WizardOptionSelected.IceWarpIMAP)
                        stErrorMsg = MailSoftServerResource.MailServerResource.GetResource(40938);


                    // The caption comes from strProductName, like every box in
                    // this method. Unchecking before calling chkIMAPConnect_CheckedChanged lets
                    // that handler run against the cleared state, and every failure exit here
                    // follows this order.
                    DialogResult result = MessageBox.Show(stErrorMsg, strProductName,
                                                            MessageBoxButtons.OK,
                                                            MessageBoxIcon.Exclamation);
                    this.Invoke(new MethodInvoker(() => DateChkBox.Checked = false));
                    ResetAfterSignInOrCopy();
                    return;
                }

                // The folder name is used as typed. Only AOLWithIMAP rewrites it, so every other
                // option passes the text to CreateMailbox unchanged.
                string stDestIMAPFolder = destinationTextBox.Text;
                if (SelectedSource == (int)WizardOptionSelected.AOLWithIMAP)
                {
                    stDestIMAPFolder = destinationTextBox.Text;
                    // The two Replace calls run in order and map both resource strings to the same
                    // replacement, so text produced by the first replacement is also seen by the
                    // second.
                    stDestIMAPFolder = stDestIMAPFolder.Replace(MailSoftServerResource.MailServerResource.GetResource(17579), MailSoftServerResource.MailServerResource.GetResource(31138));
                    stDestIMAPFolder = stDestIMAPFolder.Replace(MailSoftServerResource.MailServerResource.GetResource(18751), MailSoftServerResource.MailServerResource.GetResource(31138));
                }


                // Creating and unlocking the component sit in their own try. A failure there shows
                // its own error and returns without unchecking DateChkBox
                // or calling chkIMAPConnect_CheckedChanged.
                Chilkat.Imap imap;
                try
                {
                    imap = new Chilkat.Imap();
                    bool success = imap.UnlockComponent(MailSoftServerResource.MailServerResource.GetResource(24346));
                }
                catch
                {
                    DialogResult result = MessageBox.Show(MailSoftServerResource.MailServerResource.GetResource(24403), strProductName,
                                                    MessageBoxButtons.OK,
                                                     MessageBoxIcon.Error);
                    return;
                }


                try
                {
                    ShowHidePictureExpressVersion(-1);
                    // Host and port are chosen per option. Every fixed host uses port 993, the
                    // usual port for IMAP over SSL, which matches imap.Ssl = true set before
                    // Connect.
                    if ((SelectedSource == (int)WizardOptionSelected.CHilKatOutlook2007IMAP) || (SelectedSource == (int)WizardOptionSelected.OutlookLiveIMAP))
                    {
                        strTargetHost = MailSoftServerResource.MailServerResource.GetResource(41033);
                        intTargetPort = 993;
                    }
                    else if (SelectedSource == (int)WizardOptionSelected.YahooWithIMAP)
                    {
                        strTargetHost = MailSoftServerResource.MailServerResource.GetResource(41062);
                        intTargetPort = 993;
                    }
                    else if (SelectedSource == (int)WizardOptionSelected.AOLWithIMAP)
                    {
                        strTargetHost = MailSoftServerResource.MailServerResource.GetResource(41101);
                        intTargetPort = 993;
                    }
                    else if (SelectedSource == (int)WizardOptionSelected.OutlookLiveIMAP)
                    {
                        strTargetHost = MailSoftServerResource.MailServerResource.GetResource(41146);
                        intTargetPort = 993;
                    }
                    else if (SelectedSource == (int)WizardOptionSelected.LotusIMAP)
                    {
                        strTargetHost = MailSoftServerResource.MailServerResource.GetResource(41203);
                        intTargetPort = 993;
                    }
                    else if (SelectedSource == (int)WizardOptionSelected.zimbraIMAP)
                    {
                        // The host is everything after the first '@' in the login text. For a
                        // 10-character text with '@' at index 4, Substring(5) returns the last 5
                        // characters. With no '@', the host field keeps whatever value it already
                        // held.
                        int i = txtUn.Text.IndexOf('@');
                        if (i != -1)
                            strTargetHost = txtUn.Text.Substring(i + 1);
                        intTargetPort = 993;
                    }
                    else if (SelectedSource == (int)WizardOptionSelected.IceWarpIMAP)
                    {
                        // IceWarpIMAP needs the user to type the host and port. When both are
                        // blank, only the host message is shown.
                        if ((txtpt.Text.Trim() == string.Empty) || (txtTeamSecKey.Text.Trim() == string.Empty))
                        {
                            string stErrorMsg = string.Empty;
                            if (txtpt.Text.Trim() == string.Empty)
                                stErrorMsg = MailSoftServerResource.MailServerResource.GetResource(41266);
                            else
                                stErrorMsg = MailSoftServerResource.MailServerResource.GetResource(41323);

                            DialogResult result = MessageBox.Show(stErrorMsg, strProductName,
                                                 MessageBoxButtons.OK,
                                                 MessageBoxIcon.Exclamation);
                            this.Invoke(new MethodInvoker(() => DateChkBox.Checked = false));
                            ResetAfterSignInOrCopy();
                            return;
                        }
                        strTargetHost = txtpt.Text;
                        // TryParse writes straight into the port field. Text that is not a whole
                        // number leaves it at 0, and that 0 is then assigned to imap.Port.
                        int.TryParse(txtTeamSecKey.Text, out intTargetPort);
                    }

                    // Login and password are stored untrimmed. sst keeps the login for every Login
                    // call below and is written back to strUserName_dest on
                    // success.
                    strUserName_dest = txtUn.Text;
                    strPassword_dest = txtPd.Text;
                    string sst = strUserName_dest;
                    // Ssl and Port are set before Connect because Connect opens the secure channel
                    // on that port.
                    imap.Ssl = true;
                    imap.Port = intTargetPort;
                    bool IMAPSuccess = imap.Connect(strTargetHost);

                    // This flag starts true so that a failed Connect is signalled by IMAPSuccess
                    // alone. The check after the connection attempts tests both flags together.
                    bool IMAPAuthentiSuccess = true;
                    if (IMAPSuccess)
                    {
                        IMAPAuthentiSuccess = imap.Login(sst, strPassword_dest);
                        if (IMAPAuthentiSuccess)
                        {
                            // Creating the destination mailbox also serves as the test that the
                            // account works. If the plain name is refused, resource 32866 is put
                            // in front of it and creation is tried once more.
                            IMAPAuthentiSuccess = imap.CreateMailbox(stDestIMAPFolder);
                            if (IMAPAuthentiSuccess == false)
                            {
                                // Only a success with the prefixed name calls SetIMAPFolderName
                                // and sets bDotSeparator to true. A success
                                // with the plain name leaves both untouched. For a folder F, the
                                // second attempt uses the prefix followed by F.
                                stDestIMAPFolder = MailSoftServerResource.MailServerResource.GetResource(32866) + stDestIMAPFolder;
                                IMAPAuthentiSuccess = imap.CreateMailbox(stDestIMAPFolder);
                                if (IMAPAuthentiSuccess == true)
                                {
                                    SetTargetPath(stDestIMAPFolder);
                                    bDotSeparator = true;
                                }
                            }
                            // Disconnect runs after any successful login, whatever CreateMailbox
                            // returned. A failed login skips it.
                            imap.Disconnect();
                        }
                    
                        // LotusIMAP gets two more hosts, tried in turn, but only when the first
                        // Connect succeeded and then login or mailbox creation failed. A failed
                        // first Connect goes straight to the failure report.
                        if (IMAPAuthentiSuccess == false && SelectedSource == (int)WizardOptionSelected.LotusIMAP)
                        {
                            strTargetHost = MailSoftServerResource.MailServerResource.GetResource(41388);
                            intTargetPort = 993;
                            // The same imap object is reused. The flag is set back to true so that
                            // a failed Connect here is again reported through IMAPSuccess alone.
                            IMAPSuccess = imap.Connect(strTargetHost);
                            IMAPAuthentiSuccess = true;
                            if (IMAPSuccess)
                            {
                                IMAPAuthentiSuccess = imap.Login(sst, strPassword_dest);
                                if (IMAPAuthentiSuccess)
                                {
                                    IMAPAuthentiSuccess = imap.CreateMailbox(stDestIMAPFolder);
                                    if (IMAPAuthentiSuccess == false)
                                    {
                                        // If the first host already failed on the prefixed name,
                                        // stDestIMAPFolder carries the prefix, so this line adds
                                        // the prefix a second time in front of it.
                                        stDestIMAPFolder = MailSoftServerResource.MailServerResource.GetResource(32866) + stDestIMAPFolder;
                                        IMAPAuthentiSuccess = imap.CreateMailbox(stDestIMAPFolder);
                                        if (IMAPAuthentiSuccess == true)
                                        {
                                            SetTargetPath(stDestIMAPFolder);
                                            bDotSeparator = true;
                                        }

                                    }
                                    imap.Disconnect();
                                }

                                // The third host is tried only if the second host connected and
                                // then login or creation failed there too.
                                if (IMAPAuthentiSuccess == false)
                                {
                                    strTargetHost = MailSoftServerResource.MailServerResource.GetResource(41451);
                                    intTargetPort = 993;
                                    IMAPSuccess = imap.Connect(strTargetHost);
                                    IMAPAuthentiSuccess = true;
                                    if (IMAPSuccess)
                                    {
                                        IMAPAuthentiSuccess = imap.Login(sst, strPassword_dest);
                                        if (IMAPAuthentiSuccess)
                                        {
                                            IMAPAuthentiSuccess = imap.CreateMailbox(stDestIMAPFolder);
                                            if (IMAPAuthentiSuccess == false)
                                            {
                                                stDestIMAPFolder = MailSoftServerResource.MailServerResource.GetResource(32866) + stDestIMAPFolder;
                                                IMAPAuthentiSuccess = imap.CreateMailbox(stDestIMAPFolder);
                                                if (IMAPAuthentiSuccess == true)
                                                {
                                                    SetTargetPath(stDestIMAPFolder);
                                                    bDotSeparator = true;
                                                }
                                            }
                                            imap.Disconnect();
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Failures are reported with one message per group of options, then the shared
                    // uncheck-and-notify exit. Every WizardOptionSelected value tested in this
                    // method falls into one of the three groups.
                    if ((IMAPSuccess == false) || (IMAPAuthentiSuccess == false))
                    {

                        if ((SelectedSource == (int)WizardOptionSelected.CHilKatOutlook2007IMAP) || (SelectedSource == (int)WizardOptionSelected.GmailWithCHilKatIMAP))
                        {
                            DialogResult result = MessageBox.Show(MailSoftServerResource.MailServerResource.GetResource(41514), strProductName,
                                                                    MessageBoxButtons.OK,
                                                                    MessageBoxIcon.Exclamation);
                        }
                        else if (SelectedSource == (int)WizardOptionSelected.YahooWithIMAP)
                        {
                            DialogResult result = MessageBox.Show(MailSoftServerResource.MailServerResource.GetResource(41954), strProductName,
                                                                    MessageBoxButtons.OK,
                                                                    MessageBoxIcon.Exclamation);
                        }
                        else if ((SelectedSource == (int)WizardOptionSelected.AOLWithIMAP) || (SelectedSource == (int)WizardOptionSelected.OutlookLiveIMAP) || (SelectedSource == (int)WizardOptionSelected.LotusIMAP) || (SelectedSource == (int)WizardOptionSelected.zimbraIMAP) || (SelectedSource == (int)WizardOptionSelected.IceWarpIMAP))
                        {
                            DialogResult result = MessageBox.Show(MailSoftServerResource.MailServerResource.GetResource(42460), strProductName,
                                                                    MessageBoxButtons.OK,
                                                                    MessageBoxIcon.Exclamation);
                        }
                        this.Invoke(new MethodInvoker(() => DateChkBox.Checked = false));
                        ResetAfterSignInOrCopy();
                        return;
                    }
                    else
                    {
                        // On success, strUserName_dest is set again from sst,
                        // which holds the same text assigned before connecting.
                        strUserName_dest = sst;
                    }
                }
                catch
                {
                    // Any exception from the Chilkat calls above is reported with the same
                    // per-option messages as a plain failure. An option in none of the groups
                    // shows no box and still takes the uncheck-and-notify exit.
                    DialogResult result;
                    if ((SelectedSource == (int)WizardOptionSelected.CHilKatOutlook2007IMAP) || (SelectedSource == (int)WizardOptionSelected.GmailWithCHilKatIMAP))
                        result = MessageBox.Show(MailSoftServerResource.MailServerResource.GetResource(41514), strProductName,
                                                                        MessageBoxButtons.OK,
                                                                        MessageBoxIcon.Exclamation);
                    else if (SelectedSource == (int)WizardOptionSelected.YahooWithIMAP)
                    {
                        result = MessageBox.Show(MailSoftServerResource.MailServerResource.GetResource(41954), strProductName,
                                                                MessageBoxButtons.OK,
                                                                MessageBoxIcon.Exclamation);
                    }
                    else if ((SelectedSource == (int)WizardOptionSelected.AOLWithIMAP) || (SelectedSource == (int)WizardOptionSelected.OutlookLiveIMAP) || (SelectedSource == (int)WizardOptionSelected.LotusIMAP) || (SelectedSource == (int)WizardOptionSelected.zimbraIMAP) || (SelectedSource == (int)WizardOptionSelected.IceWarpIMAP))
                    {
                        result = MessageBox.Show(MailSoftServerResource.MailServerResource.GetResource(42460), strProductName,
                                                                MessageBoxButtons.OK,
                                                                MessageBoxIcon.Exclamation);
                    }
                    this.Invoke(new MethodInvoker(() => DateChkBox.Checked = false));
                    ResetAfterSignInOrCopy();
                    return;
                }


                // DestinationFolderSelected is called, first with 0 and then with 1, only when
                // DateChkBox is both checked and visible. Otherwise
                // retrieval starts at once on a background thread.
                if ((DateChkBox.Checked == true) && DateChkBox.Visible == true)
                {
                    SetControlPropertyValueFolderStatus(0);
                    SetControlPropertyValueFolderStatus(1);
                }
                else
                    RetrieveIMAPEmails();
            }
            catch
            {
                // Used for exceptions outside the inner try blocks, including those thrown by
                // DestinationFolderSelected or RetrieveIMAPEmails.
                string stMsg = MailSoftServerResource.MailServerResource.GetResource(42830);
                DialogResult result = MessageBox.Show(stMsg, strProductName,
                                                        MessageBoxButtons.OK,
                                                        MessageBoxIcon.Exclamation);
                ResetAfterSignInOrCopy();
                return;
            }
        }

        /// <summary>
        /// Runs its body on the thread that owns ctlCopyLockedInput2, calling itself
        /// again through Invoke when needed. It then enables btnEnabledDuringCopy,
        /// sets the status text, disables the inputs and starts ProcessIMAPEmails on a new thread
        /// so the form stays responsive.
        /// </summary>
        private void RetrieveIMAPEmails()
        {
            try
            {
                if (!ctlCopyLockedInput2.InvokeRequired)
                {
                    btnEnabledDuringCopy.Enabled = true;
                    // Each call creates a new Thread. The reference is kept in
                    // t1, replacing any earlier one.
                    t1 = new Thread(new ThreadStart(Generar));
                    if (t1 != null)
                    {
                        // All controls are disabled before Start, so the user cannot edit the
                        // account, host, port or folder while the worker runs.
                        btnStartStopCopy.Text = MailSoftServerResource.MailServerResource.GetResource(13649);
                        ctlCopyLockedInput1.Enabled = false;
                        txtUn.Enabled = false;
                        txtPd.Enabled = false;
                        txtpt.Enabled = false;
                        txtTeamSecKey.Enabled = false;
                        cb_UseChilkat.Enabled = false;
                        ctlCopyLockedInput2.Enabled = false;
                        ctlCopyLockedInput3.Enabled = false;
                        ctlCopyLockedInput4.Enabled = false;
                        ctlCopyLockedInput5.Enabled = false;
                        chkDateFilter.Enabled = false;
                        chkSenderFilter.Enabled = false;
                        chkSubjectFilter.Enabled = false;
                        chkRecipientFilter.Enabled = false;
                        dtp_MsgStartDate.Enabled = false;
                        dtp_MsgEndDate.Enabled = false;
                        txtSenderFilter.Enabled = false;
                        txtSubjectFilter.Enabled = false;
                        txtRecipientFilter.Enabled = false;
                    }
                    t1.Start();
                }
                else
                {
                    // Invoke is synchronous, so the caller waits until the owning thread has run
                    // this method again. On that thread InvokeRequired is false, and the work runs
                    // there.
                    InvokeCallback callback = new InvokeCallback(RetrieveIMAPEmails);
                    this.Invoke(callback, new object[0]);
                }
            }
            catch
            {
                // If creating or starting the thread fails, or Invoke fails,
                // chkIMAPConnect_CheckedChanged is called, but the checkbox is not cleared here.
                ResetAfterSignInOrCopy();
            }
        }
    }
}
