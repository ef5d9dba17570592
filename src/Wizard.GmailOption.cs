/*
 * Checks a mail login and target folder for the selected provider code in
 * c32fb081b6cac7ab0629129dabbe511df, then starts the copy. BackgroundWorker_DoWork picks the
 * handler for that code. GmailOption, running on the worker thread, chooses host, port and login
 * suffix, connects over IMAP, makes sure the target folder exists, and retries on other hosts for
 * some codes. On success it calls either ccb48ef850cbdade3330d5f09228a5bef twice or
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
        /// ccb48ef850cbdade3330d5f09228a5bef calls.
        /// </summary>
        public void GmailOption()
        {
            // When ca5ead55f14207c496b8fa7e34afdad10 returns true, the login and folder check is
            // skipped entirely. cfb83e87dec28e03437260f2ff64fe251 records 1 for this shortcut and
            // 0 for the checked path below.
            if (ConnectRetryPOP())
            {
                cfb83e87dec28e03437260f2ff64fe251 = 1;
                // Checked and Visible must both hold. A checked but hidden box falls through to
                // StartMigration, and the same test closes the checked path further down.
                if (c6af07d23fee7d18aeeaa8ec2b33c3447.Checked)
                {
                    if (c6af07d23fee7d18aeeaa8ec2b33c3447.Visible)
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

            cfb83e87dec28e03437260f2ff64fe251 = 0;
            try
            {


                #region
                // A blank or whitespace-only user name or password stops here. The message is
                // chosen by provider code and stays empty for any code not listed.
                if ((c116ae4bf3baa65cae3346ba457ebe904.Text.Trim() == string.Empty) || (c7da46b0cbc478b851fb7abfe4c038e5f.Text.Trim() == string.Empty))
                {
                    string str_FinalMessage = string.Empty;
                    if (c32fb081b6cac7ab0629129dabbe511df == 18)
                        str_FinalMessage = A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(40227);
                    else if (c32fb081b6cac7ab0629129dabbe511df == 27)
                        str_FinalMessage = A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(40322);
                    else if (c32fb081b6cac7ab0629129dabbe511df == 20)
                        str_FinalMessage = A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(40421);
                    else if (c32fb081b6cac7ab0629129dabbe511df == 21)
                        str_FinalMessage = A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(40516);
                    else if (c32fb081b6cac7ab0629129dabbe511df == 28)
                        str_FinalMessage = A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(40621);
                    else if (c32fb081b6cac7ab0629129dabbe511df == 29)
                        str_FinalMessage = A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(40724);
                    else if (c32fb081b6cac7ab0629129dabbe511df == 30)
                        str_FinalMessage = A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(40839);
                    else if (c32fb081b6cac7ab0629129dabbe511df == 31)
                        str_FinalMessage = A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(40938);

                    MessageBoxButtons button_Ok = MessageBoxButtons.OK;

                    DialogResult result_OK = MessageBox.Show(str_FinalMessage, cdb4201e4b5f8066b5152548c4841d363, button_Ok, MessageBoxIcon.Exclamation);
                    // Unchecking the box and calling c2cf44088921dfecad6307ab3c72354b3 is the
                    // cleanup that every failure path in this method repeats before returning.
                    this.Invoke(new MethodInvoker(() => c6af07d23fee7d18aeeaa8ec2b33c3447.Checked = false));
                    c2cf44088921dfecad6307ab3c72354b3();
                    return;
                }
                #endregion

                String TargetPath;

                #region //For outlook, adjust the domain part of the target path.
                // TargetPath starts as the text box value. Only code 21 rewrites it, replacing
                // either of two fixed substrings with a third. Both replacements can apply in
                // turn, and a path containing neither is left unchanged.
                TargetPath = c8bb38e82e4758936870a1f185aa23ac8.Text;

                if (c32fb081b6cac7ab0629129dabbe511df == 21)
                {
                    TargetPath = c8bb38e82e4758936870a1f185aa23ac8.Text;
                    if (TargetPath.Contains(A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(17579)))
                    {
                        TargetPath = TargetPath.Replace(A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(17579), A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(31138));
                    }

                    if (TargetPath.Contains(A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(18751)))
                    {
                        TargetPath = TargetPath.Replace(A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(18751), A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(31138));
                    }
                }
                #endregion

                #region //Connect to source with correct server port and make sure the target folder exists there.
                try
                {
                    ShowHidePictureExpressVersion(-1);
                    #region //Server settings per provider.

                    // port holds text that is appended to the login name, not a port number. The
                    // IMAP port goes into c65e7556ab1dc57714b79eea07cc05f65, which is 993 for
                    // every provider with a fixed host.
                    String port = string.Empty;
                    if (c32fb081b6cac7ab0629129dabbe511df == 18 || c32fb081b6cac7ab0629129dabbe511df == 27)
                    {
                        // Codes 18 and 27 share one host and suffix; codes 20 and 21 each have
                        // their own.
                        port = A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(42903);
                        c3f3130de8bee91a0147df6e04e7cfa45 = A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(41033);
                        c65e7556ab1dc57714b79eea07cc05f65 = 993;
                    }
                    else if (c32fb081b6cac7ab0629129dabbe511df == 20)
                    {
                        port = A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(42924);
                        c3f3130de8bee91a0147df6e04e7cfa45 = A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(41062);
                        c65e7556ab1dc57714b79eea07cc05f65 = 993;
                    }
                    else if (c32fb081b6cac7ab0629129dabbe511df == 21)
                    {

                        port = A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(42945);
                        c3f3130de8bee91a0147df6e04e7cfa45 = A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(41101);
                        c65e7556ab1dc57714b79eea07cc05f65 = 993;
                    }
                    else if (c32fb081b6cac7ab0629129dabbe511df == 28)
                    {
                        port = "";
                        // Codes 28 and 29 start on this host and switch to other hosts in the
                        // catch below if the first connection fails.
                        c3f3130de8bee91a0147df6e04e7cfa45 = A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(41146);
                        c65e7556ab1dc57714b79eea07cc05f65 = 993;
                    }
                    else if (c32fb081b6cac7ab0629129dabbe511df == 29)
                    {
                        port = "";
                        c3f3130de8bee91a0147df6e04e7cfa45 = A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(41203);
                        c65e7556ab1dc57714b79eea07cc05f65 = 993;
                    }
                    else if (c32fb081b6cac7ab0629129dabbe511df == 30)
                    {
                        port = "";
                        // For code 30 the host is everything after the first '@' of the user name.
                        // Without an '@', the host keeps whatever value the field already held.
                        Int32 atIndex = c116ae4bf3baa65cae3346ba457ebe904.Text.IndexOf('@');
                        if (atIndex != -1)
                            c3f3130de8bee91a0147df6e04e7cfa45 = c116ae4bf3baa65cae3346ba457ebe904.Text.Substring(atIndex + 1);
                        c65e7556ab1dc57714b79eea07cc05f65 = 993;
                    }
                    else if (c32fb081b6cac7ab0629129dabbe511df == 31)
                    {
                        // Code 31 takes host and port from the form, so both fields must be filled
                        // in before any connection is tried.
                        if (c4f05f0e76aaf75238ee232c601ac49f1.Text.Trim() == string.Empty || c8e5dafd46994aa7a58038c4e97db0bc0.Text.Trim() == string.Empty)
                        {
                            string str_FinalMessage = string.Empty;

                            if (c4f05f0e76aaf75238ee232c601ac49f1.Text.Trim() == string.Empty)
                                str_FinalMessage = A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(41266);
                            else
                                str_FinalMessage = A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(41323);

                            MessageBoxButtons button_Ok = MessageBoxButtons.OK;

                            MessageBox.Show(str_FinalMessage, cdb4201e4b5f8066b5152548c4841d363, button_Ok, MessageBoxIcon.Exclamation);
                            this.Invoke(new MethodInvoker(() => c6af07d23fee7d18aeeaa8ec2b33c3447.Checked = false));
                            c2cf44088921dfecad6307ab3c72354b3();
                            return;
                        }
                        port = "";
                        c3f3130de8bee91a0147df6e04e7cfa45 = c4f05f0e76aaf75238ee232c601ac49f1.Text;

                        // When the text is not a whole number, TryParse sets the port to 0.
                        bool myIsNumerically = Int32.TryParse(c8e5dafd46994aa7a58038c4e97db0bc0.Text, out c65e7556ab1dc57714b79eea07cc05f65);
                    }

                    // User name and password are copied into fields before connecting, so the
                    // retry paths in the catch can reuse them.
                    cd390ff1dfc18d69b4cead2f2a96a2cce = c116ae4bf3baa65cae3346ba457ebe904.Text;
                    c045b9010106071e3052506d73c4f15e0 = c7da46b0cbc478b851fb7abfe4c038e5f.Text;

                    #endregion


                    String TargetPath1 = cd390ff1dfc18d69b4cead2f2a96a2cce;


                    // The suffix is appended only when the lowercased, trimmed name does not
                    // already contain it. TargetPath1 ends up holding the login actually sent to
                    // the server.
                    if (cd390ff1dfc18d69b4cead2f2a96a2cce.ToLower().Trim().Contains(port))
                    {
                        imapClient = new ImapClient(c3f3130de8bee91a0147df6e04e7cfa45, c65e7556ab1dc57714b79eea07cc05f65, TargetPath1, c045b9010106071e3052506d73c4f15e0);
                    }
                    else
                    {
                        imapClient = new ImapClient(c3f3130de8bee91a0147df6e04e7cfa45, c65e7556ab1dc57714b79eea07cc05f65, TargetPath1 + port, c045b9010106071e3052506d73c4f15e0);
                        TargetPath1 = TargetPath1 + port;
                        cd390ff1dfc18d69b4cead2f2a96a2cce = TargetPath1;

                    }
                    // Timeout is in milliseconds, so each IMAP operation waits up to 15 seconds.
                    imapClient.Timeout = 15000;


                    // Querying a fixed folder makes the client connect and log in. The result
                    // itself is not used, and any error jumps to the retry logic in the catch.
                    ImapFolderInfo folderInfo = imapClient.GetFolderInfo(A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(28965));




                    #region  //2 functionality, try to select existing folder or create folder here.
                    // Code 21 skips the existence check and folder creation.
                    if (c32fb081b6cac7ab0629129dabbe511df != 21)
                        if (!(imapClient.ExistFolder(TargetPath)))
                        {
                            try
                            {
                                // If creating the folder under the typed name fails, creation is
                                // tried again with a fixed prefix. The prefixed path is then
                                // written back to the text box and
                                // c0fe9c554ee70f4c113a72164e3fb96af is set to true. A second
                                // failure propagates to the catch below.
                                imapClient.CreateFolder(TargetPath);
                            }
                            catch
                            {
                                TargetPath = A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(32866) + TargetPath;
                                imapClient.CreateFolder(TargetPath);
                                SetTargetPath(TargetPath);
                                c0fe9c554ee70f4c113a72164e3fb96af = true;
                            }
                        }

                    #endregion

                    imapClient.Dispose();
                    // The login with its suffix is stored as soon as it is built, so the retries
                    // below log in with it too.
                    cd390ff1dfc18d69b4cead2f2a96a2cce = TargetPath1;
                }

                #endregion

                catch (Exception ex)
                {
                    #region //Source connection failed, so try the alternative servers.
                    // Only codes 28 and 29 switch to another host here; every other code retries
                    // the same host and port.
                    if (c32fb081b6cac7ab0629129dabbe511df == 28)
                    {
                        c3f3130de8bee91a0147df6e04e7cfa45 = A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(42982);
                        c65e7556ab1dc57714b79eea07cc05f65 = 993;
                    }
                    else if (c32fb081b6cac7ab0629129dabbe511df == 29)
                    {
                        c3f3130de8bee91a0147df6e04e7cfa45 = A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(41388);
                        c65e7556ab1dc57714b79eea07cc05f65 = 993;
                    }



                    try
                    {
                        // TargetPath is reset to the text box value, dropping the code 21 rewrite.
                        // The text box may already carry the prefixed path if SetTargetPath ran
                        // before the failure.
                        TargetPath = c8bb38e82e4758936870a1f185aa23ac8.Text;

                        imapClient.Dispose();
                        // Each retry builds a fresh client after disposing the previous one, with
                        // the same timeout and the same probe folder.
                        imapClient = new ImapClient(c3f3130de8bee91a0147df6e04e7cfa45, c65e7556ab1dc57714b79eea07cc05f65, cd390ff1dfc18d69b4cead2f2a96a2cce, c045b9010106071e3052506d73c4f15e0);
                        imapClient.Timeout = 15000;


                        ImapFolderInfo folderInfo = imapClient.GetFolderInfo(A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(28965));




                        #region  //2 functionality, try to select existing folder or create folder here.
                        if (c32fb081b6cac7ab0629129dabbe511df != 21)
                            if (!(imapClient.ExistFolder(TargetPath)))
                            {
                                try
                                {
                                    imapClient.CreateFolder(TargetPath);
                                }
                                catch
                                {
                                    TargetPath = A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(32866) + TargetPath;
                                    imapClient.CreateFolder(TargetPath);
                                    SetTargetPath(TargetPath);
                                    c0fe9c554ee70f4c113a72164e3fb96af = true;
                                }
                            }

                        #endregion
                        imapClient.Dispose();
                    }
                    catch (Exception sourceexception)
                    {
                        // For any code except 28, a failed retry is final and the message depends
                        // on the provider. Code 28 gets a third host before giving up.
                        if (c32fb081b6cac7ab0629129dabbe511df != 28)
                        {
                            MessageBoxButtons button_Ok = MessageBoxButtons.OK;

                            if (c32fb081b6cac7ab0629129dabbe511df == 18 || c32fb081b6cac7ab0629129dabbe511df == 27)
                            {
                                DialogResult result_OK = MessageBox.Show(A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(41514), cdb4201e4b5f8066b5152548c4841d363, button_Ok, MessageBoxIcon.Exclamation);
                            }
                            else if (c32fb081b6cac7ab0629129dabbe511df == 20)
                            {
                                DialogResult result_OK = MessageBox.Show(A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(41954), cdb4201e4b5f8066b5152548c4841d363, button_Ok, MessageBoxIcon.Exclamation);
                            }
                            else if (c32fb081b6cac7ab0629129dabbe511df == 21 || c32fb081b6cac7ab0629129dabbe511df == 28 || c32fb081b6cac7ab0629129dabbe511df == 29 || c32fb081b6cac7ab0629129dabbe511df == 30 || c32fb081b6cac7ab0629129dabbe511df == 31)
                            {
                                DialogResult result_OK = MessageBox.Show(A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(42460), cdb4201e4b5f8066b5152548c4841d363, button_Ok, MessageBoxIcon.Exclamation);
                            }
                            imapClient.Dispose();
                            this.Invoke(new MethodInvoker(() => c6af07d23fee7d18aeeaa8ec2b33c3447.Checked = false));
                            c2cf44088921dfecad6307ab3c72354b3();
                            return;
                        }
                        else if (c32fb081b6cac7ab0629129dabbe511df == 28)
                        {
                            // This is the third attempt for code 28. It uses the same login and
                            // the TargetPath left by the second attempt, which already carries the
                            // prefix if creating the prefixed folder failed there.
                            c3f3130de8bee91a0147df6e04e7cfa45 = A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(41451);
                            c65e7556ab1dc57714b79eea07cc05f65 = 993;

                            try
                            {


                                imapClient.Dispose();
                                imapClient = new ImapClient(c3f3130de8bee91a0147df6e04e7cfa45, c65e7556ab1dc57714b79eea07cc05f65, cd390ff1dfc18d69b4cead2f2a96a2cce, c045b9010106071e3052506d73c4f15e0);
                                imapClient.Timeout = 15000;


                                ImapFolderInfo folderInfo = imapClient.GetFolderInfo(A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(28965));




                                #region  //2 functionality, try to select existing folder or create folder here.
                                if (c32fb081b6cac7ab0629129dabbe511df != 21)
                                    if (!(imapClient.ExistFolder(TargetPath)))
                                    {
                                        try
                                        {
                                            imapClient.CreateFolder(TargetPath);
                                        }
                                        catch
                                        {
                                            TargetPath = A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(32866) + TargetPath;
                                            imapClient.CreateFolder(TargetPath);
                                            SetTargetPath(TargetPath);
                                            c0fe9c554ee70f4c113a72164e3fb96af = true;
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
                                DialogResult result_OK = MessageBox.Show(A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(42460), cdb4201e4b5f8066b5152548c4841d363, button_Ok, MessageBoxIcon.Exclamation);
                                imapClient.Dispose();
                                this.Invoke(new MethodInvoker(() => c6af07d23fee7d18aeeaa8ec2b33c3447.Checked = false));
                                c2cf44088921dfecad6307ab3c72354b3();
                                return;
                            }
                        }

                    }



                    #endregion
                }
                // Reached once the first attempt or a retry has succeeded. This ending matches the
                // shortcut at the top of the method.
                if (c6af07d23fee7d18aeeaa8ec2b33c3447.Checked)
                {
                    if (c6af07d23fee7d18aeeaa8ec2b33c3447.Visible)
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
                string str_FinalMessage = A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(42830);
                MessageBoxButtons button_Ok = MessageBoxButtons.OK;
                DialogResult result_OK = MessageBox.Show(str_FinalMessage, cdb4201e4b5f8066b5152548c4841d363, button_Ok, MessageBoxIcon.Exclamation);
                this.Invoke(new MethodInvoker(() => c6af07d23fee7d18aeeaa8ec2b33c3447.Checked = false));
                c2cf44088921dfecad6307ab3c72354b3();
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
                if (cd545e8ede21e3335b89623ef942e775a.InvokeRequired == false)
                {
                    c05dd0168b07c0106967136b61d5dd369.Enabled = true;
                    // The thread runs ccedd8657a5b37f9129d66638579fe332. It is created before the
                    // inputs are disabled but started only afterwards, so the form is locked
                    // before it begins.
                    c854c4f0c7032f9818192b2a2163f6caa = new Thread(new ThreadStart(Generar));

                    if (c854c4f0c7032f9818192b2a2163f6caa != null)
                    {
                        c99b1e0d07521ad2e1ab9742da40da311.Text = A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(13649);

                        c2736574a1a6a910dc942295054c75031.Enabled = false;
                        c116ae4bf3baa65cae3346ba457ebe904.Enabled = false;
                        c7da46b0cbc478b851fb7abfe4c038e5f.Enabled = false;
                        c4f05f0e76aaf75238ee232c601ac49f1.Enabled = false;
                        c8e5dafd46994aa7a58038c4e97db0bc0.Enabled = false;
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
                    cc90d6d2dad48c213f0d8baeecd07863c delegate_StartCallback = new cc90d6d2dad48c213f0d8baeecd07863c(StartMigration);
                    // The delegate takes no arguments, hence the empty array.
                    object[] objDele_StartCallback = { };
                    object objInvoker = this.Invoke(delegate_StartCallback, objDele_StartCallback);
                }
            }
            catch
            {
                // Failures while locking the form or starting the thread are swallowed after the
                // common cleanup call.
                c2cf44088921dfecad6307ab3c72354b3();
            }
        }

        /// <summary>
        /// Dispatches on the provider code. The IMAP-family codes go to GmailOption, or to
        /// IMAPOption when c6059f0004d57ee5c7ddca74c7d5895e7 is checked. Codes 19 and 24 go to
        /// Office365Option, and 25 and 26 go to ExchangeServerOption. Any other code does nothing.
        /// Every exception is swallowed, so DoWork always returns normally.
        /// </summary>
        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // The first else binds to the inner checkbox test, and the following else if binds
                // to this provider test, matching the indentation.
                if (c32fb081b6cac7ab0629129dabbe511df == 18 || c32fb081b6cac7ab0629129dabbe511df == 27 || c32fb081b6cac7ab0629129dabbe511df == 20 || c32fb081b6cac7ab0629129dabbe511df == 21 || c32fb081b6cac7ab0629129dabbe511df == 28 || c32fb081b6cac7ab0629129dabbe511df == 29 || c32fb081b6cac7ab0629129dabbe511df == 30 || c32fb081b6cac7ab0629129dabbe511df == 31)
                    if (c6059f0004d57ee5c7ddca74c7d5895e7.Checked == false)
                        GmailOption();
                    else
                        IMAPOption();
                else if (c32fb081b6cac7ab0629129dabbe511df == 19 || c32fb081b6cac7ab0629129dabbe511df == 24)
                    Office365Option();
                else if (c32fb081b6cac7ab0629129dabbe511df == 25 || c32fb081b6cac7ab0629129dabbe511df == 26)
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
            // Keeps the selected index in cfd5b4aab42666bbfd63e47834d3a64a3; with nothing selected
            // that index is -1.
            cfd5b4aab42666bbfd63e47834d3a64a3 = cac10386b2efa055ee10c9a9515ea12a5.SelectedIndex;
        }

        private void IgnoredEvent2(object sender, EventArgs e)
        {



        }

        private void WebsiteLink_Click(object sender, EventArgs e)
        {

            // Process.Start hands the fixed string to the Windows shell, which opens it with the
            // handler registered for it.
            System.Diagnostics.Process.Start(A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(43039));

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
                // The thread test uses c26ad13b3b95dccaa02dec0260506be0e, while the write goes to
                // c8bb38e82e4758936870a1f185aa23ac8.
                if (c26ad13b3b95dccaa02dec0260506be0e.InvokeRequired == false)
                {
                    c8bb38e82e4758936870a1f185aa23ac8.Text = text;
                }
                else
                {
                    c973464de09a08812d950dcacbb3dd418 delegate_ReplayCallback = new c973464de09a08812d950dcacbb3dd418(SetTargetPath);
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
