/*
 * Checks a mail login and target folder for the selected provider code in
 * SelectedSource, then starts the copy. BackgroundWorker_DoWork picks the
 * handler for that code. GmailOption, running on the worker thread, chooses host, port and login
 * suffix, connects over IMAP, makes sure the target folder exists, and retries on other hosts for
 * some codes. On success it calls either SetControlPropertyValueFolderStatus twice or
 * StartMigration, which locks the inputs and starts a thread. StartMigration and SetTargetPath
 * re-invoke themselves on the UI thread when called from the worker.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using Aspose.Email;
using Aspose.Email.Clients;
using Aspose.Email.Clients.Imap;
using Aspose.Email.Clients.Pop3;
using System.Diagnostics;
using System.ComponentModel;
using Chilkat;
using MailBee.Mime;
using MailBee.ImapMail;
using MailBee.SmtpMail;


namespace QuadeRio
{
    public partial class Wizard : Form
    {
        /// <summary>
        /// Handles every plain-IMAP provider code that BackgroundWorker_DoWork sends here, and runs
        /// on that worker thread. It shows message boxes directly, but changes the target path text
        /// only through SetTargetPath. It returns early on blank input or on a connection failure
        /// it cannot recover from. Otherwise it ends with StartMigration or with the two
        /// SetControlPropertyValueFolderStatus calls.
        /// </summary>
        public void GmailOption()
        {
            // When ConnectRetryPOP returns true, the login and folder check is
            // skipped entirely. intTargetClientType records 1 for this shortcut and
            // 0 for the checked path below.
            if (ConnectRetryPOP())
            {
                intTargetClientType = 1;
                // Checked and Visible must both hold. A checked but hidden box falls through to
                // StartMigration, and the same test closes the checked path further down.
                if (DateChkBox.Checked)
                {
                    if (DateChkBox.Visible)
                    {
                        SetControlPropertyValueFolderStatus(0);
                        SetControlPropertyValueFolderStatus(1);
                        return;
                    }
                }
                StartMigration();
                return;
            }

            ImapClient imapClient = null;

            intTargetClientType = 0;
            try
            {


                #region
                // A blank or whitespace-only user name or password stops here. The message is
                // chosen by provider code and stays empty for any code not listed.
                if ((txtUn.Text.Trim() == string.Empty) || (txtPd.Text.Trim() == string.Empty))
                {
                    string str_FinalMessage = string.Empty;
                    if (SelectedSource == 18)
                        str_FinalMessage = StringTable.Get(40227);
                    else if (SelectedSource == 27)
                        str_FinalMessage = StringTable.Get(40322);
                    else if (SelectedSource == 20)
                        str_FinalMessage = StringTable.Get(40421);
                    else if (SelectedSource == 21)
                        str_FinalMessage = StringTable.Get(40516);
                    else if (SelectedSource == 28)
                        str_FinalMessage = StringTable.Get(40621);
                    else if (SelectedSource == 29)
                        str_FinalMessage = StringTable.Get(40724);
                    else if (SelectedSource == 30)
                        str_FinalMessage = StringTable.Get(40839);
                    else if (SelectedSource == 31)
                        str_FinalMessage = StringTable.Get(40938);

                    MessageBoxButtons button_Ok = MessageBoxButtons.OK;

                    DialogResult result_OK = MessageBox.Show(str_FinalMessage, strProductName, button_Ok, MessageBoxIcon.Exclamation);
                    // Unchecking the box and calling ResetAfterSignInOrCopy is the
                    // cleanup that every failure path in this method repeats before returning.
                    this.Invoke(new MethodInvoker(() => DateChkBox.Checked = false));
                    ResetAfterSignInOrCopy();
                    return;
                }
                #endregion

                String TargetPath;

                #region //For outlook, adjust the domain part of the target path.
                // TargetPath starts as the text box value. Only code 21 rewrites it, replacing
                // either of two fixed substrings with a third. Both replacements can apply in
                // turn, and a path containing neither is left unchanged.
                TargetPath = destinationTextBox.Text;

                if (SelectedSource == 21)
                {
                    TargetPath = destinationTextBox.Text;
                    if (TargetPath.Contains(StringTable.Get(17579)))
                    {
                        TargetPath = TargetPath.Replace(StringTable.Get(17579), StringTable.Get(31138));
                    }

                    if (TargetPath.Contains(StringTable.Get(18751)))
                    {
                        TargetPath = TargetPath.Replace(StringTable.Get(18751), StringTable.Get(31138));
                    }
                }
                #endregion

                #region //Connect to source with correct server port and make sure the target folder exists there.
                try
                {
                    ShowHidePictureExpressVersion(-1);
                    #region //Server settings per provider.

                    // port holds text that is appended to the login name, not a port number. The
                    // IMAP port goes into intTargetPort, which is 993 for
                    // every provider with a fixed host.
                    String port = string.Empty;
                    if (SelectedSource == 18 || SelectedSource == 27)
                    {
                        // Codes 18 and 27 share one host and suffix; codes 20 and 21 each have
                        // their own.
                        port = StringTable.Get(42903);
                        strTargetHost = StringTable.Get(41033);
                        intTargetPort = 993;
                    }
                    else if (SelectedSource == 20)
                    {
                        port = StringTable.Get(42924);
                        strTargetHost = StringTable.Get(41062);
                        intTargetPort = 993;
                    }
                    else if (SelectedSource == 21)
                    {

                        port = StringTable.Get(42945);
                        strTargetHost = StringTable.Get(41101);
                        intTargetPort = 993;
                    }
                    else if (SelectedSource == 28)
                    {
                        port = "";
                        // Codes 28 and 29 start on this host and switch to other hosts in the
                        // catch below if the first connection fails.
                        strTargetHost = StringTable.Get(41146);
                        intTargetPort = 993;
                    }
                    else if (SelectedSource == 29)
                    {
                        port = "";
                        strTargetHost = StringTable.Get(41203);
                        intTargetPort = 993;
                    }
                    else if (SelectedSource == 30)
                    {
                        port = "";
                        // For code 30 the host is everything after the first '@' of the user name.
                        // Without an '@', the host keeps whatever value the field already held.
                        Int32 atIndex = txtUn.Text.IndexOf('@');
                        if (atIndex != -1)
                            strTargetHost = txtUn.Text.Substring(atIndex + 1);
                        intTargetPort = 993;
                    }
                    else if (SelectedSource == 31)
                    {
                        // Code 31 takes host and port from the form, so both fields must be filled
                        // in before any connection is tried.
                        if (txtpt.Text.Trim() == string.Empty || txtTeamSecKey.Text.Trim() == string.Empty)
                        {
                            string str_FinalMessage = string.Empty;

                            if (txtpt.Text.Trim() == string.Empty)
                                str_FinalMessage = StringTable.Get(41266);
                            else
                                str_FinalMessage = StringTable.Get(41323);

                            MessageBoxButtons button_Ok = MessageBoxButtons.OK;

                            MessageBox.Show(str_FinalMessage, strProductName, button_Ok, MessageBoxIcon.Exclamation);
                            this.Invoke(new MethodInvoker(() => DateChkBox.Checked = false));
                            ResetAfterSignInOrCopy();
                            return;
                        }
                        port = "";
                        strTargetHost = txtpt.Text;

                        // When the text is not a whole number, TryParse sets the port to 0.
                        bool myIsNumerically = Int32.TryParse(txtTeamSecKey.Text, out intTargetPort);
                    }

                    // User name and password are copied into fields before connecting, so the
                    // retry paths in the catch can reuse them.
                    strUserName_dest = txtUn.Text;
                    strPassword_dest = txtPd.Text;

                    #endregion


                    String TargetPath1 = strUserName_dest;


                    // The suffix is appended only when the lowercased, trimmed name does not
                    // already contain it. TargetPath1 ends up holding the login actually sent to
                    // the server.
                    if (strUserName_dest.ToLower().Trim().Contains(port))
                    {
                        imapClient = new ImapClient(strTargetHost, intTargetPort, TargetPath1, strPassword_dest);
                    }
                    else
                    {
                        imapClient = new ImapClient(strTargetHost, intTargetPort, TargetPath1 + port, strPassword_dest);
                        TargetPath1 = TargetPath1 + port;
                        strUserName_dest = TargetPath1;

                    }
                    // Timeout is in milliseconds, so each IMAP operation waits up to 15 seconds.
                    imapClient.Timeout = 15000;


                    // Querying a fixed folder makes the client connect and log in. The result
                    // itself is not used, and any error jumps to the retry logic in the catch.
                    ImapFolderInfo folderInfo = imapClient.GetFolderInfo(StringTable.Get(28965));




                    #region  //2 functionality, try to select existing folder or create folder here.
                    // Code 21 skips the existence check and folder creation.
                    if (SelectedSource != 21)
                        if (!(imapClient.ExistFolder(TargetPath)))
                        {
                            try
                            {
                                // If creating the folder under the typed name fails, creation is
                                // tried again with a fixed prefix. The prefixed path is then
                                // written back to the text box and
                                // bDotSeparator is set to true. A second
                                // failure propagates to the catch below.
                                imapClient.CreateFolder(TargetPath);
                            }
                            catch
                            {
                                TargetPath = StringTable.Get(32866) + TargetPath;
                                imapClient.CreateFolder(TargetPath);
                                SetTargetPath(TargetPath);
                                bDotSeparator = true;
                            }
                        }

                    #endregion

                    imapClient.Dispose();
                    // The login with its suffix is stored as soon as it is built, so the retries
                    // below log in with it too.
                    strUserName_dest = TargetPath1;
                }

                #endregion

                catch (Exception ex)
                {
                    #region //Source connection failed, so try the alternative servers.
                    // Only codes 28 and 29 switch to another host here; every other code retries
                    // the same host and port.
                    if (SelectedSource == 28)
                    {
                        strTargetHost = StringTable.Get(42982);
                        intTargetPort = 993;
                    }
                    else if (SelectedSource == 29)
                    {
                        strTargetHost = StringTable.Get(41388);
                        intTargetPort = 993;
                    }



                    try
                    {
                        // TargetPath is reset to the text box value, dropping the code 21 rewrite.
                        // The text box may already carry the prefixed path if SetTargetPath ran
                        // before the failure.
                        TargetPath = destinationTextBox.Text;

                        imapClient.Dispose();
                        // Each retry builds a fresh client after disposing the previous one, with
                        // the same timeout and the same probe folder.
                        imapClient = new ImapClient(strTargetHost, intTargetPort, strUserName_dest, strPassword_dest);
                        imapClient.Timeout = 15000;


                        ImapFolderInfo folderInfo = imapClient.GetFolderInfo(StringTable.Get(28965));




                        #region  //2 functionality, try to select existing folder or create folder here.
                        if (SelectedSource != 21)
                            if (!(imapClient.ExistFolder(TargetPath)))
                            {
                                try
                                {
                                    imapClient.CreateFolder(TargetPath);
                                }
                                catch
                                {
                                    TargetPath = StringTable.Get(32866) + TargetPath;
                                    imapClient.CreateFolder(TargetPath);
                                    SetTargetPath(TargetPath);
                                    bDotSeparator = true;
                                }
                            }

                        #endregion
                        imapClient.Dispose();
                    }
                    catch (Exception sourceexception)
                    {
                        // For any code except 28, a failed retry is final and the message depends
                        // on the provider. Code 28 gets a third host before giving up.
                        if (SelectedSource != 28)
                        {
                            MessageBoxButtons button_Ok = MessageBoxButtons.OK;

                            if (SelectedSource == 18 || SelectedSource == 27)
                            {
                                DialogResult result_OK = MessageBox.Show(StringTable.Get(41514), strProductName, button_Ok, MessageBoxIcon.Exclamation);
                            }
                            else if (SelectedSource == 20)
                            {
                                DialogResult result_OK = MessageBox.Show(StringTable.Get(41954), strProductName, button_Ok, MessageBoxIcon.Exclamation);
                            }
                            else if (SelectedSource == 21 || SelectedSource == 28 || SelectedSource == 29 || SelectedSource == 30 || SelectedSource == 31)
                            {
                                DialogResult result_OK = MessageBox.Show(StringTable.Get(42460), strProductName, button_Ok, MessageBoxIcon.Exclamation);
                            }
                            imapClient.Dispose();
                            this.Invoke(new MethodInvoker(() => DateChkBox.Checked = false));
                            ResetAfterSignInOrCopy();
                            return;
                        }
                        else if (SelectedSource == 28)
                        {
                            // This is the third attempt for code 28. It uses the same login and
                            // the TargetPath left by the second attempt, which already carries the
                            // prefix if creating the prefixed folder failed there.
                            strTargetHost = StringTable.Get(41451);
                            intTargetPort = 993;

                            try
                            {


                                imapClient.Dispose();
                                imapClient = new ImapClient(strTargetHost, intTargetPort, strUserName_dest, strPassword_dest);
                                imapClient.Timeout = 15000;


                                ImapFolderInfo folderInfo = imapClient.GetFolderInfo(StringTable.Get(28965));




                                #region  //2 functionality, try to select existing folder or create folder here.
                                if (SelectedSource != 21)
                                    if (!(imapClient.ExistFolder(TargetPath)))
                                    {
                                        try
                                        {
                                            imapClient.CreateFolder(TargetPath);
                                        }
                                        catch
                                        {
                                            TargetPath = StringTable.Get(32866) + TargetPath;
                                            imapClient.CreateFolder(TargetPath);
                                            SetTargetPath(TargetPath);
                                            bDotSeparator = true;
                                        }
                                    }
                                #endregion
                                imapClient.Dispose();

                            }
                            catch
                            {
                                MessageBoxButtons button_Ok = MessageBoxButtons.OK;
                                // A third failure for code 28 gets the same message as the other
                                // providers without a fixed host.
                                DialogResult result_OK = MessageBox.Show(StringTable.Get(42460), strProductName, button_Ok, MessageBoxIcon.Exclamation);
                                imapClient.Dispose();
                                this.Invoke(new MethodInvoker(() => DateChkBox.Checked = false));
                                ResetAfterSignInOrCopy();
                                return;
                            }
                        }

                    }



                    #endregion
                }
                // Reached once the first attempt or a retry has succeeded. This ending matches the
                // shortcut at the top of the method.
                if (DateChkBox.Checked)
                {
                    if (DateChkBox.Visible)
                    {
                        SetControlPropertyValueFolderStatus(0);
                        SetControlPropertyValueFolderStatus(1);
                        return;
                    }
                }
                StartMigration();
            }
            catch
            {
                // Any exception the inner blocks do not handle ends here with a generic message,
                // including one thrown while a message was being shown.
                string str_FinalMessage = StringTable.Get(42830);
                MessageBoxButtons button_Ok = MessageBoxButtons.OK;
                DialogResult result_OK = MessageBox.Show(str_FinalMessage, strProductName, button_Ok, MessageBoxIcon.Exclamation);
                this.Invoke(new MethodInvoker(() => DateChkBox.Checked = false));
                ResetAfterSignInOrCopy();
            }


        }

        /// <summary>
        /// Changes controls, so it must run on the UI thread. Called from the worker, it re-invokes
        /// itself through Invoke, which blocks the caller until the UI thread has run it.
        /// </summary>
        private void StartMigration()
        {
            try
            {
                if (ctlCopyLockedInput2.InvokeRequired == false)
                {
                    btnEnabledDuringCopy.Enabled = true;
                    // The thread runs Generar. It is created before the
                    // inputs are disabled but started only afterwards, so the form is locked
                    // before it begins.
                    t1 = new Thread(new ThreadStart(Generar));

                    if (t1 != null)
                    {
                        btnStartStopCopy.Text = StringTable.Get(13649);

                        ctlCopyLockedInput1.Enabled = false;
                        txtUn.Enabled = false;
                        txtPd.Enabled = false;
                        txtpt.Enabled = false;
                        txtTeamSecKey.Enabled = false;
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
                    StartMigrationCallback delegate_StartCallback = new StartMigrationCallback(StartMigration);
                    // The delegate takes no arguments, hence the empty array.
                    object[] objDele_StartCallback = { };
                    object objInvoker = this.Invoke(delegate_StartCallback, objDele_StartCallback);
                }
            }
            catch
            {
                // Failures while locking the form or starting the thread are swallowed after the
                // common cleanup call.
                ResetAfterSignInOrCopy();
            }
        }

        /// <summary>
        /// Dispatches on the provider code. The IMAP-family codes go to GmailOption, or to
        /// IMAPOption when cb_UseChilkat is checked. Codes 19 and 24 go to
        /// Office365Option, and 25 and 26 go to ExchangeServerOption. Any other code does nothing.
        /// Every exception is swallowed, so DoWork always returns normally.
        /// </summary>
        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // The first else binds to the inner checkbox test, and the following else if binds
                // to this provider test, matching the indentation.
                if (SelectedSource == 18 || SelectedSource == 27 || SelectedSource == 20 || SelectedSource == 21 || SelectedSource == 28 || SelectedSource == 29 || SelectedSource == 30 || SelectedSource == 31)
                    if (cb_UseChilkat.Checked == false)
                        GmailOption();
                    else
                        IMAPOption();
                else if (SelectedSource == 19 || SelectedSource == 24)
                    Office365Option();
                else if (SelectedSource == 25 || SelectedSource == 26)
                    ExchangeServerOption();
            }
            catch
            {

            }
        }

        private void Wizard_FormClosing()
        {
        }

        private void IgnoredEvent(object sender, EventArgs e)
        {

        }

        private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keeps the selected index in namingOptionIndex; with nothing selected
            // that index is -1.
            namingOptionIndex = namingComboBox.SelectedIndex;
        }

        private void IgnoredEvent2(object sender, EventArgs e)
        {



        }

        private void WebsiteLink_Click(object sender, EventArgs e)
        {

            // Process.Start hands the fixed string to the Windows shell, which opens it with the
            // handler registered for it.
            System.Diagnostics.Process.Start(StringTable.Get(43039));

        }
        /// <summary>
        /// Writes the target path text box from any thread. Off the UI thread it re-invokes itself
        /// synchronously with the same text. Any error is swallowed, so the text box can keep its
        /// old value.
        /// </summary>
        private void SetTargetPath(String text)
        {
            try
            {
                // The thread test uses ctlTargetPathThreadCheck, while the write goes to
                // destinationTextBox.
                if (ctlTargetPathThreadCheck.InvokeRequired == false)
                {
                    destinationTextBox.Text = text;
                }
                else
                {
                    SetTargetPathCallback delegate_ReplayCallback = new SetTargetPathCallback(SetTargetPath);
                    object[] objDele_ReplayCallback = { text };
                    object objInvoker = this.Invoke(delegate_ReplayCallback, objDele_ReplayCallback);
                }
            }
            catch
            {

            }

        }
    }
}
