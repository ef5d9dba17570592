/*
 * Runs the final stages of an export and prepares IMAP targets, all on one Form whose controls and
 * fields carry the settings. WorkerlvThreadHTML and WorkerlvThreadLotusNotes each call
 * ReadFolderStructure with a mode number and then do the same closing steps: write log lines,
 * close the counter, show one or two top-most messages, and open the log file and output folder.
 * The HTML path also zips each processed folder and deletes a named subfolder inside it, while the
 * Lotus path first opens a Domino session and may create a database from a template.
 * ConnectionImapRevision replaces whichever IMAP client is selected (Chilkat, Aspose or MailBee)
 * through its ref parameters, and ReadingCurrentStructureImapRevision then creates or deletes the
 * target folder on the client passed in.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Aspose.Email.Clients.Imap;

namespace QuadeRio
{
    public partial class Wizard : Form
    {
        /// <summary>
        /// Runs ReadFolderStructure in mode 26 on the path held in
        /// destinationTextBox.Text, then archives and cleans up the result. When
        /// bPerSubfolderMode is true or cb_RootFolder is
        /// checked, every top-level subfolder is handled on its own; otherwise the root path is
        /// handled once. Any exception outside the inner catches is shown as a message box and the
        /// counter is closed.
        /// </summary>
        private void WorkerlvThreadHTML()
        {
            try
            {
                ReadFolderStructure(26, null, null, destinationTextBox.Text, string.Empty, string.Empty, null, null, null);
                // The path is read here, before the archive steps, so the later "done" log line
                // names the folder that was processed.
                string FileStore = destinationTextBox.Text;

                try
                {
                    string path = destinationTextBox.Text;

                    // Both this test and the one further down must stay the same, because the log
                    // lines for the per-folder case are written only in the second block.
                    if (bPerSubfolderMode || cb_RootFolder.Checked)
                    {
                        // TopDirectoryOnly lists only the direct subfolders. Each one is zipped
                        // and cleaned on its own, and deeper folders go into their parent's
                        // archive.
                        String[] Dir = System.IO.Directory.GetDirectories(path,
                                                                       "*",
                                                                        System.IO.SearchOption.TopDirectoryOnly);

                        for (int i = 0; i < Dir.Length; i++)
                        {
                            // path is overwritten with the current subfolder. The delete step
                            // below appends to it again, so it must be reset here at the start of
                            // every pass.
                            path = Dir[i];

                            // Passing -1 and, before the delete, -2 signals the counter which
                            // phase is running; the counter's handling of these values is defined
                            // elsewhere.
                            SetCounterFileProcessed(-1);
                            bool zipped = false;

                            try
                            {
                                DateTime date1 = DateTime.Now;
                                // The timestamp runs from year to milliseconds as 17 digits with
                                // no separators. Archives made from the same folder in later runs
                                // therefore get different names and none overwrites an earlier
                                // one.
                                string date2 = date1.ToString("yyyyMMddHHmmssfff");
                                string zipName = StringTable.Get(23963) + date2 + "_Archive.zip";
                                String destDirName = path + @"\" + zipName;
                                // The zip file is written inside the folder it archives. Each step
                                // has its own empty catch; a failed zip leaves zipped false, and
                                // the deletion that follows is then skipped.
                                ZipArchive(path, destDirName);
                                zipped = true;
                            }
                            catch { }

                            try
                            {
                                // A looked-up subfolder name is appended to the current folder,
                                // and once the zip is written that subfolder is removed
                                // recursively. If it is missing, Directory.Delete throws and the
                                // empty catch skips it.
                                path = path + @"\" + StringTable.Get(24021);
                                SetCounterFileProcessed(-2);
                                if (zipped)
                                    Directory.Delete(path, true);
                            }
                            catch
                            {
                            }
                        }
                    }
                    else
                    {
                        bool zipped = false;
                        try
                        {
                            // In the single-folder case the archive is named and placed the same
                            // way, but directly in the root path from the text box.
                            string date2 = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                            string zipName = StringTable.Get(23963) + date2 + "_Archive.zip";
                            String destDirName = destinationTextBox.Text.ToString() + @"\" + zipName;
                            ZipArchive(destinationTextBox.Text.ToString(), destDirName);
                            zipped = true;
                        }
                        catch { }

                        try
                        {
                            // The same looked-up subfolder is removed from the root path once
                            // the zip is written. A missing folder is ignored by the catch.
                            path = destinationTextBox.Text.ToString() + @"\" + StringTable.Get(24021);
                            SetCounterFileProcessed(-2);
                            if (zipped)
                                Directory.Delete(path, true);
                        }
                        catch { }

                        try
                        {
                            // Logs the processed path followed by one of two messages, chosen by
                            // bConversionWording. This is written only in the
                            // single-folder branch.
                            WriteToLogFile(StringTable.Get(20716) + FileStore);
                            if (bConversionWording)
                            {
                                WriteToLogFile(StringTable.Get(20755));
                            }
                            else
                            {
                                WriteToLogFile(StringTable.Get(20810));
                            }
                        }
                        catch { }
                    }
                }
                catch
                {
                }

                String MessageTemp;
                // The same flag that chose the log message chooses the start of the user message.
                // The output path is then appended after a looked-up separator text.
                if (bConversionWording)
                {
                    MessageTemp = StringTable.Get(20895);
                }
                else
                {
                    MessageTemp = StringTable.Get(20934);
                }

                MessageTemp += StringTable.Get(21003) + destinationTextBox.Text.ToString();
                string outputFolder = destinationTextBox.Text.ToString();

                // In the per-folder case the flag-dependent log line is written here instead,
                // without the path line that the single-folder branch writes.
                if (bPerSubfolderMode || cb_RootFolder.Checked)
                {
                    try
                    {
                        if (bConversionWording)
                        {
                            WriteToLogFile(StringTable.Get(20755));
                        }
                        else
                        {
                            WriteToLogFile(StringTable.Get(20810));
                        }
                    }
                    catch { }
                }

                // The counter is closed before the modal message box, so it is gone while the user
                // reads the result.
                CounterClose();

                TopMostMessageBox.Show(MessageTemp, strProductName);

                // When bShowFollowUpMessage is set, a second message follows. If
                // bClientMode is true, that message starts with
                // strClientProductName; otherwise a fixed looked-up text is shown.
                if (bShowFollowUpMessage)
                {
                    if (bClientMode)
                    {
                        MessageTemp = strClientProductName + StringTable.Get(21070);
                    }
                    else
                    {
                        MessageTemp = StringTable.Get(21280);
                    }
                    TopMostMessageBox.Show(MessageTemp, strProductName);
                }

                // The log file path is the folder in strLogDirectory joined with
                // a looked-up file name. It is passed to Process.Start only if the file exists, so
                // no process is started for a missing log.
                string logFile = strLogDirectory + StringTable.Get(21524);
                if (File.Exists(logFile))
                {
                    Process.Start(StringTable.Get(21553), logFile);
                }
                // The output folder is the same text-box path that was processed. It is opened
                // in Explorer, as the summaries do.
                if (Directory.Exists(outputFolder))
                {
                    Process.Start("explorer.exe", "\"" + outputFolder + "\"");
                }
            }
            catch (Exception exMainWizardWorker)
            {
                // Any error that escapes the inner catches ends the run: its message is shown and
                // the counter is closed, so the progress display does not stay open.
                DialogResult userResult = MessageBox.Show(exMainWizardWorker.Message);

                CounterClose();
            }
        }

        /// <summary>
        /// Opens a Lotus Notes session and, unless cb_RootFolder is checked,
        /// creates a target database from a version-specific template. It then runs
        /// ReadFolderStructure in mode 10 and reports the result the same way the HTML worker does.
        /// A failed session or failed database creation shows a message, closes the counter and
        /// returns early.
        /// </summary>
        private void WorkerlvThreadLotusNotes()
        {
            try
            {
                #region Code to account Lotus
                // Cleared first, so if the session fails the version field holds no value left
                // over from an earlier run.
                strTemplateName = string.Empty;

                String VersionLotus;
                try
                {
                    // The counter is opened before the session starts, which is why every early
                    // return below calls CounterClose.
                    CounterOpen(-1);

                    notesSession = new Domino.NotesSessionClass();

                    notesSession.Initialize("");

                    // The version text is reduced to a short code. For example, "Release 8.5.3"
                    // becomes "8.5.3", Substring(0, 3) gives "8.5", and removing spaces and dots
                    // leaves "85".
                    VersionLotus = notesSession.NotesVersion;

                    VersionLotus = VersionLotus.Replace("Release ", "");
                    strTemplateName = VersionLotus.Substring(0, 3);
                    if (strTemplateName.Length > 0)
                    {
                        strTemplateName = strTemplateName.Replace(" ", "");
                        strTemplateName = strTemplateName.Replace(".", "");
                    }

                }
                catch
                {
                    // Any failure while creating or initializing the session lands here, so the
                    // user is told to check the password and the worker stops.
                    String MessageTemp = "it did not create a session with Lotus-Notes" + "\n" + "Pay attention if the password is correct and correct errors after";

                    TopMostMessageBox.Show(MessageTemp, strProductName, MessageBoxButtons.OK);
                    CounterClose();
                    return;

                }

                Domino.NotesDatabase nsourceDb = null;

                try
                {
                    // Both database fields are reset before a new target is created. When the
                    // checkbox is checked they stay null for the whole run.
                    Note_DominoViewEntry = null;
                    targetNotesDatabase = null;

                    if (!cb_RootFolder.Checked)
                    {
                        String nTargetFilePath = destinationTextBox.Text;
                        // The template name includes the version code. With code "85" the name is
                        // eRaserContainer_85.ntf, so each Notes release needs its own template
                        // file.
                        String NTemplateUsed = @"eRaserContainer_" + strTemplateName + ".ntf";

                        nsourceDb = notesSession.GetDatabase("", NTemplateUsed, true);

                        // A new database is created at the path in the text box and inherits the
                        // template design. It is then given an ACL entry that grants Anonymous
                        // reader access.
                        targetNotesDatabase = nsourceDb.CreateFromTemplate("", nTargetFilePath, true, 0);
                        targetNotesDatabase.GrantAccess("Anonymous", Domino.ACLLEVEL.ACLLEVEL_READER);
                    }
                }
                catch
                {
                    // If the template cannot be opened or the database cannot be created, a
                    // looked-up message is shown and the worker returns before any folders are
                    // read.
                    String MessageTemp = StringTable.Get(24221);

                    TopMostMessageBox.Show(MessageTemp, strProductName, MessageBoxButtons.OK);
                    CounterClose();
                    return;
                }

                // The session and target database fields are set only while this call runs. They
                // are released right after it.
                ReadFolderStructure(10, null, null, destinationTextBox.Text, string.Empty, string.Empty, null, null, null);

                Note_DominoViewEntry = null;
                targetNotesDatabase = null;
                notesSession = null;

                #endregion

                String MessageText;
                if (bConversionWording)
                {
                    MessageText = StringTable.Get(20895);
                }
                else
                {
                    MessageText = StringTable.Get(20934);
                }

                string FileStore = destinationTextBox.Text.Trim();
                // The message ends with the trimmed target path. The HTML worker uses the
                // untrimmed text at this point.
                MessageText += StringTable.Get(21003) + FileStore;

                try
                {
                    WriteToLogFile(StringTable.Get(20716) + destinationTextBox.Text.Trim());
                    if (bConversionWording)
                    {
                        WriteToLogFile(StringTable.Get(20755));
                    }
                    else
                    {
                        WriteToLogFile(StringTable.Get(20810));
                    }
                }
                catch { }

                // When the box is unchecked, the text box holds a database file path, so the
                // folder is derived from it. For example, "C:\Out\box.nsf" becomes "C:\Out\",
                // keeping the trailing backslash. If the path has no backslash, no folder is
                // derived and none is opened.
                string outputFolder = string.Empty;
                if (!cb_RootFolder.Checked)
                {
                    int index = destinationTextBox.Text.LastIndexOf('\\');
                    if (index != -1)
                    {
                        outputFolder = destinationTextBox.Text.Remove(index + 1);
                    }
                }
                else
                {
                    // When the box is checked, the text box already holds a folder and is used as
                    // it is.
                    outputFolder = destinationTextBox.Text;
                }

                // The closing steps match WorkerlvThreadHTML: close the counter, show the result,
                // show the optional second message, then open the log and the folder.
                CounterClose();
                TopMostMessageBox.Show(MessageText, strProductName);

                if (bShowFollowUpMessage)
                {
                    if (bClientMode)
                    {
                        MessageText = strClientProductName + StringTable.Get(21070);
                    }
                    else
                    {
                        MessageText = StringTable.Get(21280);
                    }
                    TopMostMessageBox.Show(MessageText, strProductName);
                }

                string logFile = strLogDirectory + StringTable.Get(21524);
                if (File.Exists(logFile))
                {
                    Process.Start(StringTable.Get(21553), logFile);
                }
                if (Directory.Exists(outputFolder))
                {
                    Process.Start("explorer.exe", "\"" + outputFolder + "\"");
                }
            }
            catch (Exception exMainWizardWorker)
            {
                // The exception text is shown and the counter closed, so an unexpected failure
                // after CounterOpen does not leave the progress display open.
                DialogResult userResult = MessageBox.Show(exMainWizardWorker.Message);
                CounterClose();
            }
        }

        /// <summary>
        /// Replaces the selected IMAP client with a fresh, logged-in one and prepares the target
        /// folder. The new client is returned to the caller through the matching ref parameter.
        /// Chilkat is used when cb_UseChilkat is checked; otherwise Aspose is
        /// used when intTargetClientType is 0, and MailBee for any other value.
        /// </summary>
        private bool ConnectionImapRevision(ref Chilkat.Imap imap, ref ImapClient imapClient, ref MailBee.ImapMail.Imap imapMailBee)
        {

            // Kill the connection to create a new one
            try
            {

                // Tearing down the old client uses the same selection rules as creating the new
                // one. All errors are swallowed, so a client that is null or already closed does
                // not block the reconnect.
                if (cb_UseChilkat.Checked == true)
                {
                    try
                    {
                        imap.Disconnect();
                    }
                    catch
                    {
                    }
                }
                else
                {
                    if (intTargetClientType == 0)
                    {
                        imapClient.Dispose();
                    }
                    else
                    {
                        bool result = imapMailBee.Disconnect();
                    }
                }
            }
            catch
            {
            }
            try
            {

                #region Code to account Imap

                if (cb_UseChilkat.Checked == true)
                {

                    try
                    {
                        // The Chilkat object is created and unlocked inside its own try. If
                        // construction fails, the user is told and false is returned before any
                        // connect is attempted.
                        imap = new Chilkat.Imap();
                        bool Success = imap.UnlockComponent("Anything for 30-day trial");
                    }
                    catch
                    {
                        MessageBoxButtons buttons = MessageBoxButtons.OK;

                        DialogResult result = MessageBox.Show("It did not create a CHILKAT IMAP SESSION with Server", strProductName, buttons, MessageBoxIcon.Stop);
                        return false;
                    }

                    // SSL is always on for Chilkat, and the port and host come from
                    // intTargetPort and strTargetHost.
                    imap.Ssl = true;
                    imap.Port = intTargetPort;
                    bool success = imap.Connect(strTargetHost);
                    bool success1 = true;
                    if (success != true)
                    {
                        return true;
                    }
                    // Folder work runs only after a successful login. A failed login falls through
                    // to the return false below.
                    success1 = imap.Login(strUserName_dest, strPassword_dest);
                    if (success1)
                    {
                        String DestinationFolder = destinationTextBox.Text.ToString();
                        // If either of these boxes is checked, the method only connects and leaves
                        // the folders untouched.
                        if (cb_RootFolder.Checked || DateChkBox.Checked)
                        {
                            return true;
                        }

                        try
                        {
                            // Unless cb_SkipUserFolder is checked, the root folder
                            // name is appended to the target. For example, with
                            // bDotSeparator set, target "Archive" and root
                            // "a.b" become "Archive a_b"; otherwise a looked-up separator joins
                            // the two.
                            if (!cb_SkipUserFolder.Checked)
                            {
                                String strRootFolder = emailusername;
                                if (bDotSeparator)
                                {
                                    strRootFolder = strRootFolder.Replace('.', '_');
                                    DestinationFolder = DestinationFolder + " " + strRootFolder;
                                }
                                else
                                {
                                    DestinationFolder = DestinationFolder + StringTable.Get(21650) + emailusername;
                                }
                            }

                            // For these three values of SelectedSource, the
                            // appended name is dropped and the plain text-box name is used again.
                            // Only deletion happens in this case; nothing is created.
                            if (SelectedSource == 21 || SelectedSource == 28 || SelectedSource == 31)
                            {
                                if (!cb_SkipUserFolder.Checked)
                                {
                                    DestinationFolder = destinationTextBox.Text.ToString();
                                }
                                else
                                {
                                    try
                                    {
                                        // When cb_SkipUserFolder is checked the
                                        // root name was never appended, so the delete targets the
                                        // plain text-box folder. Errors are ignored.
                                        imap.DeleteMailbox(DestinationFolder);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            else if (!cb_SkipUserFolder.Checked)
                            {
                                // In the normal case the combined folder name is created on the
                                // server.
                                imap.CreateMailbox(DestinationFolder);
                            }
                            else
                            {
                                try
                                {
                                    imap.DeleteMailbox(DestinationFolder);
                                }
                                catch
                                {
                                }
                            }
                            return true;
                        }
                        catch
                        {
                            return false;
                        }
                    }
                    // Reached only when login fails on the Chilkat path.
                    return false;
                }

                String TargetFolder = destinationTextBox.Text.ToString();

                if (intTargetClientType == 0)
                {
                    // Aspose connects with host, port, user and password, using a 400000 ms (400
                    // second) timeout and automatic security negotiation. An exception here
                    // reaches the outer catch and returns false.
                    imapClient = new ImapClient(strTargetHost, intTargetPort, strUserName_dest, strPassword_dest);
                    imapClient.Timeout = 400000;
                    imapClient.SecurityOptions = Aspose.Email.Clients.SecurityOptions.Auto;

                    // As on the Chilkat path, checking either box stops the method after
                    // connecting.
                    if (cb_RootFolder.Checked || DateChkBox.Checked)
                    {
                        return true;
                    }

                    try
                    {
                        if (!cb_SkipUserFolder.Checked)
                        {
                            String strRootFolder = emailusername;
                            if (bDotSeparator)
                            {
                                strRootFolder = strRootFolder.Replace('.', '_');
                                TargetFolder = TargetFolder + " " + strRootFolder;
                            }
                            else
                            {
                                TargetFolder = TargetFolder + StringTable.Get(21650) + emailusername;
                            }
                        }

                        if (SelectedSource == 21 || SelectedSource == 28 || SelectedSource == 31)
                        {
                            if (!cb_SkipUserFolder.Checked)
                            {
                                TargetFolder = destinationTextBox.Text.ToString();
                            }
                            else
                            {
                                try
                                {
                                    imapClient.DeleteFolder(TargetFolder);
                                }
                                catch
                                {
                                }
                            }
                        }
                        else if (!cb_SkipUserFolder.Checked)
                        {
                            // ExistFolder is checked first, so an existing target folder is reused
                            // rather than created again.
                            if (!imapClient.ExistFolder(TargetFolder))
                            {
                                imapClient.CreateFolder(TargetFolder);
                            }
                        }
                        else
                        {
                            try
                            {
                                imapClient.DeleteFolder(TargetFolder);
                            }
                            catch
                            {
                            }
                        }
                    }
                    catch
                    {
                    }
                    return true;
                }

                try
                {
                    imapMailBee = new MailBee.ImapMail.Imap();
                    // The && chain stops at the first false. A failed connect or login, or either
                    // box checked, skips all folder work, and the method still returns true at its
                    // end.
                    if (imapMailBee.Connect(strTargetHost, intTargetPort)
                        && imapMailBee.Login(strUserName_dest, strPassword_dest)
                        && !cb_RootFolder.Checked
                        && !DateChkBox.Checked)
                    {
                        if (!cb_SkipUserFolder.Checked)
                        {
                            String strRootFolder = emailusername;
                            if (bDotSeparator)
                            {
                                strRootFolder = strRootFolder.Replace('.', '_');
                                TargetFolder = TargetFolder + " " + strRootFolder;
                            }
                            else
                            {
                                TargetFolder = TargetFolder + StringTable.Get(21650) + emailusername;
                            }
                        }

                        if (SelectedSource == 21 || SelectedSource == 28 || SelectedSource == 31)
                        {
                            if (!cb_SkipUserFolder.Checked)
                            {
                                TargetFolder = destinationTextBox.Text.ToString();
                            }
                            else
                            {
                                try
                                {
                                    imapMailBee.DeleteFolder(TargetFolder);
                                }
                                catch
                                {
                                }
                            }
                        }
                        else if (!cb_SkipUserFolder.Checked)
                        {
                            // A listing that returns no entries for the target name is taken to
                            // mean the folder does not exist, and only then is it created.
                            MailBee.ImapMail.FolderCollection folders = imapMailBee.DownloadFolders(false, null, TargetFolder);
                            if (folders.Count == 0)
                            {
                                imapMailBee.CreateFolder(TargetFolder);
                            }
                        }
                        else
                        {
                            try
                            {
                                imapMailBee.DeleteFolder(TargetFolder);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                catch
                {
                    // Any MailBee error, including a failed create, makes the method return false.
                    return false;
                }

                #endregion

            }
            catch (Exception)
            {

                return false;
            }
            // Reached after the Aspose-independent MailBee branch, whether or not its folder work
            // ran.
            return true;

        }

        /// <summary>
        /// Creates or deletes the plain text-box folder on the client chosen by the same rules as
        /// ConnectionImapRevision. It expects the passed clients to be connected already, such as
        /// those that method assigns. Unlike the connect method, it never appends the root folder
        /// name.
        /// </summary>
        private bool ReadingCurrentStructureImapRevision(Chilkat.Imap imap, ImapClient imapClient, MailBee.ImapMail.Imap imapMailBee)
        {

            try
            {
                String DestinationFolder = destinationTextBox.Text.ToString();

                if (cb_UseChilkat.Checked)
                {
                    // When cb_SkipUserFolder is unchecked, the folder is created;
                    // when it is checked, the folder is deleted and any delete error is ignored.
                    if (!cb_SkipUserFolder.Checked)
                    {
                        imap.CreateMailbox(DestinationFolder);
                    }
                    else
                    {
                        try
                        {
                            imap.DeleteMailbox(DestinationFolder);
                        }
                        catch
                        {
                        }
                    }
                }
                else if (intTargetClientType == 0)
                {
                    if (!cb_SkipUserFolder.Checked)
                    {
                        // The existence check avoids creating a folder that Aspose already
                        // reports.
                        if (!imapClient.ExistFolder(DestinationFolder))
                        {
                            imapClient.CreateFolder(DestinationFolder);
                        }
                    }
                    else
                    {
                        try
                        {
                            imapClient.DeleteFolder(DestinationFolder);
                        }
                        catch
                        {
                        }
                    }
                }
                else if (!cb_SkipUserFolder.Checked)
                {
                    // As on the connect path, an empty listing for the name leads to creation.
                    MailBee.ImapMail.FolderCollection folders = imapMailBee.DownloadFolders(false, null, DestinationFolder);
                    if (folders.Count == 0)
                    {
                        imapMailBee.CreateFolder(DestinationFolder);
                    }
                }
                else
                {
                    try
                    {
                        imapMailBee.DeleteFolder(DestinationFolder);
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
                // A failed create, or a null client for the selected library, ends up here and
                // returns false. Failed deletes are already swallowed by their own catches.
                return false;
            }
            return true;

        }

    }
}
