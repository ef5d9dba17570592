/*
 * Checks the account fields for the option held in c32fb081b6cac7ab0629129dabbe511df, then picks
 * an IMAP host and port for that option. Over SSL it connects, logs in and creates the destination
 * mailbox; if creation fails it retries with a prefixed folder name, and for LotusIMAP it also
 * tries two more hosts. Every failure shows a message, unchecks c6af07d23fee7d18aeeaa8ec2b33c3447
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
        /// c6af07d23fee7d18aeeaa8ec2b33c3447 first.
        /// </summary>
        public void IMAPOption()
        {
            try
            {

                // Reset on every call before any validation, so even the earliest return leaves
                // this field at 0.
                cfb83e87dec28e03437260f2ff64fe251 = 0;
                // Both the login text and the password text must be non-blank after trimming, so a
                // field holding only spaces counts as empty. The untrimmed text is what is later
                // sent to the server.
                if ((c116ae4bf3baa65cae3346ba457ebe904.Text.Trim() == string.Empty) || (c7da46b0cbc478b851fb7abfe4c038e5f.Text.Trim() == string.Empty))
                {
                    // The message depends on the option. An option matched by none of the branches
                    // below keeps the empty string, so the box opens with no text.
                    string stErrorMsg = string.Empty;
                    if (c32fb081b6cac7ab0629129dabbe511df == (int)WizardOptionSelected.CHilKatOutlook2007IMAP)
                    {
                        stErrorMsg = MailSoftServerResource.MailServerResource.GetResource(40227);
                    }
                    else if (c32fb081b6cac7ab0629129dabbe511df == (int)WizardOptionSelected.GmailWithCHilKatIMAP)
                    {
                        stErrorMsg = MailSoftServerResource.MailServerResource.GetResource(40322);
                    }
                    else if (c32fb081b6cac7ab0629129dabbe511df == (int)WizardOptionSelected.YahooWithIMAP)
                        stErrorMsg = MailSoftServerResource.MailServerResource.GetResource(40421);
                    else if (c32fb081b6cac7ab0629129dabbe511df == (int)WizardOptionSelected.AOLWithIMAP)
                        stErrorMsg = MailSoftServerResource.MailServerResource.GetResource(40516);
                    else if (c32fb081b6cac7ab0629129dabbe511df == (int)WizardOptionSelected.OutlookLiveIMAP)
                        stErrorMsg = MailSoftServerResource.MailServerResource.GetResource(40621);
                    else if (c32fb081b6cac7ab0629129dabbe511df == (int)WizardOptionSelected.LotusIMAP)
                        stErrorMsg = MailSoftServerResource.MailServerResource.GetResource(40724);
                    else if (c32fb081b6cac7ab0629129dabbe511df == (int)WizardOptionSelected.zimbraIMAP)
                        stErrorMsg = MailSoftServerResource.MailServerResource.GetResource(40839);
                    else if (c32fb081b6cac7ab0629129dabbe511df == (int)WizardOptionSelected.IceWarpIMAP)
                        stErrorMsg = MailSoftServerResource.MailServerResource.GetResource(40938);


                    // The caption comes from cdb4201e4b5f8066b5152548c4841d363, like every box in
                    // this method. Unchecking before calling chkIMAPConnect_CheckedChanged lets
                    // that handler run against the cleared state, and every failure exit here
                    // follows this order.
                    DialogResult result = MessageBox.Show(stErrorMsg, cdb4201e4b5f8066b5152548c4841d363,
                                                            MessageBoxButtons.OK,
                                                            MessageBoxIcon.Exclamation);
                    this.Invoke(new MethodInvoker(() => c6af07d23fee7d18aeeaa8ec2b33c3447.Checked = false));
                    c2cf44088921dfecad6307ab3c72354b3();
                    return;
                }

                // The folder name is used as typed. Only AOLWithIMAP rewrites it, so every other
                // option passes the text to CreateMailbox unchanged.
                string stDestIMAPFolder = c8bb38e82e4758936870a1f185aa23ac8.Text;
                if (c32fb081b6cac7ab0629129dabbe511df == (int)WizardOptionSelected.AOLWithIMAP)
                {
                    stDestIMAPFolder = c8bb38e82e4758936870a1f185aa23ac8.Text;
                    // The two Replace calls run in order and map both resource strings to the same
                    // replacement, so text produced by the first replacement is also seen by the
                    // second.
                    stDestIMAPFolder = stDestIMAPFolder.Replace(MailSoftServerResource.MailServerResource.GetResource(17579), MailSoftServerResource.MailServerResource.GetResource(31138));
                    stDestIMAPFolder = stDestIMAPFolder.Replace(MailSoftServerResource.MailServerResource.GetResource(18751), MailSoftServerResource.MailServerResource.GetResource(31138));
                }


                // Creating and unlocking the component sit in their own try. A failure there shows
                // its own error and returns without unchecking c6af07d23fee7d18aeeaa8ec2b33c3447
                // or calling chkIMAPConnect_CheckedChanged.
                Chilkat.Imap imap;
                try
                {
                    imap = new Chilkat.Imap();
                    bool success = imap.UnlockComponent(MailSoftServerResource.MailServerResource.GetResource(24346));
                }
                catch
                {
                    DialogResult result = MessageBox.Show(MailSoftServerResource.MailServerResource.GetResource(24403), cdb4201e4b5f8066b5152548c4841d363,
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
                    if ((c32fb081b6cac7ab0629129dabbe511df == (int)WizardOptionSelected.CHilKatOutlook2007IMAP) || (c32fb081b6cac7ab0629129dabbe511df == (int)WizardOptionSelected.OutlookLiveIMAP))
                    {
                        c3f3130de8bee91a0147df6e04e7cfa45 = MailSoftServerResource.MailServerResource.GetResource(41033);
                        c65e7556ab1dc57714b79eea07cc05f65 = 993;
                    }
                    else if (c32fb081b6cac7ab0629129dabbe511df == (int)WizardOptionSelected.YahooWithIMAP)
                    {
                        c3f3130de8bee91a0147df6e04e7cfa45 = MailSoftServerResource.MailServerResource.GetResource(41062);
                        c65e7556ab1dc57714b79eea07cc05f65 = 993;
                    }
                    else if (c32fb081b6cac7ab0629129dabbe511df == (int)WizardOptionSelected.AOLWithIMAP)
                    {
                        c3f3130de8bee91a0147df6e04e7cfa45 = MailSoftServerResource.MailServerResource.GetResource(41101);
                        c65e7556ab1dc57714b79eea07cc05f65 = 993;
                    }
                    else if (c32fb081b6cac7ab0629129dabbe511df == (int)WizardOptionSelected.OutlookLiveIMAP)
                    {
                        c3f3130de8bee91a0147df6e04e7cfa45 = MailSoftServerResource.MailServerResource.GetResource(41146);
                        c65e7556ab1dc57714b79eea07cc05f65 = 993;
                    }
                    else if (c32fb081b6cac7ab0629129dabbe511df == (int)WizardOptionSelected.LotusIMAP)
                    {
                        c3f3130de8bee91a0147df6e04e7cfa45 = MailSoftServerResource.MailServerResource.GetResource(41203);
                        c65e7556ab1dc57714b79eea07cc05f65 = 993;
                    }
                    else if (c32fb081b6cac7ab0629129dabbe511df == (int)WizardOptionSelected.zimbraIMAP)
                    {
                        // The host is everything after the first '@' in the login text. For a
                        // 10-character text with '@' at index 4, Substring(5) returns the last 5
                        // characters. With no '@', the host field keeps whatever value it already
                        // held.
                        int i = c116ae4bf3baa65cae3346ba457ebe904.Text.IndexOf('@');
                        if (i != -1)
                            c3f3130de8bee91a0147df6e04e7cfa45 = c116ae4bf3baa65cae3346ba457ebe904.Text.Substring(i + 1);
                        c65e7556ab1dc57714b79eea07cc05f65 = 993;
                    }
                    else if (c32fb081b6cac7ab0629129dabbe511df == (int)WizardOptionSelected.IceWarpIMAP)
                    {
                        // IceWarpIMAP needs the user to type the host and port. When both are
                        // blank, only the host message is shown.
                        if ((c4f05f0e76aaf75238ee232c601ac49f1.Text.Trim() == string.Empty) || (c8e5dafd46994aa7a58038c4e97db0bc0.Text.Trim() == string.Empty))
                        {
                            string stErrorMsg = string.Empty;
                            if (c4f05f0e76aaf75238ee232c601ac49f1.Text.Trim() == string.Empty)
                                stErrorMsg = MailSoftServerResource.MailServerResource.GetResource(41266);
                            else
                                stErrorMsg = MailSoftServerResource.MailServerResource.GetResource(41323);

                            DialogResult result = MessageBox.Show(stErrorMsg, cdb4201e4b5f8066b5152548c4841d363,
                                                 MessageBoxButtons.OK,
                                                 MessageBoxIcon.Exclamation);
                            this.Invoke(new MethodInvoker(() => c6af07d23fee7d18aeeaa8ec2b33c3447.Checked = false));
                            c2cf44088921dfecad6307ab3c72354b3();
                            return;
                        }
                        c3f3130de8bee91a0147df6e04e7cfa45 = c4f05f0e76aaf75238ee232c601ac49f1.Text;
                        // TryParse writes straight into the port field. Text that is not a whole
                        // number leaves it at 0, and that 0 is then assigned to imap.Port.
                        int.TryParse(c8e5dafd46994aa7a58038c4e97db0bc0.Text, out c65e7556ab1dc57714b79eea07cc05f65);
                    }

                    // Login and password are stored untrimmed. sst keeps the login for every Login
                    // call below and is written back to cd390ff1dfc18d69b4cead2f2a96a2cce on
                    // success.
                    cd390ff1dfc18d69b4cead2f2a96a2cce = c116ae4bf3baa65cae3346ba457ebe904.Text;
                    c045b9010106071e3052506d73c4f15e0 = c7da46b0cbc478b851fb7abfe4c038e5f.Text;
                    string sst = cd390ff1dfc18d69b4cead2f2a96a2cce;
                    // Ssl and Port are set before Connect because Connect opens the secure channel
                    // on that port.
                    imap.Ssl = true;
                    imap.Port = c65e7556ab1dc57714b79eea07cc05f65;
                    bool IMAPSuccess = imap.Connect(c3f3130de8bee91a0147df6e04e7cfa45);

                    // This flag starts true so that a failed Connect is signalled by IMAPSuccess
                    // alone. The check after the connection attempts tests both flags together.
                    bool IMAPAuthentiSuccess = true;
                    if (IMAPSuccess)
                    {
                        IMAPAuthentiSuccess = imap.Login(sst, c045b9010106071e3052506d73c4f15e0);
                        if (IMAPAuthentiSuccess)
                        {
                            // Creating the destination mailbox also serves as the test that the
                            // account works. If the plain name is refused, resource 32866 is put
                            // in front of it and creation is tried once more.
                            IMAPAuthentiSuccess = imap.CreateMailbox(stDestIMAPFolder);
                            if (IMAPAuthentiSuccess == false)
                            {
                                // Only a success with the prefixed name calls SetIMAPFolderName
                                // and sets c0fe9c554ee70f4c113a72164e3fb96af to true. A success
                                // with the plain name leaves both untouched. For a folder F, the
                                // second attempt uses the prefix followed by F.
                                stDestIMAPFolder = MailSoftServerResource.MailServerResource.GetResource(32866) + stDestIMAPFolder;
                                IMAPAuthentiSuccess = imap.CreateMailbox(stDestIMAPFolder);
                                if (IMAPAuthentiSuccess == true)
                                {
                                    SetTargetPath(stDestIMAPFolder);
                                    c0fe9c554ee70f4c113a72164e3fb96af = true;
                                }
                            }
                            // Disconnect runs after any successful login, whatever CreateMailbox
                            // returned. A failed login skips it.
                            imap.Disconnect();
                        }
                    
                        // LotusIMAP gets two more hosts, tried in turn, but only when the first
                        // Connect succeeded and then login or mailbox creation failed. A failed
                        // first Connect goes straight to the failure report.
                        if (IMAPAuthentiSuccess == false && c32fb081b6cac7ab0629129dabbe511df == (int)WizardOptionSelected.LotusIMAP)
                        {
                            c3f3130de8bee91a0147df6e04e7cfa45 = MailSoftServerResource.MailServerResource.GetResource(41388);
                            c65e7556ab1dc57714b79eea07cc05f65 = 993;
                            // The same imap object is reused. The flag is set back to true so that
                            // a failed Connect here is again reported through IMAPSuccess alone.
                            IMAPSuccess = imap.Connect(c3f3130de8bee91a0147df6e04e7cfa45);
                            IMAPAuthentiSuccess = true;
                            if (IMAPSuccess)
                            {
                                IMAPAuthentiSuccess = imap.Login(sst, c045b9010106071e3052506d73c4f15e0);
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
                                            c0fe9c554ee70f4c113a72164e3fb96af = true;
                                        }

                                    }
                                    imap.Disconnect();
                                }

                                // The third host is tried only if the second host connected and
                                // then login or creation failed there too.
                                if (IMAPAuthentiSuccess == false)
                                {
                                    c3f3130de8bee91a0147df6e04e7cfa45 = MailSoftServerResource.MailServerResource.GetResource(41451);
                                    c65e7556ab1dc57714b79eea07cc05f65 = 993;
                                    IMAPSuccess = imap.Connect(c3f3130de8bee91a0147df6e04e7cfa45);
                                    IMAPAuthentiSuccess = true;
                                    if (IMAPSuccess)
                                    {
                                        IMAPAuthentiSuccess = imap.Login(sst, c045b9010106071e3052506d73c4f15e0);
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
                                                    c0fe9c554ee70f4c113a72164e3fb96af = true;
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

                        if ((c32fb081b6cac7ab0629129dabbe511df == (int)WizardOptionSelected.CHilKatOutlook2007IMAP) || (c32fb081b6cac7ab0629129dabbe511df == (int)WizardOptionSelected.GmailWithCHilKatIMAP))
                        {
                            DialogResult result = MessageBox.Show(MailSoftServerResource.MailServerResource.GetResource(41514), cdb4201e4b5f8066b5152548c4841d363,
                                                                    MessageBoxButtons.OK,
                                                                    MessageBoxIcon.Exclamation);
                        }
                        else if (c32fb081b6cac7ab0629129dabbe511df == (int)WizardOptionSelected.YahooWithIMAP)
                        {
                            DialogResult result = MessageBox.Show(MailSoftServerResource.MailServerResource.GetResource(41954), cdb4201e4b5f8066b5152548c4841d363,
                                                                    MessageBoxButtons.OK,
                                                                    MessageBoxIcon.Exclamation);
                        }
                        else if ((c32fb081b6cac7ab0629129dabbe511df == (int)WizardOptionSelected.AOLWithIMAP) || (c32fb081b6cac7ab0629129dabbe511df == (int)WizardOptionSelected.OutlookLiveIMAP) || (c32fb081b6cac7ab0629129dabbe511df == (int)WizardOptionSelected.LotusIMAP) || (c32fb081b6cac7ab0629129dabbe511df == (int)WizardOptionSelected.zimbraIMAP) || (c32fb081b6cac7ab0629129dabbe511df == (int)WizardOptionSelected.IceWarpIMAP))
                        {
                            DialogResult result = MessageBox.Show(MailSoftServerResource.MailServerResource.GetResource(42460), cdb4201e4b5f8066b5152548c4841d363,
                                                                    MessageBoxButtons.OK,
                                                                    MessageBoxIcon.Exclamation);
                        }
                        this.Invoke(new MethodInvoker(() => c6af07d23fee7d18aeeaa8ec2b33c3447.Checked = false));
                        c2cf44088921dfecad6307ab3c72354b3();
                        return;
                    }
                    else
                    {
                        // On success, cd390ff1dfc18d69b4cead2f2a96a2cce is set again from sst,
                        // which holds the same text assigned before connecting.
                        cd390ff1dfc18d69b4cead2f2a96a2cce = sst;
                    }
                }
                catch
                {
                    // Any exception from the Chilkat calls above is reported with the same
                    // per-option messages as a plain failure. An option in none of the groups
                    // shows no box and still takes the uncheck-and-notify exit.
                    DialogResult result;
                    if ((c32fb081b6cac7ab0629129dabbe511df == (int)WizardOptionSelected.CHilKatOutlook2007IMAP) || (c32fb081b6cac7ab0629129dabbe511df == (int)WizardOptionSelected.GmailWithCHilKatIMAP))
                        result = MessageBox.Show(MailSoftServerResource.MailServerResource.GetResource(41514), cdb4201e4b5f8066b5152548c4841d363,
                                                                        MessageBoxButtons.OK,
                                                                        MessageBoxIcon.Exclamation);
                    else if (c32fb081b6cac7ab0629129dabbe511df == (int)WizardOptionSelected.YahooWithIMAP)
                    {
                        result = MessageBox.Show(MailSoftServerResource.MailServerResource.GetResource(41954), cdb4201e4b5f8066b5152548c4841d363,
                                                                MessageBoxButtons.OK,
                                                                MessageBoxIcon.Exclamation);
                    }
                    else if ((c32fb081b6cac7ab0629129dabbe511df == (int)WizardOptionSelected.AOLWithIMAP) || (c32fb081b6cac7ab0629129dabbe511df == (int)WizardOptionSelected.OutlookLiveIMAP) || (c32fb081b6cac7ab0629129dabbe511df == (int)WizardOptionSelected.LotusIMAP) || (c32fb081b6cac7ab0629129dabbe511df == (int)WizardOptionSelected.zimbraIMAP) || (c32fb081b6cac7ab0629129dabbe511df == (int)WizardOptionSelected.IceWarpIMAP))
                    {
                        result = MessageBox.Show(MailSoftServerResource.MailServerResource.GetResource(42460), cdb4201e4b5f8066b5152548c4841d363,
                                                                MessageBoxButtons.OK,
                                                                MessageBoxIcon.Exclamation);
                    }
                    this.Invoke(new MethodInvoker(() => c6af07d23fee7d18aeeaa8ec2b33c3447.Checked = false));
                    c2cf44088921dfecad6307ab3c72354b3();
                    return;
                }


                // DestinationFolderSelected is called, first with 0 and then with 1, only when
                // c6af07d23fee7d18aeeaa8ec2b33c3447 is both checked and visible. Otherwise
                // retrieval starts at once on a background thread.
                if ((c6af07d23fee7d18aeeaa8ec2b33c3447.Checked == true) && c6af07d23fee7d18aeeaa8ec2b33c3447.Visible == true)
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
                DialogResult result = MessageBox.Show(stMsg, cdb4201e4b5f8066b5152548c4841d363,
                                                        MessageBoxButtons.OK,
                                                        MessageBoxIcon.Exclamation);
                c2cf44088921dfecad6307ab3c72354b3();
                return;
            }
        }

        /// <summary>
        /// Runs its body on the thread that owns cd545e8ede21e3335b89623ef942e775a, calling itself
        /// again through Invoke when needed. It then enables c05dd0168b07c0106967136b61d5dd369,
        /// sets the status text, disables the inputs and starts ProcessIMAPEmails on a new thread
        /// so the form stays responsive.
        /// </summary>
        private void RetrieveIMAPEmails()
        {
            try
            {
                if (!cd545e8ede21e3335b89623ef942e775a.InvokeRequired)
                {
                    c05dd0168b07c0106967136b61d5dd369.Enabled = true;
                    // Each call creates a new Thread. The reference is kept in
                    // c854c4f0c7032f9818192b2a2163f6caa, replacing any earlier one.
                    c854c4f0c7032f9818192b2a2163f6caa = new Thread(new ThreadStart(Generar));
                    if (c854c4f0c7032f9818192b2a2163f6caa != null)
                    {
                        // All controls are disabled before Start, so the user cannot edit the
                        // account, host, port or folder while the worker runs.
                        c99b1e0d07521ad2e1ab9742da40da311.Text = MailSoftServerResource.MailServerResource.GetResource(13649);
                        c2736574a1a6a910dc942295054c75031.Enabled = false;
                        c116ae4bf3baa65cae3346ba457ebe904.Enabled = false;
                        c7da46b0cbc478b851fb7abfe4c038e5f.Enabled = false;
                        c4f05f0e76aaf75238ee232c601ac49f1.Enabled = false;
                        c8e5dafd46994aa7a58038c4e97db0bc0.Enabled = false;
                        c6059f0004d57ee5c7ddca74c7d5895e7.Enabled = false;
                        cd545e8ede21e3335b89623ef942e775a.Enabled = false;
                        c01ad30a675552cc2b6207b036b22065c.Enabled = false;
                        c4decab0aa10501130aa9cccfdcc38ef0.Enabled = false;
                        cc3c5995b612de4db461d45134c8034ad.Enabled = false;
                        c4fddbffdbc503409449115a4bc5af973.Enabled = false;
                        c47617c9346c09a1373b2d287a0659f26.Enabled = false;
                        c1211eaeb8b4dc133e426ea1ce0166256.Enabled = false;
                        c6afbd233beaac16d9ba0c2ba18582083.Enabled = false;
                        c02e922942fcc222f1a71902016ce6200.Enabled = false;
                        c2dd07eabd31c88dc441296261733733d.Enabled = false;
                        c18cdaadc792b7e4b345dd69278ba0b0e.Enabled = false;
                        c7cbf1a1e3ad55bb971760959a5b87a6f.Enabled = false;
                        cec4b873b9fee3a190e64ff10620703e7.Enabled = false;
                    }
                    c854c4f0c7032f9818192b2a2163f6caa.Start();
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
                c2cf44088921dfecad6307ab3c72354b3();
            }
        }
    }
}
