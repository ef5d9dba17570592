/*
 * Creates the destination folder on a mail server and then hands the copy over to
 * ReadFolderStructure. Generar does this over IMAP through Chilkat, Aspose.Email or MailBee.NET,
 * while GenerarEWS and GenerarEWSCompleto do it over Exchange Web Services. Each method first
 * builds the target path from the folder text box, the emailusername suffix
 * and several check boxes, and creates or deletes that folder as those boxes require.
 * ReadFolderStructure then gets the path and whichever client was opened, with a first argument
 * that differs per route (13, 11 or 23). Afterwards each method builds a summary, passes log lines
 * to WriteToLogFile, calls ResetAfterSignInOrCopy, shows the result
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
        /// cb_SkipUserFolder is checked it always ends up empty, and the summary
        /// then names no destination folder.
        /// </summary>
        private void Generar()
        {
            // The outer try covers the summary stage, so a failure while building or showing the
            // result still ends in a message box and a call to ResetAfterSignInOrCopy.
            try
            {
                // The inner try covers connecting, preparing folders and copying. Its catch
                // returns early, so after a failure here no log lines are written, no summary is
                // shown and the log file is not opened.
                try
                {
                    // A checked cb_UseChilkat selects Chilkat. Otherwise
                    // intTargetClientType picks Aspose.Email (0) or MailBee.NET (any
                    // other value).
                    if (cb_UseChilkat.Checked)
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
                            // ResetAfterSignInOrCopy is not called on this path.
                            MessageBoxButtons botones = MessageBoxButtons.OK;
                            DialogResult resultado = MessageBox.Show("Este producto es solo para uso interno Ralvador.", strProductName, botones, MessageBoxIcon.Error);
                            return;
                        }
                        // The Chilkat route always uses SSL, on the port held in
                        // intTargetPort. The other two libraries use that same
                        // port field.
                        imap.Ssl = true;
                        imap.Port = intTargetPort;

                        // If Connect or Login returns false, Chilkat's error text is thrown to the
                        // error dialog below, and the folder work, the copy and the summary are
                        // skipped.
                        bool success2 = imap.Connect(strTargetHost);
                        if (success2 == true)
                        {
                            success2 = imap.Login(strUserName_dest, strPassword_dest);
                            if (success2 == true)
                            {
                                // The base path is the folder text as typed, untrimmed. The
                                // summary later uses the trimmed text.
                                string copia_carpetaImap = destinationTextBox.Text.ToString();
                                // Both boxes unchecked means the parent folder is prepared
                                // (created or, with cb_SkipUserFolder checked,
                                // deleted). If only DateChkBox is checked
                                // and visible, the base folder itself is deleted. Otherwise the
                                // path is left untouched.
                                if (!cb_RootFolder.Checked && !DateChkBox.Checked)
                                {
                                    try
                                    {
                                        // 1.- Crear carpeta padre [EmailAnalyzer]
                                        if (!cb_SkipUserFolder.Checked)
                                        {
                                            // The suffix is appended as a subfolder. For example,
                                            // text "Backup" and suffix "ana.lopez" give
                                            // "Backup/ana.lopez", or "Backup/ana_lopez" when
                                            // bDotSeparator is true.
                                            string prefijo = emailusername;
                                            if (bDotSeparator)
                                            {
                                                // Replaces every dot, because dot replacement is on
                                                // for this server. The Exchange methods never do
                                                // this.
                                                prefijo = prefijo.Replace('.', '_');
                                                copia_carpetaImap = copia_carpetaImap + "/" + prefijo;
                                            }
                                            else copia_carpetaImap = copia_carpetaImap + "/" + emailusername;
                                        }
                                        // For modes 21, 28 and 31 nothing is created. The path
                                        // either drops back to the plain folder text, discarding
                                        // the suffix just added, or the folder is deleted and the
                                        // path emptied.
                                        if (SelectedSource == 21 || SelectedSource == 28 || SelectedSource == 31)
                                        {
                                            if (!cb_SkipUserFolder.Checked) copia_carpetaImap = destinationTextBox.Text.ToString();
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
                                            if (!cb_SkipUserFolder.Checked)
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
                                else if (DateChkBox.Checked && DateChkBox.Visible)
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
                        string copia_carpetaImap = destinationTextBox.Text.ToString();
                        ImapClient imapClient = null;
                        // Created up front so that the ReadFolderStructure call below always
                        // receives a non-null MailBee object, even on the Aspose path.
                        MailBee.ImapMail.Imap mbImap = new MailBee.ImapMail.Imap();

                        if (intTargetClientType == 0)
                        {
                            #region aspose
                            // The client is built from host, port, user and password. The timeout
                            // is given in milliseconds, so 400 * 1000 is 400 seconds.
                            imapClient = new ImapClient(strTargetHost, intTargetPort, strUserName_dest, strPassword_dest);
                            imapClient.Timeout = 400 * 1000; // 400 sec
                            imapClient.SecurityOptions = Aspose.Email.Clients.SecurityOptions.Auto;

                            // An exception in folder preparation goes on to the error dialog
                            // below, so no copy runs into a folder that was not made.
                            if (!cb_RootFolder.Checked && !DateChkBox.Checked)
                            {
                                try
                                {
                                    // 1.- Crear carpeta padre [EmailAnalyzer]
                                    if (!cb_SkipUserFolder.Checked)
                                    {
                                        string prefix = emailusername;
                                        if (bDotSeparator == true)
                                        {
                                            prefix = prefix.Replace('.', '_');
                                            copia_carpetaImap = copia_carpetaImap + "/" + prefix;
                                        }
                                        else copia_carpetaImap = copia_carpetaImap + "/" + emailusername;
                                    }
                                    // Modes 21, 28 and 31 get the same no-create handling as in
                                    // the Chilkat branch.
                                    if (SelectedSource == 21 || SelectedSource == 28 || SelectedSource == 31)
                                    {
                                        if (cb_SkipUserFolder.Checked != true) copia_carpetaImap = destinationTextBox.Text.ToString();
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
                                    else if (cb_SkipUserFolder.Checked != true)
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
                            else if (DateChkBox.Checked == true && DateChkBox.Visible == true)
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

                                if (mbImap.Connect(strTargetHost, intTargetPort) == true)
                                {
                                    if (mbImap.Login(strUserName_dest, strPassword_dest) == true)
                                    {
                                        if (!cb_RootFolder.Checked && !DateChkBox.Checked)
                                        {
                                            // 1.- Crear carpeta padre [EmailAnalyzer]
                                            if (!cb_SkipUserFolder.Checked)
                                            {
                                                string prefix = emailusername;
                                                if (bDotSeparator == true)
                                                {
                                                    prefix = prefix.Replace('.', '_');
                                                    copia_carpetaImap = copia_carpetaImap + "/" + prefix;
                                                }
                                                else copia_carpetaImap = copia_carpetaImap + "/" + emailusername;
                                            }
                                            if (SelectedSource == 21 || SelectedSource == 28 || SelectedSource == 31)
                                            {
                                                if (cb_SkipUserFolder.Checked != true) copia_carpetaImap = destinationTextBox.Text.ToString();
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
                                            else if (cb_SkipUserFolder.Checked != true)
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
                                        else if (DateChkBox.Checked == true && DateChkBox.Visible == true)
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
                            // Closes only the client that the intTargetClientType
                            // choice actually used, and ignores errors while doing so.
                            if (intTargetClientType == 0) imapClient.Dispose();
                            else mbImap.Disconnect();
                        }
                        catch { }
                    }
                }
                catch (Exception excepcion)
                {
                    // Shows the raw exception text, then calls ResetAfterSignInOrCopy
                    // before leaving, as every error exit in this file does.
                    DialogResult resultado = MessageBox.Show(excepcion.Message);
                    ResetAfterSignInOrCopy();
                    return;
                }

                string mensaje;
                // The opening text of the summary depends on bConversionWording.
                // The same flag picks the second log line below.
                if (bConversionWording) mensaje = StringTable.Get(20895);
                else mensaje = StringTable.Get(20934);
                // The trimmed folder text is appended to the summary, so stray spaces typed by the
                // user do not show in it.
                string carpetaDestino = destinationTextBox.Text.Trim();
                try
                {
                    string registro = string.Empty;
                    // When cb_SkipUserFolder is checked, the first log line
                    // carries no folder name, because no parent folder was used.
                    if (!cb_SkipUserFolder.Checked) registro = StringTable.Get(20716) + destinationTextBox.Text.Trim();
                    else registro = StringTable.Get(24490);
                    // Logging errors are swallowed so that they cannot block the summary.
                    WriteToLogFile(registro);
                    if (bConversionWording) WriteToLogFile(StringTable.Get(20755));
                    else WriteToLogFile(StringTable.Get(20810));
                }
                catch { }

                // Appends a mode-specific sentence chosen by SelectedSource.
                // With the box unchecked, the destination folder is added, e.g. mode 20 with text
                // " Backup " appends the 26125 text plus "Backup". Modes other than 18, 20, 21 and
                // 27 to 31 add nothing.
                if (cb_SkipUserFolder.Checked)
                {
                    if (SelectedSource == 18) mensaje += StringTable.Get(24527);
                    else if (SelectedSource == 27) mensaje += StringTable.Get(24689);
                    else if (SelectedSource == 20) mensaje += StringTable.Get(24855);
                    else if (SelectedSource == 21) mensaje += StringTable.Get(25017);
                    else if (SelectedSource == 28) mensaje += StringTable.Get(25189);
                    else if (SelectedSource == 29) mensaje += StringTable.Get(25359);
                    else if (SelectedSource == 30) mensaje += StringTable.Get(25541);
                    else if (SelectedSource == 31) mensaje += StringTable.Get(25707);
                }
                else if (SelectedSource == 18) mensaje += StringTable.Get(25857) + carpetaDestino;
                else if (SelectedSource == 27) mensaje += StringTable.Get(25989) + carpetaDestino;
                else if (SelectedSource == 20) mensaje += StringTable.Get(26125) + carpetaDestino;
                else if (SelectedSource == 21) mensaje += StringTable.Get(26257) + carpetaDestino;
                else if (SelectedSource == 28) mensaje += StringTable.Get(26399) + carpetaDestino;
                else if (SelectedSource == 29) mensaje += StringTable.Get(26539) + carpetaDestino;
                else if (SelectedSource == 30) mensaje += StringTable.Get(26691) + carpetaDestino;
                else if (SelectedSource == 31) mensaje += StringTable.Get(26827) + carpetaDestino;

                // ResetAfterSignInOrCopy runs before the log file is opened and before
                // any dialog is shown.
                ResetAfterSignInOrCopy();
                // The log path is strLogDirectory plus a fixed name. The program
                // is started only when the file exists, so a run that wrote no log opens nothing.
                string fichero = strLogDirectory + StringTable.Get(21524);
                if (File.Exists(fichero))
                {
                    Process proceso = Process.Start(StringTable.Get(21553), fichero);
                }
                // Shown through TopMostMessageBox, so the result appears above the program just
                // started on the log file.
                TopMostMessageBox.Show(mensaje, strProductName);
                // An optional second message follows. When bClientMode is
                // set, it begins with strClientProductName.
                if (bShowFollowUpMessage)
                {
                    if (bClientMode) mensaje = strClientProductName + StringTable.Get(21070);
                    else mensaje = StringTable.Get(21280);
                    DialogResult resultado = TopMostMessageBox.Show(mensaje, strProductName);
                }
            }
            catch (Exception excepcion)
            {
                DialogResult resultado = MessageBox.Show(excepcion.Message);
                ResetAfterSignInOrCopy();
            }
        }

        /// <summary>
        /// Runs the Exchange route through the shared Client. It creates the parent folder only
        /// when cb_RootFolder is unchecked, then copies with mode 11 and
        /// reports much as Generar does.
        /// </summary>
        private void GenerarEWS()
        {
            try
            {
                if (!cb_RootFolder.Checked)
                {
                    string carpetaEmail = string.Empty;
                    // The folder path is joined with "/" and the suffix is used as is, with no dot
                    // replacement. With cb_SkipUserFolder checked the path is
                    // empty.
                    if (!cb_SkipUserFolder.Checked) carpetaEmail = destinationTextBox.Text.ToString() + "/" + emailusername;
                    else carpetaEmail = string.Empty;
                    // Stored in the field so that the path is available outside this method as
                    // well as here.
                    strExchangeRootFolder = carpetaEmail;
                    IEWSClient cliente = Client;
                    string carpetaRaiz = string.Empty;
                    // The root is RootUri of MailboxInfo when
                    // cb_UseMailboxRoot is checked, and a fixed value otherwise.
                    if (cb_UseMailboxRoot.Checked) carpetaRaiz = MailboxInfo.RootUri;
                    else carpetaRaiz = StringTable.Get(26946);
                    // The created folder is kept in exchangeFolderInfo. Nothing is
                    // created when cb_SkipUserFolder is checked, so the field
                    // keeps whatever value it had before.
                    if (!cb_SkipUserFolder.Checked) exchangeFolderInfo = cliente.CreateFolder(carpetaRaiz, carpetaEmail);
                }
                // No path or client is passed. The Exchange copy depends on the fields set just
                // above.
                ReadFolderStructure(11, null, null, "", "", "", null, null, null);

                string mensaje;
                if (bConversionWording) mensaje = StringTable.Get(20895);
                else mensaje = StringTable.Get(20934);
                try
                {
                    // Unlike Generar, the first log line always includes the folder text, even
                    // when cb_SkipUserFolder is checked.
                    string registro = StringTable.Get(20716) + destinationTextBox.Text.Trim();
                    WriteToLogFile(registro);
                    if (bConversionWording) WriteToLogFile(StringTable.Get(20755));
                    else WriteToLogFile(StringTable.Get(20810));
                }
                catch { }

                string carpetaDestino = destinationTextBox.Text.Trim();
                // Only mode 24 gets its own sentence, and every other mode shares one. The
                // destination folder is appended only when cb_SkipUserFolder is
                // unchecked.
                if (cb_SkipUserFolder.Checked)
                {
                    if (SelectedSource == 24) mensaje += StringTable.Get(26987);
                    else mensaje += StringTable.Get(27159);
                }
                else if (SelectedSource == 24) mensaje += StringTable.Get(27333) + carpetaDestino;
                else mensaje += StringTable.Get(27475) + carpetaDestino;

                // Here both dialogs come before the log file is opened, the reverse of the order
                // used in Generar.
                ResetAfterSignInOrCopy();
                TopMostMessageBox.Show(mensaje, strProductName);
                if (bShowFollowUpMessage)
                {
                    if (bClientMode) mensaje = strClientProductName + StringTable.Get(21070);
                    else mensaje = StringTable.Get(21280);
                    TopMostMessageBox.Show(mensaje, strProductName);
                }
                string fichero = strLogDirectory + StringTable.Get(21524);
                // Starts the same program on the same log file as Generar, and only if that file
                // exists.
                if (File.Exists(fichero)) Process.Start(StringTable.Get(21553), fichero);
            }
            catch (Exception excepcion)
            {
                // Any failure, including folder creation, ends here, and no summary or log line is
                // produced.
                DialogResult resultado = MessageBox.Show(excepcion.Message);
                ResetAfterSignInOrCopy();
            }
        }

        /// <summary>
        /// Same as GenerarEWS, except that the parent folder is always prepared whatever
        /// cb_RootFolder says. It copies with mode 23, and its summary text
        /// does not depend on SelectedSource.
        /// </summary>
        private void GenerarEWSCompleto()
        {
            try
            {
                string carpetaEmail = string.Empty;
                if (!cb_SkipUserFolder.Checked)
                {
                    // Gives, for example, "Backup/ana.lopez" for text "Backup" and suffix
                    // "ana.lopez". Dots are kept as they are.
                    carpetaEmail = destinationTextBox.Text.ToString() + "/" + emailusername;
                }
                else carpetaEmail = string.Empty;
                strExchangeRootFolder = carpetaEmail;
                IEWSClient cliente = Client;
                string carpetaRaiz = string.Empty;
                if (cb_UseMailboxRoot.Checked) carpetaRaiz = MailboxInfo.RootUri;
                else carpetaRaiz = StringTable.Get(26946);
                // Assigns exchangeFolderInfo before the copy, which reads its state
                // from fields rather than from arguments.
                if (!cb_SkipUserFolder.Checked) exchangeFolderInfo = cliente.CreateFolder(carpetaRaiz, carpetaEmail);
                // Mode 23 is passed to ReadFolderStructure with no path and no client.
                ReadFolderStructure(23, null, null, "", "", "", null, null, null);

                string mensaje;
                if (bConversionWording) mensaje = StringTable.Get(20895);
                else mensaje = StringTable.Get(20934);
                try
                {
                    // The first log line is built the same way as in GenerarEWS, folder text
                    // included.
                    string registro = StringTable.Get(20716) + destinationTextBox.Text.Trim();
                    WriteToLogFile(registro);
                    if (bConversionWording) WriteToLogFile(StringTable.Get(20755));
                    else WriteToLogFile(StringTable.Get(20810));
                }
                catch { }

                string carpetaDestino = destinationTextBox.Text.Trim();
                // A single sentence per case: one without a folder when
                // cb_SkipUserFolder is checked, otherwise one followed by the
                // trimmed destination folder.
                if (cb_SkipUserFolder.Checked) mensaje += StringTable.Get(27619);
                else mensaje += StringTable.Get(27785) + carpetaDestino;

                // Runs before any dialog, just as in the other two methods.
                ResetAfterSignInOrCopy();
                TopMostMessageBox.Show(mensaje, strProductName);
                if (bShowFollowUpMessage)
                {
                    if (bClientMode) mensaje = strClientProductName + StringTable.Get(21070);
                    else mensaje = StringTable.Get(21280);
                    DialogResult resultado = TopMostMessageBox.Show(mensaje, strProductName);
                }
                // The log file is opened last, after both dialogs, as in GenerarEWS.
                string fichero = strLogDirectory + StringTable.Get(21524);
                if (File.Exists(fichero))
                {
                    Process proceso = Process.Start(StringTable.Get(21553), fichero);
                }
            }
            catch (Exception excepcion)
            {
                // Shows the exception text and calls ResetAfterSignInOrCopy. Nothing
                // after the failing step runs.
                DialogResult resultado = MessageBox.Show(excepcion.Message);
                ResetAfterSignInOrCopy();
            }
        }
        #endregion Metodos
    }
}
