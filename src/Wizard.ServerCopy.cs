/*
 * Creates the destination folder on a mail server and then hands the copy over to
 * ReadFolderStructure. Generar does this over IMAP through Chilkat, Aspose.Email or MailBee.NET,
 * while GenerarEWS and GenerarEWSCompleto do it over Exchange Web Services. Each method first
 * builds the target path from the folder text box, the c3e519e1cfb27c38369675cb93f796683 suffix
 * and several check boxes, and creates or deletes that folder as those boxes require.
 * ReadFolderStructure then gets the path and whichever client was opened, with a first argument
 * that differs per route (13, 11 or 23). Afterwards each method builds a summary, passes log lines
 * to c23bffa6e1e3be24cb317d3d4c00a0745, calls c2cf44088921dfecad6307ab3c72354b3, shows the result
 * and starts a program on the log file when it exists.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;

using Aspose.Email;
using Aspose.Email.Clients;
using Aspose.Email.Clients.Imap;
using Aspose.Email.Clients.Exchange.WebService;
using Aspose.Email.Clients.Exchange;

using MailBee;


using Chilkat;
namespace QuadeRio
{
    public partial class Wizard : System.Windows.Forms.Form
    {
        #region Metodos
        /// <summary>
        /// Runs the IMAP route. The target path is kept in copia_carpetaImap and is either a full
        /// folder path or String.Empty by the time ReadFolderStructure receives it. When
        /// ccb64b70cfb6a1c7466653a7c4e3f2afc is checked it always ends up empty, and the summary
        /// then names no destination folder.
        /// </summary>
        private void Generar()
        {
            // The outer try covers the summary stage, so a failure while building or showing the
            // result still ends in a message box and a call to c2cf44088921dfecad6307ab3c72354b3.
            try
            {
                // The inner try covers connecting, preparing folders and copying. Its catch
                // returns early, so after a failure here no log lines are written, no summary is
                // shown and the log file is not opened.
                try
                {
                    // A checked c6059f0004d57ee5c7ddca74c7d5895e7 selects Chilkat. Otherwise
                    // cfb83e87dec28e03437260f2ff64fe251 picks Aspose.Email (0) or MailBee.NET (any
                    // other value).
                    if (c6059f0004d57ee5c7ddca74c7d5895e7.Checked)
                    {
                        #region chilkat
                        // Declared outside the try so the instance stays usable after the unlock
                        // step.
                        Chilkat.Imap imap = null;
                        try
                        {
                            imap = new Chilkat.Imap();
                            // Only an exception from construction or unlocking leads to the error
                            // dialog below. The returned flag is not looked at again.
                            bool success = imap.UnlockComponent("YOUR_CHILKAT_UNLOCK_CODE");
                        }
                        catch
                        {
                            // This dialog returns before anything else runs, so
                            // c2cf44088921dfecad6307ab3c72354b3 is not called on this path.
                            MessageBoxButtons botones = MessageBoxButtons.OK;
                            DialogResult resultado = MessageBox.Show("Este producto es solo para uso interno Ralvador.", cdb4201e4b5f8066b5152548c4841d363, botones, MessageBoxIcon.Error);
                            return;
                        }
                        // The Chilkat route always uses SSL, on the port held in
                        // c65e7556ab1dc57714b79eea07cc05f65. The other two libraries use that same
                        // port field.
                        imap.Ssl = true;
                        imap.Port = c65e7556ab1dc57714b79eea07cc05f65;

                        // If Connect or Login returns false, Chilkat's error text is thrown to the
                        // error dialog below, and the folder work, the copy and the summary are
                        // skipped.
                        bool success2 = imap.Connect(c3f3130de8bee91a0147df6e04e7cfa45);
                        if (success2 == true)
                        {
                            success2 = imap.Login(cd390ff1dfc18d69b4cead2f2a96a2cce, c045b9010106071e3052506d73c4f15e0);
                            if (success2 == true)
                            {
                                // The base path is the folder text as typed, untrimmed. The
                                // summary later uses the trimmed text.
                                string copia_carpetaImap = c8bb38e82e4758936870a1f185aa23ac8.Text.ToString();
                                // Both boxes unchecked means the parent folder is prepared
                                // (created or, with ccb64b70cfb6a1c7466653a7c4e3f2afc checked,
                                // deleted). If only c6af07d23fee7d18aeeaa8ec2b33c3447 is checked
                                // and visible, the base folder itself is deleted. Otherwise the
                                // path is left untouched.
                                if (!c02b8d315426f243417147bc91326e8dd.Checked && !c6af07d23fee7d18aeeaa8ec2b33c3447.Checked)
                                {
                                    try
                                    {
                                        // 1.- Crear carpeta padre [EmailAnalyzer]
                                        if (!ccb64b70cfb6a1c7466653a7c4e3f2afc.Checked)
                                        {
                                            // The suffix is appended as a subfolder. For example,
                                            // text "Backup" and suffix "ana.lopez" give
                                            // "Backup/ana.lopez", or "Backup/ana_lopez" when
                                            // c0fe9c554ee70f4c113a72164e3fb96af is true.
                                            string prefijo = c3e519e1cfb27c38369675cb93f796683;
                                            if (c0fe9c554ee70f4c113a72164e3fb96af)
                                            {
                                                // Replaces every dot, because dot replacement is on
                                                // for this server. The Exchange methods never do
                                                // this.
                                                prefijo = prefijo.Replace('.', '_');
                                                copia_carpetaImap = copia_carpetaImap + "/" + prefijo;
                                            }
                                            else copia_carpetaImap = copia_carpetaImap + "/" + c3e519e1cfb27c38369675cb93f796683;
                                        }
                                        // For modes 21, 28 and 31 nothing is created. The path
                                        // either drops back to the plain folder text, discarding
                                        // the suffix just added, or the folder is deleted and the
                                        // path emptied.
                                        if (c32fb081b6cac7ab0629129dabbe511df == 21 || c32fb081b6cac7ab0629129dabbe511df == 28 || c32fb081b6cac7ab0629129dabbe511df == 31)
                                        {
                                            if (!ccb64b70cfb6a1c7466653a7c4e3f2afc.Checked) copia_carpetaImap = c8bb38e82e4758936870a1f185aa23ac8.Text.ToString();
                                            else
                                            {
                                                // Deletion failures and the returned flag are both
                                                // ignored, so a folder that is missing or cannot be
                                                // removed does not stop the copy.
                                                try { bool bRemoved = imap.DeleteMailbox(copia_carpetaImap); }
                                                catch { } // do nothing
                                                copia_carpetaImap = String.Empty;
                                            }
                                        }
                                        else
                                        {
                                            if (!ccb64b70cfb6a1c7466653a7c4e3f2afc.Checked)
                                            {
                                                // Only the suffixed folder is created here. The
                                                // text-box folder above it must already exist or be
                                                // creatable by the server in one step.
                                                success2 = imap.CreateMailbox(copia_carpetaImap);
                                            }
                                            else
                                            {
                                                try { bool bRemoved = imap.DeleteMailbox(copia_carpetaImap); }
                                                catch { } // do nothing
                                                copia_carpetaImap = String.Empty;
                                            }
                                        }
                                    }
                                    catch { }
                                }
                                else if (c6af07d23fee7d18aeeaa8ec2b33c3447.Checked && c6af07d23fee7d18aeeaa8ec2b33c3447.Visible)
                                {
                                    // Delete main folder [EmailAnalyzer]
                                    try { bool bRemoved = imap.DeleteMailbox(copia_carpetaImap); }
                                    catch
                                    {
                                        // Do nothing: mostly not empty folders
                                    }
                                }

                                // Copies the folder tree through the Chilkat session. The Aspose
                                // and MailBee slots are null because only one client is live per
                                // run.
                                ReadFolderStructure(13, null, null, copia_carpetaImap, "", "", null, imap, null);

                                try
                                {
                                    // Disconnect errors are swallowed so that they cannot turn a
                                    // finished copy into the error path.
                                    bool discon = imap.Disconnect();
                                }
                                catch { }
                            }
                            else throw new Exception(imap.LastErrorText);
                        }
                        else throw new Exception(imap.LastErrorText);
                        #endregion chilkat
                    }
                    else
                    {
                        // The same path rules as the Chilkat branch follow, repeated for each
                        // library, so a change to them must be made in all three places.
                        string copia_carpetaImap = c8bb38e82e4758936870a1f185aa23ac8.Text.ToString();
                        ImapClient imapClient = null;
                        // Created up front so that the ReadFolderStructure call below always
                        // receives a non-null MailBee object, even on the Aspose path.
                        MailBee.ImapMail.Imap mbImap = new MailBee.ImapMail.Imap();

                        if (cfb83e87dec28e03437260f2ff64fe251 == 0)
                        {
                            #region aspose
                            // The client is built from host, port, user and password. The timeout
                            // is given in milliseconds, so 400 * 1000 is 400 seconds.
                            imapClient = new ImapClient(c3f3130de8bee91a0147df6e04e7cfa45, c65e7556ab1dc57714b79eea07cc05f65, cd390ff1dfc18d69b4cead2f2a96a2cce, c045b9010106071e3052506d73c4f15e0);
                            imapClient.Timeout = 400 * 1000; // 400 sec
                            imapClient.SecurityOptions = Aspose.Email.Clients.SecurityOptions.Auto;

                            // An exception in folder preparation goes on to the error dialog
                            // below, so no copy runs into a folder that was not made.
                            if (!c02b8d315426f243417147bc91326e8dd.Checked && !c6af07d23fee7d18aeeaa8ec2b33c3447.Checked)
                            {
                                try
                                {
                                    // 1.- Crear carpeta padre [EmailAnalyzer]
                                    if (!ccb64b70cfb6a1c7466653a7c4e3f2afc.Checked)
                                    {
                                        string prefix = c3e519e1cfb27c38369675cb93f796683;
                                        if (c0fe9c554ee70f4c113a72164e3fb96af == true)
                                        {
                                            prefix = prefix.Replace('.', '_');
                                            copia_carpetaImap = copia_carpetaImap + "/" + prefix;
                                        }
                                        else copia_carpetaImap = copia_carpetaImap + "/" + c3e519e1cfb27c38369675cb93f796683;
                                    }
                                    // Modes 21, 28 and 31 get the same no-create handling as in
                                    // the Chilkat branch.
                                    if (c32fb081b6cac7ab0629129dabbe511df == 21 || c32fb081b6cac7ab0629129dabbe511df == 28 || c32fb081b6cac7ab0629129dabbe511df == 31)
                                    {
                                        if (ccb64b70cfb6a1c7466653a7c4e3f2afc.Checked != true) copia_carpetaImap = c8bb38e82e4758936870a1f185aa23ac8.Text.ToString();
                                        else
                                        {
                                            try
                                            {
                                                imapClient.DeleteFolder(copia_carpetaImap);
                                            }
                                            catch { }
                                            copia_carpetaImap = string.Empty;
                                        }
                                    }
                                    else if (ccb64b70cfb6a1c7466653a7c4e3f2afc.Checked != true)
                                    {
                                        // The existence check lets a rerun reuse a folder already
                                        // present instead of trying to create it twice.
                                        if (!imapClient.ExistFolder(copia_carpetaImap)) imapClient.CreateFolder(copia_carpetaImap);
                                    }
                                    else
                                    {
                                        try
                                        {
                                            imapClient.DeleteFolder(copia_carpetaImap);
                                        }
                                        catch { }
                                        copia_carpetaImap = string.Empty;
                                    }
                                }
                                catch { throw; }
                            }
                            else if (c6af07d23fee7d18aeeaa8ec2b33c3447.Checked == true && c6af07d23fee7d18aeeaa8ec2b33c3447.Visible == true)
                            {
                                try
                                {
                                    // Deletes the base folder from the text box, with no suffix,
                                    // and ignores any failure.
                                    imapClient.DeleteFolder(copia_carpetaImap);
                                }
                                catch { }
                            }
                            #endregion aspose
                        }
                        else
                        {
                            #region mailbee
                            // Any exception here goes on to the error dialog below, so no copy
                            // runs with an unconnected client.
                            try
                            {
                                // Replaces the instance created above with a fresh one before
                                // connecting.
                                mbImap = new MailBee.ImapMail.Imap();

                                if (mbImap.Connect(c3f3130de8bee91a0147df6e04e7cfa45, c65e7556ab1dc57714b79eea07cc05f65) == true)
                                {
                                    if (mbImap.Login(cd390ff1dfc18d69b4cead2f2a96a2cce, c045b9010106071e3052506d73c4f15e0) == true)
                                    {
                                        if (!c02b8d315426f243417147bc91326e8dd.Checked && !c6af07d23fee7d18aeeaa8ec2b33c3447.Checked)
                                        {
                                            // 1.- Crear carpeta padre [EmailAnalyzer]
                                            if (!ccb64b70cfb6a1c7466653a7c4e3f2afc.Checked)
                                            {
                                                string prefix = c3e519e1cfb27c38369675cb93f796683;
                                                if (c0fe9c554ee70f4c113a72164e3fb96af == true)
                                                {
                                                    prefix = prefix.Replace('.', '_');
                                                    copia_carpetaImap = copia_carpetaImap + "/" + prefix;
                                                }
                                                else copia_carpetaImap = copia_carpetaImap + "/" + c3e519e1cfb27c38369675cb93f796683;
                                            }
                                            if (c32fb081b6cac7ab0629129dabbe511df == 21 || c32fb081b6cac7ab0629129dabbe511df == 28 || c32fb081b6cac7ab0629129dabbe511df == 31)
                                            {
                                                if (ccb64b70cfb6a1c7466653a7c4e3f2afc.Checked != true) copia_carpetaImap = c8bb38e82e4758936870a1f185aa23ac8.Text.ToString();
                                                else
                                                {
                                                    try
                                                    {
                                                        mbImap.DeleteFolder(copia_carpetaImap);
                                                    }
                                                    catch { }
                                                    copia_carpetaImap = string.Empty;
                                                }
                                            }
                                            else if (ccb64b70cfb6a1c7466653a7c4e3f2afc.Checked != true)
                                            {
                                                // Looks for folders matching the target name. An
                                                // empty result means the folder is missing and must
                                                // be created.
                                                MailBee.ImapMail.FolderCollection fc = mbImap.DownloadFolders(false, (string)null, copia_carpetaImap);
                                                if (fc.Count == 0)
                                                {
                                                    mbImap.CreateFolder(copia_carpetaImap);
                                                }
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    mbImap.DeleteFolder(copia_carpetaImap);
                                                }
                                                catch { }
                                                copia_carpetaImap = string.Empty;
                                            }
                                        }
                                        else if (c6af07d23fee7d18aeeaa8ec2b33c3447.Checked == true && c6af07d23fee7d18aeeaa8ec2b33c3447.Visible == true)
                                        {
                                            try
                                            {
                                                mbImap.DeleteFolder(copia_carpetaImap);
                                            }
                                            catch { }
                                        }
                                    }
                                }
                            }
                            catch { throw; }
                            #endregion mailbee
                        }

                        // Aspose passes its client while MailBee passes its own object. The unused
                        // slot is null or an unconnected instance.
                        ReadFolderStructure(13, null, null, copia_carpetaImap, "", "", imapClient, null, mbImap);
                        try
                        {
                            // Closes only the client that the cfb83e87dec28e03437260f2ff64fe251
                            // choice actually used, and ignores errors while doing so.
                            if (cfb83e87dec28e03437260f2ff64fe251 == 0) imapClient.Dispose();
                            else mbImap.Disconnect();
                        }
                        catch { }
                    }
                }
                catch (Exception excepcion)
                {
                    // Shows the raw exception text, then calls c2cf44088921dfecad6307ab3c72354b3
                    // before leaving, as every error exit in this file does.
                    DialogResult resultado = MessageBox.Show(excepcion.Message);
                    c2cf44088921dfecad6307ab3c72354b3();
                    return;
                }

                string mensaje;
                // The opening text of the summary depends on c9324e08134b3a25eee66361d2e13d15f.
                // The same flag picks the second log line below.
                if (c9324e08134b3a25eee66361d2e13d15f) mensaje = A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(20895);
                else mensaje = A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(20934);
                // The trimmed folder text is appended to the summary, so stray spaces typed by the
                // user do not show in it.
                string carpetaDestino = c8bb38e82e4758936870a1f185aa23ac8.Text.Trim();
                try
                {
                    string registro = string.Empty;
                    // When ccb64b70cfb6a1c7466653a7c4e3f2afc is checked, the first log line
                    // carries no folder name, because no parent folder was used.
                    if (!ccb64b70cfb6a1c7466653a7c4e3f2afc.Checked) registro = A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(20716) + c8bb38e82e4758936870a1f185aa23ac8.Text.Trim();
                    else registro = A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(24490);
                    // Logging errors are swallowed so that they cannot block the summary.
                    WriteToLogFile(registro);
                    if (c9324e08134b3a25eee66361d2e13d15f) WriteToLogFile(A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(20755));
                    else WriteToLogFile(A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(20810));
                }
                catch { }

                // Appends a mode-specific sentence chosen by c32fb081b6cac7ab0629129dabbe511df.
                // With the box unchecked, the destination folder is added, e.g. mode 20 with text
                // " Backup " appends the 26125 text plus "Backup". Modes other than 18, 20, 21 and
                // 27 to 31 add nothing.
                if (ccb64b70cfb6a1c7466653a7c4e3f2afc.Checked)
                {
                    if (c32fb081b6cac7ab0629129dabbe511df == 18) mensaje += A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(24527);
                    else if (c32fb081b6cac7ab0629129dabbe511df == 27) mensaje += A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(24689);
                    else if (c32fb081b6cac7ab0629129dabbe511df == 20) mensaje += A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(24855);
                    else if (c32fb081b6cac7ab0629129dabbe511df == 21) mensaje += A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(25017);
                    else if (c32fb081b6cac7ab0629129dabbe511df == 28) mensaje += A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(25189);
                    else if (c32fb081b6cac7ab0629129dabbe511df == 29) mensaje += A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(25359);
                    else if (c32fb081b6cac7ab0629129dabbe511df == 30) mensaje += A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(25541);
                    else if (c32fb081b6cac7ab0629129dabbe511df == 31) mensaje += A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(25707);
                }
                else if (c32fb081b6cac7ab0629129dabbe511df == 18) mensaje += A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(25857) + carpetaDestino;
                else if (c32fb081b6cac7ab0629129dabbe511df == 27) mensaje += A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(25989) + carpetaDestino;
                else if (c32fb081b6cac7ab0629129dabbe511df == 20) mensaje += A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(26125) + carpetaDestino;
                else if (c32fb081b6cac7ab0629129dabbe511df == 21) mensaje += A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(26257) + carpetaDestino;
                else if (c32fb081b6cac7ab0629129dabbe511df == 28) mensaje += A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(26399) + carpetaDestino;
                else if (c32fb081b6cac7ab0629129dabbe511df == 29) mensaje += A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(26539) + carpetaDestino;
                else if (c32fb081b6cac7ab0629129dabbe511df == 30) mensaje += A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(26691) + carpetaDestino;
                else if (c32fb081b6cac7ab0629129dabbe511df == 31) mensaje += A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(26827) + carpetaDestino;

                // c2cf44088921dfecad6307ab3c72354b3 runs before the log file is opened and before
                // any dialog is shown.
                c2cf44088921dfecad6307ab3c72354b3();
                // The log path is cdce41fa6748da4ea557b1d785873f156 plus a fixed name. The program
                // is started only when the file exists, so a run that wrote no log opens nothing.
                string fichero = cdce41fa6748da4ea557b1d785873f156 + A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(21524);
                if (File.Exists(fichero))
                {
                    Process proceso = Process.Start(A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(21553), fichero);
                }
                // Shown through TopMostMessageBox, so the result appears above the program just
                // started on the log file.
                TopMostMessageBox.Show(mensaje, cdb4201e4b5f8066b5152548c4841d363);
                // An optional second message follows. When ce72c6ebc6d26bfc97c9b34c36be03481 is
                // set, it begins with ca839a69f7cf3da3559747d7a977faf89.
                if (cf00e66d0aab363399505bb1a0b4664f9)
                {
                    if (ce72c6ebc6d26bfc97c9b34c36be03481) mensaje = ca839a69f7cf3da3559747d7a977faf89 + A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(21070);
                    else mensaje = A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(21280);
                    DialogResult resultado = TopMostMessageBox.Show(mensaje, cdb4201e4b5f8066b5152548c4841d363);
                }
            }
            catch (Exception excepcion)
            {
                DialogResult resultado = MessageBox.Show(excepcion.Message);
                c2cf44088921dfecad6307ab3c72354b3();
            }
        }

        /// <summary>
        /// Runs the Exchange route through the shared Client. It creates the parent folder only
        /// when c02b8d315426f243417147bc91326e8dd is unchecked, then copies with mode 11 and
        /// reports much as Generar does.
        /// </summary>
        private void GenerarEWS()
        {
            try
            {
                if (!c02b8d315426f243417147bc91326e8dd.Checked)
                {
                    string carpetaEmail = string.Empty;
                    // The folder path is joined with "/" and the suffix is used as is, with no dot
                    // replacement. With ccb64b70cfb6a1c7466653a7c4e3f2afc checked the path is
                    // empty.
                    if (!ccb64b70cfb6a1c7466653a7c4e3f2afc.Checked) carpetaEmail = c8bb38e82e4758936870a1f185aa23ac8.Text.ToString() + "/" + c3e519e1cfb27c38369675cb93f796683;
                    else carpetaEmail = string.Empty;
                    // Stored in the field so that the path is available outside this method as
                    // well as here.
                    c596b0d159c0219d1a8007849845e9061 = carpetaEmail;
                    IEWSClient cliente = Client;
                    string carpetaRaiz = string.Empty;
                    // The root is RootUri of c5cd3c8c946ac74e20ea3989308a2a53d when
                    // c3012c0744a8b9ea72b6e2973c85a5373 is checked, and a fixed value otherwise.
                    if (c3012c0744a8b9ea72b6e2973c85a5373.Checked) carpetaRaiz = c5cd3c8c946ac74e20ea3989308a2a53d.RootUri;
                    else carpetaRaiz = A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(26946);
                    // The created folder is kept in c0504238b357cb29a72f17e6a9ee4c605. Nothing is
                    // created when ccb64b70cfb6a1c7466653a7c4e3f2afc is checked, so the field
                    // keeps whatever value it had before.
                    if (!ccb64b70cfb6a1c7466653a7c4e3f2afc.Checked) c0504238b357cb29a72f17e6a9ee4c605 = cliente.CreateFolder(carpetaRaiz, carpetaEmail);
                }
                // No path or client is passed. The Exchange copy depends on the fields set just
                // above.
                ReadFolderStructure(11, null, null, "", "", "", null, null, null);

                string mensaje;
                if (c9324e08134b3a25eee66361d2e13d15f) mensaje = A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(20895);
                else mensaje = A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(20934);
                try
                {
                    // Unlike Generar, the first log line always includes the folder text, even
                    // when ccb64b70cfb6a1c7466653a7c4e3f2afc is checked.
                    string registro = A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(20716) + c8bb38e82e4758936870a1f185aa23ac8.Text.Trim();
                    WriteToLogFile(registro);
                    if (c9324e08134b3a25eee66361d2e13d15f) WriteToLogFile(A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(20755));
                    else WriteToLogFile(A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(20810));
                }
                catch { }

                string carpetaDestino = c8bb38e82e4758936870a1f185aa23ac8.Text.Trim();
                // Only mode 24 gets its own sentence, and every other mode shares one. The
                // destination folder is appended only when ccb64b70cfb6a1c7466653a7c4e3f2afc is
                // unchecked.
                if (ccb64b70cfb6a1c7466653a7c4e3f2afc.Checked)
                {
                    if (c32fb081b6cac7ab0629129dabbe511df == 24) mensaje += A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(26987);
                    else mensaje += A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(27159);
                }
                else if (c32fb081b6cac7ab0629129dabbe511df == 24) mensaje += A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(27333) + carpetaDestino;
                else mensaje += A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(27475) + carpetaDestino;

                // Here both dialogs come before the log file is opened, the reverse of the order
                // used in Generar.
                c2cf44088921dfecad6307ab3c72354b3();
                TopMostMessageBox.Show(mensaje, cdb4201e4b5f8066b5152548c4841d363);
                if (cf00e66d0aab363399505bb1a0b4664f9)
                {
                    if (ce72c6ebc6d26bfc97c9b34c36be03481) mensaje = ca839a69f7cf3da3559747d7a977faf89 + A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(21070);
                    else mensaje = A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(21280);
                    TopMostMessageBox.Show(mensaje, cdb4201e4b5f8066b5152548c4841d363);
                }
                string fichero = cdce41fa6748da4ea557b1d785873f156 + A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(21524);
                // Starts the same program on the same log file as Generar, and only if that file
                // exists.
                if (File.Exists(fichero)) Process.Start(A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(21553), fichero);
            }
            catch (Exception excepcion)
            {
                // Any failure, including folder creation, ends here, and no summary or log line is
                // produced.
                DialogResult resultado = MessageBox.Show(excepcion.Message);
                c2cf44088921dfecad6307ab3c72354b3();
            }
        }

        /// <summary>
        /// Same as GenerarEWS, except that the parent folder is always prepared whatever
        /// c02b8d315426f243417147bc91326e8dd says. It copies with mode 23, and its summary text
        /// does not depend on c32fb081b6cac7ab0629129dabbe511df.
        /// </summary>
        private void GenerarEWSCompleto()
        {
            try
            {
                string carpetaEmail = string.Empty;
                if (!ccb64b70cfb6a1c7466653a7c4e3f2afc.Checked)
                {
                    // Gives, for example, "Backup/ana.lopez" for text "Backup" and suffix
                    // "ana.lopez". Dots are kept as they are.
                    carpetaEmail = c8bb38e82e4758936870a1f185aa23ac8.Text.ToString() + "/" + c3e519e1cfb27c38369675cb93f796683;
                }
                else carpetaEmail = string.Empty;
                c596b0d159c0219d1a8007849845e9061 = carpetaEmail;
                IEWSClient cliente = Client;
                string carpetaRaiz = string.Empty;
                if (c3012c0744a8b9ea72b6e2973c85a5373.Checked) carpetaRaiz = c5cd3c8c946ac74e20ea3989308a2a53d.RootUri;
                else carpetaRaiz = A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(26946);
                // Assigns c0504238b357cb29a72f17e6a9ee4c605 before the copy, which reads its state
                // from fields rather than from arguments.
                if (!ccb64b70cfb6a1c7466653a7c4e3f2afc.Checked) c0504238b357cb29a72f17e6a9ee4c605 = cliente.CreateFolder(carpetaRaiz, carpetaEmail);
                // Mode 23 is passed to ReadFolderStructure with no path and no client.
                ReadFolderStructure(23, null, null, "", "", "", null, null, null);

                string mensaje;
                if (c9324e08134b3a25eee66361d2e13d15f) mensaje = A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(20895);
                else mensaje = A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(20934);
                try
                {
                    // The first log line is built the same way as in GenerarEWS, folder text
                    // included.
                    string registro = A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(20716) + c8bb38e82e4758936870a1f185aa23ac8.Text.Trim();
                    WriteToLogFile(registro);
                    if (c9324e08134b3a25eee66361d2e13d15f) WriteToLogFile(A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(20755));
                    else WriteToLogFile(A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(20810));
                }
                catch { }

                string carpetaDestino = c8bb38e82e4758936870a1f185aa23ac8.Text.Trim();
                // A single sentence per case: one without a folder when
                // ccb64b70cfb6a1c7466653a7c4e3f2afc is checked, otherwise one followed by the
                // trimmed destination folder.
                if (ccb64b70cfb6a1c7466653a7c4e3f2afc.Checked) mensaje += A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(27619);
                else mensaje += A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(27785) + carpetaDestino;

                // Runs before any dialog, just as in the other two methods.
                c2cf44088921dfecad6307ab3c72354b3();
                TopMostMessageBox.Show(mensaje, cdb4201e4b5f8066b5152548c4841d363);
                if (cf00e66d0aab363399505bb1a0b4664f9)
                {
                    if (ce72c6ebc6d26bfc97c9b34c36be03481) mensaje = ca839a69f7cf3da3559747d7a977faf89 + A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(21070);
                    else mensaje = A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(21280);
                    DialogResult resultado = TopMostMessageBox.Show(mensaje, cdb4201e4b5f8066b5152548c4841d363);
                }
                // The log file is opened last, after both dialogs, as in GenerarEWS.
                string fichero = cdce41fa6748da4ea557b1d785873f156 + A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(21524);
                if (File.Exists(fichero))
                {
                    Process proceso = Process.Start(A.cef143d516eb5fb58f11bf6b3c2a27c29.c397d73c92a4fbfc66000efed40f1686d(21553), fichero);
                }
            }
            catch (Exception excepcion)
            {
                // Shows the exception text and calls c2cf44088921dfecad6307ab3c72354b3. Nothing
                // after the failing step runs.
                DialogResult resultado = MessageBox.Show(excepcion.Message);
                c2cf44088921dfecad6307ab3c72354b3();
            }
        }
        #endregion Metodos
    }
}
