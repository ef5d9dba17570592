/*
 * Checks the wizard's credential fields, picks an IMAP host and port for the selected account
 * mode, then logs in with MailBee's Imap client and makes sure the transfer folder exists. It
 * returns true only when the last attempt leaves popError clear. Host, port, user name and
 * password are kept in strTargetHost, intTargetPort,
 * strUserName_dest and strPassword_dest, so later attempts reuse
 * what the first one stored. A failed first pass triggers a second connection, and for Yahoo a
 * third one on another host. When the folder is created under a "[Gmail]/" prefix,
 * writeTrasferDirectory receives the path and bDotSeparator is set to true.
 */
using System;
using System.Drawing.Printing;
using System.Net.Mail;
using System.Windows.Forms;

using MailBee.ImapMail;

namespace QuadeRio
{
	public partial class Wizard : System.Windows.Forms.Form
	{
        /// <summary>
        /// Returns false in two cases: after prompting and stepping back a page when input is
        /// missing, or when every connection pass fails. Exceptions thrown inside the try blocks
        /// are caught and count as a failed pass.
        /// </summary>
        private bool ConnectRetryPOP()
        {
            // Declared outside the try so the catch block can still work with the connection
            // opened in the first pass.
            MailBee.ImapMail.Imap test = null;
            // The single failure flag for all passes; each retry clears it before trying, and the
            // final return depends only on its last value.
            bool popError = false;
            // Both credential boxes must hold non-blank text, and trimming means a value of only
            // spaces counts as missing.
            if (txtUn.Text.Trim() == "" || txtPd.Text.Trim() == "")
            {
                // Each account mode has its own localized prompt, looked up by key through
                // Language.language.
                string strMessage = "";
                if (SelectedSource == (int)AccountConfiguration.strAccountMode.GMAIL_API)
                    strMessage = Language.language("$String:40227");
                else if (SelectedSource == (int)AccountConfiguration.strAccountMode.HOTMAIL)
                    strMessage = Language.language("$String:40322");
                else if (SelectedSource == (int)AccountConfiguration.strAccountMode.ICLOUD)
                    strMessage = Language.language("$String:40421");
                else if (SelectedSource == (int)AccountConfiguration.strAccountMode.OUTLOOKCOM)
                    strMessage = Language.language("$String:40516");
                else if (SelectedSource == (int)AccountConfiguration.strAccountMode.AOL)
                    strMessage = Language.language("$String:40621");
                else if (SelectedSource == (int)AccountConfiguration.strAccountMode.YAHOO)
                    strMessage = Language.language("$String:40724");
                else if (SelectedSource == (int)AccountConfiguration.strAccountMode.GENERIC_IMAP)
                    strMessage = Language.language("$String:40839");
                else if (SelectedSource == (int)AccountConfiguration.strAccountMode.OUTLOOKCOM_API)
                    strMessage = Language.language("$String:40938");

                MessageBoxButtons buttons = MessageBoxButtons.OK;
                DialogResult result;
                // The dialog is modal, so PreviousPage runs only after the user closes it, and the
                // method returns false without any network call.
                result = MessageBox.Show(strMessage, strProductName, buttons, MessageBoxIcon.Exclamation);
                PreviousPage();
                return false;
            }

            // The transfer folder name is taken from destinationTextBox as typed.
            string strIMAPFolder = destinationTextBox.Text;

            // Only Outlook.com mode rewrites the name; for example "Mail Archive" becomes
            // "Mail_Archive".
            if (SelectedSource == (int)AccountConfiguration.strAccountMode.OUTLOOKCOM)
            {
                strIMAPFolder = destinationTextBox.Text;
                strIMAPFolder = strIMAPFolder.Replace(" ", "_");
                strIMAPFolder = strIMAPFolder.Replace("0123456789", "_");
            }

            try
            {
                // CommWorker(-1) runs before the first pass, while both retry passes call
                // CommWorkerReset(0) instead.
                ShowHidePictureExpressVersion(-1);
                string strDomainNeeded = "";
                // Each known provider gets a fixed host, port 993 and domain suffix stored in the
                // shared fields that the retries read.
                if (SelectedSource == (int)AccountConfiguration.strAccountMode.GMAIL_API ||
                    SelectedSource == (int)AccountConfiguration.strAccountMode.HOTMAIL)
                {
                    strDomainNeeded = "@gmail.com";//Considera completo per sicurezza
                    strTargetHost = "imap.gmail.com";
                    intTargetPort = 993;
                }
                else if (SelectedSource == (int)AccountConfiguration.strAccountMode.ICLOUD)
                {
                    strDomainNeeded = "@icloud.com";//Considera completo per sicurezza
                    strTargetHost = "imap.mail.me.com";
                    intTargetPort = 993;
                }
                else if (SelectedSource == (int)AccountConfiguration.strAccountMode.OUTLOOKCOM)
                {
                    strDomainNeeded = "@outlook.com";//Considera completo per sicurezza
                    strTargetHost = "imap-mail.outlook.com";
                    intTargetPort = 993;
                }
                else if (SelectedSource == (int)AccountConfiguration.strAccountMode.AOL)
                {
                    strDomainNeeded = "@aol.com";
                    strTargetHost = "imap.aol.com";
                    intTargetPort = 993;
                }
                else if (SelectedSource == (int)AccountConfiguration.strAccountMode.YAHOO)
                {
                    strDomainNeeded = "@yahoo.com";
                    strTargetHost = "imap.mail.yahoo.com";
                    intTargetPort = 993;
                }
                else if (SelectedSource == (int)AccountConfiguration.strAccountMode.GENERIC_IMAP)
                {
                    strDomainNeeded = "";
                    int c = txtUn.Text.IndexOf('@');
                    if (c != -1)
                        strTargetHost = txtUn.Text.Substring(c + 1);
                    intTargetPort = 993;
                }
                else if (SelectedSource == (int)AccountConfiguration.strAccountMode.OUTLOOKCOM_API)
                {
                    // This mode takes host and port from two extra fields. If either is blank, a
                    // field-specific prompt is shown, the wizard steps back and the method returns
                    // false before connecting.
                    if (txtpt.Text.Trim() == "" || txtTeamSecKey.Text.Trim() == "")
                    {
                        string strMessage = "";
                        if (txtpt.Text.Trim() == "")
                            strMessage = Language.language("$String:41266");
                        else
                            strMessage = Language.language("$String:41323");

                        MessageBoxButtons buttons = MessageBoxButtons.OK;
                        DialogResult result;
                        result = MessageBox.Show(strMessage, strProductName, buttons, MessageBoxIcon.Exclamation);
                        PreviousPage();
                        return false;
                    }
                    strDomainNeeded = "";
                    strTargetHost = txtpt.Text;
                    // TryParse writes the port field directly, and on text such as "99x" it stores
                    // 0 there.
                    Boolean portFunzionante = Int32.TryParse(txtTeamSecKey.Text, out intTargetPort);
                }

                // User name and password are copied into fields so that the retry passes read them
                // from there and not from the text boxes.
                strUserName_dest = txtUn.Text;
                strPassword_dest = txtPd.Text;

                // Holds the name actually sent to the server, which may gain the domain suffix
                // below.
                string tmpUser = strUserName_dest;

                test = new MailBee.ImapMail.Imap();

                if (test.Connect(strTargetHost, intTargetPort))
                {
                    bool loginOk = false;
                    if (strUserName_dest.ToLower().Trim().Contains(strDomainNeeded))
                        loginOk = test.Login(tmpUser, strPassword_dest);
                    else
                    {
                        loginOk = test.Login(tmpUser + strDomainNeeded, strPassword_dest);
                        tmpUser += strDomainNeeded;
                    }

                    if (loginOk)
                    {
                        bool selFolder = test.SelectFolder("INBOX");
                        // Outlook.com mode skips folder lookup and creation, so a successful login
                        // alone counts as success for it.
                        if (SelectedSource != (int)AccountConfiguration.strAccountMode.OUTLOOKCOM)
                        {
                            // Lists folders matching the transfer folder name, and an empty result
                            // is treated as the folder not existing yet.
                            FolderCollection fc = test.DownloadFolders(false, null, strIMAPFolder);
                            if (fc.Count == 0)
                            {
                                // If plain creation fails, the name is retried under "[Gmail]/",
                                // so "Archive" becomes "[Gmail]/Archive".
                                if (!test.CreateFolder(strIMAPFolder))
                                    popError = true;

                                if (popError)
                                {
                                    strIMAPFolder = "[Gmail]/" + strIMAPFolder;
                                    if (test.CreateFolder(strIMAPFolder))
                                    {
                                        popError = false;
                                        SetTargetPath(strIMAPFolder);
                                        bDotSeparator = true;
                                    }
                                }

                                // Looks the folder up again under the name reached so far, plain
                                // or prefixed.
                                fc = test.DownloadFolders(false, null, strIMAPFolder);
                                if (fc.Count == 0)
                                {
                                    // A last attempt puts "[Google Mail]/" before the name as
                                    // typed, and popError is cleared only if the created folder
                                    // then shows up in a fresh lookup.
                                    strIMAPFolder = "[Google Mail]/" + destinationTextBox.Text;
                                    if (test.CreateFolder(strIMAPFolder))
                                    {
                                        fc = test.DownloadFolders(false, null, strIMAPFolder);
                                        if (fc.Count > 0)
                                        {
                                            popError = false;
                                            SetTargetPath(strIMAPFolder);
                                        }
                                    }
                                }
                            }
                        }

                        // On success, the stored user name becomes the name that actually logged
                        // in, domain suffix included.
                        if (!popError)
                            strUserName_dest = tmpUser;
                    }
                    else
                        popError = true;

                    // The session is closed after both a successful and a rejected login.
                    bool disc = test.Disconnect();
                }
                else
                    popError = true;
            }
            catch (Exception ex)
            {
                // Any exception marks the first pass as failed, but an "already exists" message
                // leads to one more creation under "[Gmail]/" on the same connection.
                popError = true;
                if (ex.Message.IndexOf("This folder already exists!", 0) != -1)
                {
                    strIMAPFolder = "[Gmail]/" + strIMAPFolder;
                    if (test.CreateFolder(strIMAPFolder))
                    {
                        popError = false;
                        SetTargetPath(strIMAPFolder);
                        bDotSeparator = true;
                    }
                }
                try { test.Disconnect(); }
                catch { }
            }

            // Second pass: AOL and Yahoo switch host before reconnecting, while other modes retry
            // the same host and port.
            if (popError)
            {
                if (SelectedSource == (int)AccountConfiguration.strAccountMode.AOL)
                {
                    strTargetHost = "imap-mail.outlook.com";
                    intTargetPort = 993;
                }
                else if (SelectedSource == (int)AccountConfiguration.strAccountMode.YAHOO)
                {
                    strTargetHost = "imap.mail.yahoo.com";
                    intTargetPort = 993;
                }
                popError = false;

                try
                {
                    ShowHidePictureExpressVersion(0);
                    // The folder name is reloaded from the text box, dropping any prefix or
                    // Outlook.com rewrite from the first pass.
                    strIMAPFolder = destinationTextBox.Text;

                    string tmpUser = strUserName_dest;

                    test = new MailBee.ImapMail.Imap();

                    if (test.Connect(strTargetHost, intTargetPort))
                    {
                        bool loginOk = false;
                        // Retry passes log in with the stored name exactly as entered and never
                        // append a domain suffix.
                        loginOk = test.Login(tmpUser, strPassword_dest);

                        if (loginOk)
                        {
                            bool selFolder = test.SelectFolder("INBOX");
                            if (SelectedSource != (int)AccountConfiguration.strAccountMode.OUTLOOKCOM)
                            {
                                FolderCollection fc = test.DownloadFolders(false, null, strIMAPFolder);
                                if (fc.Count == 0)
                                {
                                    // Retry passes try only the plain name and the "[Gmail]/"
                                    // fallback, without a verifying lookup.
                                    if (!test.CreateFolder(strIMAPFolder))
                                        popError = true;

                                    if (popError)
                                    {
                                        strIMAPFolder = "[Gmail]/" + strIMAPFolder;
                                        if (test.CreateFolder(strIMAPFolder))
                                        {
                                            popError = false;
                                            SetTargetPath(strIMAPFolder);
                                            bDotSeparator = true;
                                        }
                                    }
                                }
                            }
                        }
                        else
                            popError = true;

                        // Closes the retry session whatever the login result.
                        bool disc = test.Disconnect();
                    }
                    else
                        popError = true;
                }
                catch
                {
                    // Any exception in the second pass leaves it failed, which lets the Yahoo pass
                    // below run.
                    popError = true;
                    try { test.Disconnect(); }
                    catch { }
                }
            }
            //ALTRO PROVIDER
            if (popError && SelectedSource == (int)AccountConfiguration.strAccountMode.YAHOO)
            {
                if (SelectedSource == (int)AccountConfiguration.strAccountMode.YAHOO)
                {
                    strTargetHost = "imap.coremail.cn";
                    intTargetPort = 993;
                }
                popError = false;

                try
                {
                    ShowHidePictureExpressVersion(0);

                    // Logs in with the stored name as entered, like the second pass.
                    string tmpUser = strUserName_dest;

                    test = new MailBee.ImapMail.Imap();

                    if (test.Connect(strTargetHost, intTargetPort))
                    {
                        bool loginOk = false;
                        loginOk = test.Login(tmpUser, strPassword_dest);

                        if (loginOk)
                        {
                            bool selFolder = test.SelectFolder("INBOX");
                            if (SelectedSource != (int)AccountConfiguration.strAccountMode.OUTLOOKCOM)
                            {
                                FolderCollection fc = test.DownloadFolders(false, null, strIMAPFolder);
                                if (fc.Count == 0)
                                {
                                    if (!test.CreateFolder(strIMAPFolder))
                                        popError = true;

                                    if (popError)
                                    {
                                        strIMAPFolder = "[Gmail]/" + strIMAPFolder;
                                        if (test.CreateFolder(strIMAPFolder))
                                        {
                                            popError = false;
                                            SetTargetPath(strIMAPFolder);
                                            bDotSeparator = true;
                                        }
                                    }
                                }
                            }
                        }
                        else
                            popError = true;

                        bool disc = test.Disconnect();
                    }
                    else
                        popError = true;
                }
                catch
                {
                    // An exception here makes the method return false.
                    popError = true;
                    try { test.Disconnect(); }
                    catch { }
                }
            }

            // The result reflects the last pass that ran, because each later pass runs only while
            // popError is still set.
            if (popError)
                return false;
            return true;
        }
	}
}
