/*
 * Rebuilds the folder layout of one or more source IMAP accounts inside a chosen target, then
 * walks each folder's messages to count, filter or delete them. ReadFolderStructure first hands
 * some source types to other variants. Otherwise it opens one source client, MailBee or Aspose by
 * intSourceClientType, and loops once over ListSelectedPath. In root-folder mode the first path
 * segment picks the account, and each new account gets a fresh target container and a reconnected
 * source. Each path is recreated segment by segment, using PrepareTargetFolderName,
 * GetTargetFolderPart, ChilkatMailboxListed and the retry helpers, before the folder named in
 * ListSelectedTags is selected and processed. Method and helpers share wizard fields such as
 * strFileName, strPassword, IsFlagError, bDotSeparator, MBOX_Path and objMStorageWriter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace QuadeRio
{
    public partial class Wizard : Form
    {
        /// <summary>
        /// Runs the whole job for the current selection: optional routing to another variant, one
        /// source connection, then one pass over ListSelectedPath in which each path gets a target
        /// folder and its messages are walked. folderInfo_Write, folderPath and strCurrentFolder
        /// are overwritten as working variables, so the caller's values only seed the first
        /// account. The three target clients are value parameters, so reconnects made here replace
        /// only these local copies. Any exception not caught inside ends the method through the
        /// outer catch, which sets IsFlagError and shows the error text, and IsFlagError, once set,
        /// stops the loop before the next path.
        /// </summary>
        public void ReadFolderStructure(int iSavingType, Aspose.Email.Storage.Mbox.MboxrdStorageReader objMStorageReader, Aspose.Email.Storage.Pst.FolderInfo folderInfo_Write, string folderPath, string strTreePath, string strCurrentFolder, Aspose.Email.Clients.Imap.ImapClient clientImapTarget, Chilkat.Imap clientImapTargetChilkat, MailBee.ImapMail.Imap clientImapTargetX)
        {
            //Check POP3 folders
            if (this.bSourceTypeSelected && this.strSourceType == StringTable.Get(19742))
            {
                // When a source type is chosen and it matches string-table entry 19742, the POP3
                // variant receives every argument unchanged and this method returns without
                // opening an IMAP source.
                ReadFolderStructureUsingPOP3(
                    iSavingType,
                    objMStorageReader,
                    folderInfo_Write,
                    folderPath,
                    strTreePath,
                    strCurrentFolder,
                    clientImapTarget,
                    clientImapTargetChilkat,
                    clientImapTargetX
                    );
                return;
            }

            // These TYPE_OFFICE365 values hand the job to ReadFolderStructure_Office365. The test
            // runs only after the POP3 test, so a matching POP3 source never reaches it.
            if (this.TYPE_OFFICE365 == 5 || this.TYPE_OFFICE365 == 6 || this.TYPE_OFFICE365 == 41 || this.TYPE_OFFICE365 == 74 || this.TYPE_OFFICE365 == 75 || this.TYPE_OFFICE365 == 90)
            {
                ReadFolderStructure_Office365(
                    iSavingType,
                    objMStorageReader,
                    folderInfo_Write,
                    folderPath,
                    strTreePath,
                    strCurrentFolder,
                    clientImapTarget,
                    clientImapTargetChilkat,
                    clientImapTargetX
                    );
                return;
            }

            // Value 19 goes to the Mdaemon variant instead. Any other value falls through to the
            // generic IMAP handling below.
            if (this.TYPE_OFFICE365 == 19)
            {
                ReadFolderStructure_Mdaemon(
                    iSavingType,
                    objMStorageReader,
                    folderInfo_Write,
                    folderPath,
                    strTreePath,
                    strCurrentFolder,
                    clientImapTarget,
                    clientImapTargetChilkat,
                    clientImapTargetX
                    );
                return;
            }

            try
            {
                // Both progress counters start at zero so the display shows no figures left from
                // an earlier run.
                SetProgresss_publicvar(0);
                SetProgressValue_publicvar(0);

                //Varaible for imap client used for source connection
                Aspose.Email.Clients.Imap.ImapClient clientImap = null;
                // Only one of clientImap and xImap is created, chosen by intSourceClientType, and
                // the other stays null. Message processing tests xImap for null and the final
                // cleanup disposes whichever one exists, so both must start as null.
                MailBee.ImapMail.Imap xImap = null;

                //Connection for the source
                if (this.cb_RootFolder.Checked != true)
                {
                    // Outside root-folder mode strFileName already names the single source
                    // account, so it is announced and connected once here. In root-folder mode no
                    // connection is made yet, because the account is only known after a path's
                    // first segment has been matched inside the loop.
                    try
                    {
                        string UserName = StringTable.Get(32158) + strFileName;
                        WriteToLogFile(UserName);
                    }
                    catch
                    {
                    }

                    if (this.intSourceClientType == 1)
                    {
                        // With intSourceClientType 1 a MailBee client is built and logged in. On
                        // failure the user sees string-table message 32195 and the method returns
                        // before any target is touched.
                        xImap = CreateSourceMailBeeClient();

                        if (ConnectSourceMailBeeClient(xImap) == false)
                        {
                            string aa = StringTable.Get(32195);
                            Wizard.TopMostMessageBox.Show(aa, Msg_AppName);
                            return;
                        }
                    }
                    else
                    {
                        try
                        {
                            // Otherwise an Aspose client is constructed with the account
                            // credentials. A constructor failure is treated like a failed MailBee
                            // login and ends the run.
                            clientImap = CreateSourceImapClient();
                        }
                        catch
                        {
                            string aa = StringTable.Get(32195);
                            Wizard.TopMostMessageBox.Show(aa, Msg_AppName);
                            return;
                        }
                    }
                }

                // subFolderInfo_Write and subFolderPath hold the base of the current account: the
                // PST root, the user folder, the MBOX directory or the disk folder. Each selected
                // path restarts from them, so nested folders created for one path never become the
                // parent of the next path.
                Aspose.Email.Storage.Pst.FolderInfo subFolderInfo_Write = folderInfo_Write;
                string subFolderPath = folderPath;
                // lastServer names the account whose target and source connection were prepared
                // last, and a path from a different account triggers a fresh setup. subLastUser
                // does the same for the impersonated Exchange user, so mapping messages are
                // written once per change and not once per folder.
                string lastServer = String.Empty;
                string subLastUser = String.Empty;

                //
                //Loop each folder to save
                //

                for (int cnt = 0; cnt < ListSelectedPath.Count; cnt++)
                {
                    // Every path is processed inside this try. Its empty catch means an exception
                    // in one path silently moves on to the next.
                    try
                    {
                        if (this.cb_RootFolder.Checked == true)
                        {
                            // In root-folder mode the text before the first backslash names the
                            // account. For acct1\Inbox\Work the account is acct1, compared
                            // case-insensitively with pub_StructureFileNames. On a match
                            // strFileName and strPassword are taken from that entry and from the
                            // parallel pub_StructureFilePasswords list, which must keep the same
                            // order.
                            bool xMatchedFolder = false;
                            string eachX = this.ListSelectedPath[cnt];
                            int intLoc = eachX.IndexOf('\\');

                            if (intLoc != -1)
                            {
                                eachX = eachX.Substring(0, intLoc);

                                for (int i = 0; i < this.pub_StructureFileNames.Count; i++)
                                {
                                    if (string.Compare(eachX, this.pub_StructureFileNames[i], true) == 0)
                                    {
                                        xMatchedFolder = true;
                                        strFileName = eachX;
                                        strPassword = this.pub_StructureFilePasswords[i];
                                        break;
                                    }
                                }
                            }

                            // Paths without a backslash, and paths whose first segment is not a
                            // known account, are skipped entirely.
                            if (xMatchedFolder == false)
                                continue;

                            // Setup for a new account: progress is reset, the target container is
                            // prepared according to the saving type, and the source is reconnected
                            // with the new credentials. An account's paths are handled together
                            // only while they follow each other in ListSelectedPath. An account
                            // that comes back after another one is set up again.
                            if (strFileName != lastServer)
                            {
                                SetProgresss_publicvar(0);
                                SetProgressValue_publicvar(0);

                                try
                                {
                                    string UserName = StringTable.Get(32158) + strFileName;
                                    WriteToLogFile(UserName);
                                }
                                catch
                                {
                                }

                                // Each saving type prepares its own per-account container and sets
                                // the base that the folder walk below starts from.
                                switch (iSavingType)
                                {
                                    case 0:
                                        #region To write PST files

                                        // Any PST still open from the previous account is disposed
                                        // first, so its file is closed before the next one is
                                        // created.
                                        try
                                        {
                                            if (ObjTarget_PST != null)
                                                ObjTarget_PST.Dispose();
                                        }
                                        catch
                                        {
                                        }

                                        try
                                        {
                                            // The PST is named after the account inside the
                                            // trimmed output folder, for example acct1.pst. Its
                                            // display name joins dlgSourceFile.FileName and the
                                            // account name, and the Unicode format is requested at
                                            // creation.
                                            if (Directory.Exists(txtFolderPath.Text) == false)
                                            {
                                                DirectoryInfo tempDir2 = Directory.CreateDirectory(txtFolderPath.Text);
                                            }

                                            string strFilePath = txtFolderPath.Text.Trim() + "\\" + strFileName + ".pst";
                                            string PstDisplayName = dlgSourceFile.FileName + " - " + strFileName;
                                            ObjTarget_PST = Aspose.Email.Storage.Pst.PersonalStorage.Create(strFilePath, Aspose.Email.Storage.Pst.FileFormatVersion.Unicode);
                                            ObjTarget_PST.Store.ChangeDisplayName(PstDisplayName);
                                            // The working folder and the account base both point
                                            // at the new PST root now, so every folder of this
                                            // account is built below it.
                                            folderInfo_Write = ObjTarget_PST.RootFolder;
                                            subFolderInfo_Write = folderInfo_Write;
                                        }
                                        catch (Exception ex)
                                        {
                                            // A PST that cannot be created ends the whole run, not
                                            // just this account, after the error text is shown.
                                            IsFlagError = true;
                                            Wizard.TopMostMessageBox.Show(ex.Message, Msg_AppName, MessageBoxButtons.OK);
                                            return;
                                        }

                                        #endregion

                                        break;
                                    case 10:
                                        #region Save Messages in Lotus Notes

                                        // Notes target: the view fields are cleared, and the
                                        // template database named from strTemplateName is opened.
                                        // A new database for the account is created from it under
                                        // the output folder, and anonymous reader access is
                                        // granted. Note_DominoViewNotesDocument ends up holding
                                        // the created database.
                                        Domino.NotesDatabase ipdb = null;

                                        try
                                        {
                                            //Set member variable to null
                                            Note_DominoViewEntry = null;
                                            Note_DominoViewNotesDocument = null;

                                            if (!Directory.Exists(txtFolderPath.Text))
                                                Directory.CreateDirectory(txtFolderPath.Text);

                                            string strTempPath = txtFolderPath.Text.Trim() + "\\" + strFileName + StringTable.Get(36126);

                                            string strICM_DB_Path = StringTable.Get(951) + strTemplateName + StringTable.Get(24197);

                                            ipdb = ObjNotesSession.GetDatabase("", strICM_DB_Path, true);

                                            Note_DominoViewNotesDocument = ipdb.CreateFromTemplate("", strTempPath, true, 0);

                                            Note_DominoViewNotesDocument.GrantAccess("anonymous", Domino.ACLLEVEL.ACLLEVEL_READER);
                                        }
                                        catch
                                        {
                                            // Any Notes failure sets IsFlagError and returns,
                                            // ending the run.
                                            IsFlagError = true;
                                            string str33 = StringTable.Get(24221);
                                            Wizard.TopMostMessageBox.Show(str33, Msg_AppName, MessageBoxButtons.OK);
                                            return;
                                        }

                                        #endregion

                                        break;
                                    case 13:
                                        #region Create In IMAP Target

                                        //Check whether the user is mapped to a target account
                                        try
                                        {
                                            // When cb_CreateIcTop is both checked and visible, the
                                            // account is mapped to a target mailbox before any
                                            // folder is made. The lookup name is the account in
                                            // root-folder mode, or the only ListCIC_Folders entry
                                            // when exactly one exists. Otherwise it stays empty.
                                            if (this.cb_CreateIcTop.Checked == true && this.cb_CreateIcTop.Visible == true)
                                            {
                                                string strCIC_FolderName = string.Empty;

                                                try
                                                {
                                                    if (this.cb_RootFolder.Checked == true)
                                                        strCIC_FolderName = strFileName;
                                                    else
                                                        if (ListCIC_Folders.Count == 1)
                                                            strCIC_FolderName = ListCIC_Folders[0];
                                                }
                                                catch
                                                {
                                                }

                                                string strCIC_ICT_Name = string.Empty;

                                                try
                                                {
                                                    // The first ListCIC_Folders entry equal to the
                                                    // lookup name, ignoring case, selects the
                                                    // ListUserCriteria entry at the same index.
                                                    for (int CIC_4 = 0; CIC_4 < this.ListCIC_Folders.Count; CIC_4++)
                                                    {
                                                        try
                                                        {
                                                            if (string.Equals(strCIC_FolderName, this.ListCIC_Folders[CIC_4], StringComparison.OrdinalIgnoreCase))
                                                            {
                                                                strCIC_ICT_Name = this.ListUserCriteria[CIC_4];
                                                                break;
                                                            }
                                                        }
                                                        catch
                                                        {
                                                        }
                                                    }

                                                    // A mapping equal to string-table entry 2745 skips
                                                    // this path. Because continue leaves the switch and
                                                    // acts on the path loop, lastServer is not updated,
                                                    // and the next path of the same account repeats this
                                                    // setup.
                                                    if (strCIC_ICT_Name == StringTable.Get(2745))
                                                        continue;

                                                    try
                                                    {
                                                        bool boolAdded = false;
                                                        // The mapped name must appear in ListEmailAll_CIC.
                                                        // Its index also picks the ListEmailAllICM_Files
                                                        // entry, stored in tempEmailAll_ICM_DB_Path, which
                                                        // later reconnects pass as the second login
                                                        // argument. A name not in the list skips the path.
                                                        for (int CIC_5 = 0; CIC_5 < this.ListEmailAll_CIC.Count; CIC_5++)
                                                        {
                                                            if (strCIC_ICT_Name == this.ListEmailAll_CIC[CIC_5])
                                                            {
                                                                boolAdded = true;
                                                                strEmailAll_CIC = this.ListEmailAll_CIC[CIC_5];
                                                                tempEmailAll_ICM_DB_Path = this.ListEmailAllICM_Files[CIC_5];
                                                                break;
                                                            }
                                                        }

                                                        if (boolAdded == false)
                                                            continue;

                                                        // ConnectTarget receives the local client variables
                                                        // by reference, so a successful connect leaves the
                                                        // new clients in them for all later folder creation.
                                                        // A failed connect is logged and the path is
                                                        // skipped.
                                                        if (ConnectionImapRevision(ref clientImapTargetChilkat, ref clientImapTarget, ref clientImapTargetX) == false)
                                                        {
                                                            try
                                                            {
                                                                string strNotConnected = StringTable.Get(32430) + strCIC_ICT_Name + StringTable.Get(32551);
                                                                WriteToLogFile(strNotConnected);
                                                            }
                                                            catch
                                                            {
                                                            }
                                                            continue;
                                                        }

                                                        try
                                                        {
                                                            string strConnected = StringTable.Get(32582) + StringTable.Get(2917) + strEmailAll_CIC;
                                                            WriteToLogFile(strConnected);
                                                        }
                                                        catch
                                                        {
                                                        }

                                                        // Folder preparation on the newly connected target
                                                        // runs before the user folder is created below.
                                                        ReadingCurrentStructureImapRevision(clientImapTargetChilkat, clientImapTarget, clientImapTargetX);
                                                    }
                                                    catch (Exception exTarget)
                                                    {
                                                        // An exception during mapping or connecting is shown
                                                        // with the target name and the path is skipped. The
                                                        // surrounding empty catches only absorb errors
                                                        // outside this block.
                                                        string strTargetError = string.Concat(new string[] { StringTable.Get(32430), strCIC_ICT_Name, StringTable.Get(32623), StringTable.Get(32636), exTarget.Message, StringTable.Get(21916) });
                                                        MessageBox.Show(strTargetError, Msg_AppName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                                        continue;
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
                                        catch
                                        {
                                        }

                                        //Create folder now
                                        try
                                        {
                                            // The user folder sits below the text of
                                            // txtFolderPath. With bDotSeparator, dots in the
                                            // account name become underscores and separator entry
                                            // 21916 joins the parts, so a.b becomes a_b. Otherwise
                                            // entry 21650 joins the unchanged name.
                                            string tSelectedPath = txtFolderPath.Text.ToString();

                                            if (this.cb_SkipUserFolder.Checked == false)
                                            {
                                                string strUserFolder = strFileName;
                                                if (bDotSeparator)
                                                {
                                                    strUserFolder = strUserFolder.Replace('.', '_');
                                                    tSelectedPath = tSelectedPath + StringTable.Get(21916) + strUserFolder;
                                                }
                                                else
                                                    tSelectedPath = tSelectedPath + StringTable.Get(21650) + strFileName;
                                            }

                                            // Each client library creates the folder in its own
                                            // way. With cb_SkipUserFolder the code instead tries
                                            // to delete the mailbox named by the base text and
                                            // ignores any failure. It then clears the path so
                                            // later folders are made at the top level.
                                            if (this.cb_UseChilkat.Checked == true)
                                            {
                                                if (this.cb_SkipUserFolder.Checked == false)
                                                    clientImapTargetChilkat.CreateMailbox(tSelectedPath);
                                                else
                                                {
                                                    try
                                                    {
                                                        clientImapTargetChilkat.DeleteMailbox(tSelectedPath);
                                                    }
                                                    catch
                                                    {
                                                    }
                                                    tSelectedPath = string.Empty;
                                                }
                                            }
                                            else if (intTargetClientType == 0)
                                            {
                                                if (this.cb_SkipUserFolder.Checked == false)
                                                {
                                                    // The Aspose target checks that the folder exists
                                                    // before creating it. The Chilkat branch above calls
                                                    // CreateMailbox without a check.
                                                    if (!clientImapTarget.ExistFolder(tSelectedPath))
                                                        clientImapTarget.CreateFolder(tSelectedPath);
                                                }
                                                else
                                                {
                                                    try
                                                    {
                                                        clientImapTarget.DeleteFolder(tSelectedPath);
                                                    }
                                                    catch
                                                    {
                                                    }
                                                    tSelectedPath = string.Empty;
                                                }
                                            }
                                            else
                                            {
                                                if (this.cb_SkipUserFolder.Checked == false)
                                                {
                                                    // MailBee gets no existence test here. A folder
                                                    // listing for the exact name that returns nothing is
                                                    // taken to mean the folder is absent.
                                                    if (clientImapTargetX.DownloadFolders(false, (string)null, tSelectedPath).Count == 0)
                                                        clientImapTargetX.CreateFolder(tSelectedPath);
                                                }
                                                else
                                                {
                                                    try
                                                    {
                                                        clientImapTargetX.DeleteFolder(tSelectedPath);
                                                    }
                                                    catch
                                                    {
                                                    }
                                                    tSelectedPath = string.Empty;
                                                }
                                            }

                                            // The resulting name, or an empty string when
                                            // skipping, becomes the base for every path of this
                                            // account.
                                            folderPath = tSelectedPath;
                                            subFolderPath = folderPath;
                                        }
                                        catch
                                        {
                                            // Failing to create the user folder ends the whole
                                            // run.
                                            IsFlagError = true;
                                            string str33 = StringTable.Get(36135);
                                            Wizard.TopMostMessageBox.Show(str33, Msg_AppName, MessageBoxButtons.OK);
                                            return;
                                        }

                                        #endregion

                                        break;
                                    case 11:
                                    case 23:
                                        #region Create Microsoft Exchange Server Folder

                                        try
                                        {
                                            // Exchange target: the account folder name is the
                                            // output text plus separator entry 21650 plus the
                                            // account, or empty when skipping.
                                            // strExchangeRootFolder keeps this name so later paths
                                            // are prefixed with it.
                                            string strSubFolder1 = string.Empty;

                                            if (this.cb_SkipUserFolder.Checked == false)
                                                strSubFolder1 = txtFolderPath.Text.ToString() + StringTable.Get(21650) + strFileName;
                                            else
                                                strSubFolder1 = string.Empty;

                                            strExchangeRootFolder = strSubFolder1;

                                            Aspose.Email.Clients.Exchange.WebService.IEWSClient objClient = Client;
                                            string strParentUri = string.Empty;
                                            // The parent is the mailbox root URI when
                                            // cb_UseMailboxRoot is checked, and a fixed
                                            // string-table URI otherwise.
                                            if (this.cb_UseMailboxRoot.Checked == true)
                                                strParentUri = MailboxInfo.RootUri;
                                            else
                                                strParentUri = StringTable.Get(26946);

                                            // The account folder is only created when
                                            // impersonation is off or hidden and the user folder
                                            // is not skipped. With impersonation each mapped
                                            // user's own mailbox receives the folders, so no
                                            // shared account folder is made. In the other cases
                                            // objExchangeRootFolder keeps its earlier value.
                                            if (this.cb_ImpersonateUsers.Checked == false || this.cb_ImpersonateUsers.Visible == false)
                                                if (this.cb_SkipUserFolder.Checked == false)
                                                    objExchangeRootFolder = objClient.CreateFolder(strParentUri, strSubFolder1);
                                        }
                                        catch
                                        {
                                            // Any failure here ends the run.
                                            IsFlagError = true;
                                            string str33 = StringTable.Get(36135);
                                            Wizard.TopMostMessageBox.Show(str33, Msg_AppName, MessageBoxButtons.OK);
                                            return;
                                        }

                                        #endregion

                                        break;
                                    case 12:
                                        #region To write MBOX files

                                        // MBOX target: File.Create makes an empty file named after
                                        // the account, replacing an existing one. A sibling
                                        // directory with suffix entry 33468 is created for its
                                        // subfolders and becomes the base for this account.
                                        MBOX_Path = txtFolderPath.Text.Trim() + '\\' + strFileName;

                                        System.IO.FileStream fm = System.IO.File.Create(MBOX_Path);
                                        fm.Close();
                                        MBOX_Path = txtFolderPath.Text.Trim() + '\\' + strFileName + StringTable.Get(33468);

                                        if (!Directory.Exists(MBOX_Path))
                                        {
                                            DirectoryInfo di = System.IO.Directory.CreateDirectory(MBOX_Path);
                                        }

                                        folderPath = MBOX_Path;
                                        subFolderPath = folderPath;

                                        #endregion

                                        break;
                                    // Saving type 27 prepares nothing in a target. For this type
                                    // the message loops only delete at the source.
                                    case 27:
                                        break;
                                    default:
                                        {
                                            //Checking whether the folder exists in the targetted folder.
                                            //If not exit, creates a new

                                            string path1111 = txtFolderPath.Text.Trim() + '\\' + strFileName;
                                            // Other types use a plain directory named after the
                                            // account below the output folder, created if it is
                                            // missing.
                                            if (Directory.Exists(path1111) == false)
                                            {
                                                DirectoryInfo tempDir2 = Directory.CreateDirectory(path1111);
                                            }

                                            folderPath = path1111;
                                            subFolderPath = folderPath;
                                            break;
                                        }
                                }

                                //Connect the source with the current user
                                if (this.intSourceClientType == 1)
                                {
                                    // The source must be reconnected because strFileName and
                                    // strPassword now belong to the new account. On the first
                                    // account xImap is still null, so Disconnect throws and the
                                    // empty catch absorbs it before a new client is built.
                                    try
                                    {
                                        xImap.Disconnect();
                                    }
                                    catch
                                    {
                                    }

                                    xImap = CreateSourceMailBeeClient();

                                    if (ConnectSourceMailBeeClient(xImap) == false)
                                    {
                                        string aa = StringTable.Get(32195);
                                        Wizard.TopMostMessageBox.Show(aa, Msg_AppName);
                                        return;
                                    }
                                }
                                else
                                {
                                    // The Aspose client takes its credentials at construction, so
                                    // the old one is disposed and a new one is made for the
                                    // current account. A null clientImap on the first account only
                                    // raises an exception that is ignored.
                                    try
                                    {
                                        (clientImap as Aspose.Email.Clients.EmailClient).Dispose();
                                    }
                                    catch
                                    {
                                    }

                                    try
                                    {
                                        clientImap = CreateSourceImapClient();
                                    }
                                    catch
                                    {
                                        string aa = StringTable.Get(32195);
                                        Wizard.TopMostMessageBox.Show(aa, Msg_AppName);
                                        return;
                                    }
                                }

                                // lastServer changes only after both target and source are ready,
                                // so an early return leaves it on the previous account.
                                lastServer = strFileName;
                            }
                        }

                        // IsFlagError may have been set by a failed setup, by
                        // RecoverSourceMailBeeClient or by the user declining to reconnect. Once
                        // set, it stops all remaining paths.
                        if (IsFlagError == true)
                            break;

                        SetProgressValue_publicvar(0);

                        string strMapFolder = string.Empty;
                        Aspose.Email.Clients.Exchange.ExchangeFolderInfo objTargetFolder = null;

                        // An empty path skips both folder creation and message processing.
                        if (ListSelectedPath[cnt].Length > 0)
                        {
                            #region Impersonate the mapped Exchange user

                            // Impersonation applies only to Exchange types 11 and 23, with the
                            // checkbox checked and visible. The user is found with the same name
                            // matching used for IMAP targets. An ImpersonateUser failure is
                            // ignored, but GetMailboxInfo must succeed, because MailboxInfo
                            // supplies the standard folder URIs used below.
                            if (this.cb_ImpersonateUsers.Checked && this.cb_ImpersonateUsers.Visible && (iSavingType == 11 || iSavingType == 23))
                            {
                                try
                                {
                                    if (this.cb_RootFolder.Checked == true)
                                        strMapFolder = strFileName;
                                    else
                                        if (ListCIC_Folders.Count == 1)
                                            strMapFolder = ListCIC_Folders[0];
                                }
                                catch
                                {
                                }

                                string strMapUser = string.Empty;

                                try
                                {
                                    for (int intMap = 0; intMap < this.ListCIC_Folders.Count; intMap++)
                                    {
                                        try
                                        {
                                            if (string.Equals(strMapFolder, this.ListCIC_Folders[intMap], StringComparison.OrdinalIgnoreCase))
                                            {
                                                strMapUser = this.ListUserCriteria[intMap];
                                                break;
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }

                                    // A mapping equal to entry 2745 skips the path, as in the IMAP
                                    // setup.
                                    if (strMapUser == StringTable.Get(2745))
                                        continue;

                                    try
                                    {
                                        try
                                        {
                                            Client.ImpersonateUser(Aspose.Email.Clients.Exchange.WebService.ItemChoice.SmtpAddress, strMapUser);
                                        }
                                        catch
                                        {
                                        }

                                        MailboxInfo = Client.GetMailboxInfo(strMapUser);

                                        // Status lines are written only when the mapped user
                                        // differs from the previous path's user and is not empty.
                                        // Type 11 and type 23 use different wording.
                                        if (strMapUser != subLastUser)
                                        {
                                            if (strMapUser.Length > 0)
                                            {
                                                try
                                                {
                                                    string strMapMessage = StringTable.Get(32319) + StringTable.Get(2917) + strMapFolder;
                                                    WriteToLogFile(strMapMessage);

                                                    if (iSavingType == 11)
                                                        strMapMessage = StringTable.Get(32352) + StringTable.Get(2917) + strMapUser;
                                                    else
                                                        strMapMessage = StringTable.Get(32393) + StringTable.Get(2917) + strMapUser;
                                                    WriteToLogFile(strMapMessage);
                                                }
                                                catch
                                                {
                                                }
                                            }
                                            subLastUser = strMapUser;
                                        }
                                    }
                                    catch (Exception exMap)
                                    {
                                        // If the mapped user's mailbox cannot be reached, the
                                        // error is shown and the path is skipped.
                                        string strMapError = string.Concat(new string[] { StringTable.Get(36265), strMapUser, StringTable.Get(32623), StringTable.Get(32636), exMap.Message, StringTable.Get(21916) });
                                        MessageBox.Show(strMapError, Msg_AppName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                        continue;
                                    }
                                }
                                catch
                                {
                                }
                            }

                            #endregion

                            #region Create the folder in the target

                            try
                            {
                                string strSelectedFolder = ListSelectedPath[cnt];
                                try
                                {
                                    // The path is cut before the message count the tree adds.
                                    strSelectedFolder = FolderNameWithoutCount(strSelectedFolder);
                                }
                                catch
                                {
                                }

                                // With the folder filter and the sent-only option, a path goes on
                                // only when its lower-case text ends with one of two string-table
                                // entries. Every other path is skipped.
                                if (this.cb_FolderFilter.Checked && this.cb_SentOnly.Checked)
                                {
                                    string strLowerSelected = strSelectedFolder.ToLower();
                                    if (!strLowerSelected.EndsWith(StringTable.Get(29002)) && !strLowerSelected.EndsWith(StringTable.Get(29062)))
                                        continue;
                                }

                                // The working folder and path go back to the account base before
                                // this path's folders are built.
                                folderInfo_Write = subFolderInfo_Write;
                                folderPath = subFolderPath;
                                strCurrentFolder = strSelectedFolder;

                                //Remove the message counts from the folder name shown in the status
                                string strFolderStatus = strCurrentFolder;
                                // Each span from a marker to the next closing parenthesis is
                                // removed, repeating until no marker, or no ')' after it, remains.
                                // If a marker sits at index 5 and ')' at index 9, Remove(5, 5)
                                // deletes those five characters.
                                try
                                {
                                    while (true)
                                    {
                                        int intOpen = strFolderStatus.IndexOf(StringTable.Get(2730), 0);
                                        if (intOpen == -1)
                                            break;
                                        int intClose = strFolderStatus.IndexOf(')', intOpen);
                                        if (intClose == -1)
                                            break;
                                        strFolderStatus = strFolderStatus.Remove(intOpen, intClose - intOpen + 1);
                                    }
                                }
                                catch
                                {
                                }

                                // Long names keep only their last 40 characters behind a
                                // string-table prefix. A 55-character name loses its first 15.
                                if (strFolderStatus.Length > 40)
                                {
                                    strFolderStatus = strFolderStatus.Remove(0, strFolderStatus.Length - 40);
                                    strFolderStatus = StringTable.Get(2745) + strFolderStatus;
                                }
                                // strCurrentFolderStatus is a field, so the shortened name is
                                // available to code outside this method.
                                strCurrentFolderStatus = strFolderStatus;

                                // The first segment, the account or root name, is dropped, so
                                // acct1\Inbox\Work leaves Inbox\Work. A path with only one segment
                                // has no folder to create and is skipped. strCurrentFolder is
                                // shortened the same way just below.
                                string strRemainingPath = strSelectedFolder;
                                int intFirstSep = strRemainingPath.IndexOf('\\');
                                if (intFirstSep != -1)
                                    strRemainingPath = strRemainingPath.Remove(0, intFirstSep + 1);
                                else
                                    continue;

                                intFirstSep = strCurrentFolder.IndexOf('\\');
                                if (intFirstSep != -1)
                                    strCurrentFolder = strCurrentFolder.Remove(0, intFirstSep + 1);
                                else
                                    continue;

                                // intSep starts at a non-negative value only so the segment loops
                                // below run at least once. Each loop sets it from IndexOf before
                                // using it.
                                int intSep = 1;

                                if (iSavingType == 0)
                                {
                                    #region PST folders

                                    // PST walk: each segment loses its marker and is translated if
                                    // that option is on. It is then reused if it already exists
                                    // below the current folder, and created otherwise. The current
                                    // folder moves down one level per segment, so Inbox\Work
                                    // yields Work inside Inbox.
                                    while (intSep != -1)
                                    {
                                        intSep = strRemainingPath.IndexOf('\\');

                                        string strPstName = (intSep != -1) ? strRemainingPath.Substring(0, intSep) : strRemainingPath;
                                        try
                                        {
                                            strPstName = FolderNameWithoutCount(strPstName);
                                        }
                                        catch
                                        {
                                        }

                                        string strTranslatedPst = string.Empty;
                                        if (this.cb_TranslateFolders.Checked)
                                            strTranslatedPst = TranslateFolderName(ref strPstName);
                                        string strOriginalPst = strPstName;
                                        if (strTranslatedPst.Length > 0)
                                            strPstName = strTranslatedPst;

                                        Aspose.Email.Storage.Pst.FolderInfo objExistingPst = folderInfo_Write.GetSubFolder(strPstName, true);
                                        if (objExistingPst != null)
                                            folderInfo_Write = objExistingPst;
                                        else
                                        {
                                            // The folder kind is decided from the original,
                                            // untranslated lower-case name. Translation therefore
                                            // changes only the display name, not the container
                                            // class or the predefined slot.
                                            string strLowerPst = strOriginalPst.ToLower();

                                            Aspose.Email.Storage.Pst.StandardIpmFolder? predefinedFolder = null;
                                            if (strLowerPst.EndsWith(StringTable.Get(28965)))
                                                predefinedFolder = Aspose.Email.Storage.Pst.StandardIpmFolder.Inbox;
                                            else if (strLowerPst.EndsWith(StringTable.Get(28938)))
                                                predefinedFolder = Aspose.Email.Storage.Pst.StandardIpmFolder.DeletedItems;
                                            else if (strLowerPst.EndsWith(StringTable.Get(28989)))
                                                predefinedFolder = Aspose.Email.Storage.Pst.StandardIpmFolder.Drafts;
                                            else if (strLowerPst.EndsWith(StringTable.Get(29002)) || strLowerPst.EndsWith(StringTable.Get(29062)))
                                                predefinedFolder = Aspose.Email.Storage.Pst.StandardIpmFolder.SentItems;
                                            else if (strLowerPst.EndsWith(StringTable.Get(28976)))
                                                predefinedFolder = Aspose.Email.Storage.Pst.StandardIpmFolder.Outbox;

                                            // Two name endings get a container class from
                                            // string-table entries. Names that map to a standard
                                            // folder go through the predefined branch, and two
                                            // more endings get their own classes. Everything else
                                            // becomes a plain subfolder.
                                            if (strLowerPst.EndsWith(StringTable.Get(1106)))
                                                folderInfo_Write = folderInfo_Write.AddSubFolder(strPstName, StringTable.Get(32641));
                                            else if (strLowerPst.EndsWith(StringTable.Get(29034)))
                                                folderInfo_Write = folderInfo_Write.AddSubFolder(strPstName, StringTable.Get(32670));
                                            else if (predefinedFolder.HasValue)
                                            {
                                                // Casting to object makes this a reference
                                                // comparison, so a predefined folder is attempted
                                                // only when the current folder is the very root
                                                // instance held from creation. If creating it fails,
                                                // Deleted Items reuses the existing predefined
                                                // folder, while other kinds become ordinary
                                                // subfolders with class entry 32687.
                                                if ((object)folderInfo_Write == (object)ObjTarget_PST.RootFolder)
                                                {
                                                    try
                                                    {
                                                        folderInfo_Write = ObjTarget_PST.CreatePredefinedFolder(strPstName, predefinedFolder.Value);
                                                    }
                                                    catch
                                                    {
                                                        if (predefinedFolder.Value == Aspose.Email.Storage.Pst.StandardIpmFolder.DeletedItems)
                                                            folderInfo_Write = ObjTarget_PST.GetPredefinedFolder(Aspose.Email.Storage.Pst.StandardIpmFolder.DeletedItems);
                                                        else
                                                            folderInfo_Write = folderInfo_Write.AddSubFolder(strPstName, StringTable.Get(32687));
                                                    }
                                                }
                                                else
                                                    folderInfo_Write = folderInfo_Write.AddSubFolder(strPstName, StringTable.Get(32687));
                                            }
                                            else if (strLowerPst.EndsWith(StringTable.Get(238)))
                                                folderInfo_Write = folderInfo_Write.AddSubFolder(strPstName, StringTable.Get(32725));
                                            else if (strLowerPst.EndsWith(StringTable.Get(391)))
                                                folderInfo_Write = folderInfo_Write.AddSubFolder(strPstName, StringTable.Get(32756));
                                            else
                                                folderInfo_Write = folderInfo_Write.AddSubFolder(strPstName);
                                        }

                                        // The loop moves past the consumed segment. The last
                                        // segment leaves intSep at -1, which ends the loop.
                                        if (intSep != -1)
                                            strRemainingPath = strRemainingPath.Remove(0, intSep + 1);
                                    }

                                    #endregion
                                }
                                else if (iSavingType == 13)
                                {
                                    #region IMAP target folders

                                    // Target server type 21 gets a flat layout that keeps only the
                                    // last segment of the path, so Inbox\Work leaves Work. That
                                    // segment loses its marker and is trimmed, dot-replaced and
                                    // translated where set, then appended to folderPath with
                                    // separator entry 31138.
                                    if (TYPE_TARGET_SERVER == 21)
                                    {
                                        try
                                        {
                                            while (intSep != -1)
                                            {
                                                intSep = strRemainingPath.IndexOf('\\');
                                                if (intSep == -1)
                                                    break;
                                                strRemainingPath = strRemainingPath.Remove(0, intSep + 1);
                                            }

                                            try
                                            {
                                                strRemainingPath = FolderNameWithoutCount(strRemainingPath);
                                            }
                                            catch
                                            {
                                            }

                                            strRemainingPath = strRemainingPath.Trim();
                                            if (bDotSeparator)
                                                strRemainingPath = strRemainingPath.Replace('.', '_');

                                            string strTranslated21 = string.Empty;
                                            if (this.cb_TranslateFolders.Checked)
                                                strTranslated21 = TranslateFolderName(ref strRemainingPath);
                                            if (strTranslated21.Length > 0)
                                                strRemainingPath = strTranslated21;

                                            if (folderPath.Length == 0)
                                                folderPath = strRemainingPath;
                                            else
                                                folderPath = folderPath + StringTable.Get(31138) + strRemainingPath;

                                            // Each of ten string-table entries is replaced with
                                            // separator entry 31138. The whole name is then cut to
                                            // its first 20 characters and trimmed, so a
                                            // 26-character result keeps characters 0 to 19. The
                                            // folder is created once with whichever client is
                                            // active, and all errors are ignored.
                                            foreach (int intCharId in new int[] { 21650, 17579, 18751, 21916, 32779, 31135, 31942, 22503, 22515, 29599 })
                                                folderPath = folderPath.Replace(StringTable.Get(intCharId), StringTable.Get(31138));

                                            if (folderPath.Length > 20)
                                                folderPath = folderPath.Substring(0, 20);
                                            folderPath = folderPath.Trim();

                                            if (this.cb_UseChilkat.Checked)
                                                clientImapTargetChilkat.CreateMailbox(folderPath);
                                            else if (intTargetClientType == 0)
                                                clientImapTarget.CreateFolder(folderPath);
                                            else if (clientImapTargetX.DownloadFolders(false, (string)null, folderPath).Count == 0)
                                                clientImapTargetX.CreateFolder(folderPath);
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    else if (this.cb_UseChilkat.Checked)
                                    {
                                        // Chilkat walk: every segment except the last is
                                        // normalised by PrepareTargetFolderName and joined by
                                        // GetTargetFolderPart. A listing plus ChilkatMailboxListed
                                        // decides whether the mailbox exists. If it does not and
                                        // CreateMailbox returns false, the segment is attached to
                                        // the previous path with entry 32866 when bDotSeparator is
                                        // set, or with an underscore otherwise. With parent acct1,
                                        // a refused Inbox becomes acct1_Inbox.
                                        while (intSep != -1)
                                        {
                                            intSep = strRemainingPath.IndexOf('\\');
                                            if (intSep != -1)
                                            {
                                                string strChilkatName = PrepareTargetFolderName(strRemainingPath.Substring(0, intSep));
                                                string strChilkatPart = GetTargetFolderPart(folderPath, strChilkatName);

                                                try
                                                {
                                                    Chilkat.Mailboxes boxes = clientImapTargetChilkat.ListMailboxes(folderPath + strChilkatPart, StringTable.Get(21647));
                                                    if (ChilkatMailboxListed(clientImapTargetChilkat, boxes, folderPath + strChilkatPart) == false)
                                                    {
                                                        string strPreviousPath = folderPath;
                                                        folderPath += strChilkatPart;
                                                        try
                                                        {
                                                            folderPath = folderPath.Trim();
                                                            if (clientImapTargetChilkat.CreateMailbox(folderPath) == false)
                                                            {
                                                                try
                                                                {
                                                                    folderPath = strPreviousPath;
                                                                    if (bDotSeparator)
                                                                        folderPath = folderPath + StringTable.Get(32866) + strChilkatName;
                                                                    else
                                                                        folderPath = folderPath + '_' + strChilkatName;
                                                                    folderPath = folderPath.Trim();

                                                                    boxes = clientImapTargetChilkat.ListMailboxes(folderPath, StringTable.Get(21647));
                                                                    if (ChilkatMailboxListed(clientImapTargetChilkat, boxes, folderPath) == false)
                                                                        clientImapTargetChilkat.CreateMailbox(folderPath);
                                                                }
                                                                catch
                                                                {
                                                                }
                                                            }
                                                        }
                                                        catch
                                                        {
                                                        }
                                                    }
                                                    else
                                                        folderPath += strChilkatPart;
                                                }
                                                catch
                                                {
                                                    // When listing or creating throws, the part is still
                                                    // appended, so deeper segments keep a consistent
                                                    // path even though this level may not exist.
                                                    folderPath += strChilkatPart;
                                                }

                                                strRemainingPath = strRemainingPath.Remove(0, intSep + 1);
                                            }
                                            else
                                            {
                                                // The last segment follows the same rules, with two
                                                // additions: an inbox-prefixed variant for top-level
                                                // names, and a reconnect once every other attempt
                                                // has failed.
                                                string strChilkatLast = PrepareTargetFolderName(strRemainingPath);
                                                string strChilkatLastPart = GetTargetFolderPart(folderPath, strChilkatLast);

                                                try
                                                {
                                                    Chilkat.Mailboxes lastBoxes;

                                                    if (this.cb_SkipUserFolder.Checked)
                                                    {
                                                        try
                                                        {
                                                            // With the user folder skipped and nothing above it,
                                                            // server types 18 and 27 try the name with prefix
                                                            // entry 36382. If any mailbox comes back for that
                                                            // pattern, the prefixed name is used instead.
                                                            if (folderPath.Length == 0 && (TYPE_TARGET_SERVER == 18 || TYPE_TARGET_SERVER == 27))
                                                            {
                                                                string strInboxPart = StringTable.Get(36382) + strChilkatLastPart;
                                                                try
                                                                {
                                                                    lastBoxes = clientImapTargetChilkat.ListMailboxes(folderPath + strInboxPart, StringTable.Get(21647));
                                                                    if (lastBoxes.Count > 0)
                                                                        strChilkatLastPart = strInboxPart;
                                                                }
                                                                catch
                                                                {
                                                                }
                                                            }
                                                        }
                                                        catch
                                                        {
                                                        }
                                                    }

                                                    lastBoxes = clientImapTargetChilkat.ListMailboxes(folderPath + strChilkatLastPart, StringTable.Get(21647));
                                                    if (ChilkatMailboxListed(clientImapTargetChilkat, lastBoxes, folderPath + strChilkatLastPart) == false)
                                                    {
                                                        string strPreviousPath = folderPath;
                                                        folderPath += strChilkatLastPart;
                                                        try
                                                        {
                                                            folderPath = folderPath.Trim();
                                                            if (clientImapTargetChilkat.CreateMailbox(folderPath) == false)
                                                            {
                                                                try
                                                                {
                                                                    folderPath = strPreviousPath;
                                                                    if (bDotSeparator)
                                                                        folderPath = folderPath + StringTable.Get(32866) + strChilkatLast;
                                                                    else
                                                                        folderPath = folderPath + '_' + strChilkatLast;
                                                                    folderPath = folderPath.Trim();

                                                                    lastBoxes = clientImapTargetChilkat.ListMailboxes(folderPath, StringTable.Get(21647));
                                                                    bool bListed = false;
                                                                    if (lastBoxes != null)
                                                                        bListed = ChilkatMailboxListed(clientImapTargetChilkat, lastBoxes, folderPath);

                                                                    if (bListed == false)
                                                                    {
                                                                        // When even the underscore or entry 32866 variant
                                                                        // cannot be created, the target is reconnected to
                                                                        // strTargetHost with strEmailAll_CIC and
                                                                        // tempEmailAll_ICM_DB_Path. The path is then rebuilt
                                                                        // from subFolderPath: separator 21650 becomes 31138,
                                                                        // the account base is removed, and the first
                                                                        // remaining character is dropped. The rest is joined
                                                                        // to subFolderPath with 21650 for one last
                                                                        // CreateMailbox.
                                                                        if (clientImapTargetChilkat.CreateMailbox(folderPath) == false)
                                                                        {
                                                                            try
                                                                            {
                                                                                clientImapTargetChilkat.Disconnect();
                                                                            }
                                                                            catch
                                                                            {
                                                                            }

                                                                            try
                                                                            {
                                                                                if (clientImapTargetChilkat.Connect(strTargetHost))
                                                                                    clientImapTargetChilkat.Login(strEmailAll_CIC, tempEmailAll_ICM_DB_Path);
                                                                            }
                                                                            catch
                                                                            {
                                                                            }

                                                                            folderPath = folderPath.Replace(StringTable.Get(21650), StringTable.Get(31138));
                                                                            folderPath = folderPath.Replace(subFolderPath, "");
                                                                            folderPath = folderPath.Remove(0, 1);
                                                                            folderPath = subFolderPath + StringTable.Get(21650) + folderPath;
                                                                            clientImapTargetChilkat.CreateMailbox(folderPath);
                                                                        }
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                }
                                                            }
                                                        }
                                                        catch
                                                        {
                                                        }
                                                    }
                                                    else
                                                        folderPath += strChilkatLastPart;
                                                }
                                                catch
                                                {
                                                    folderPath += strChilkatLastPart;
                                                }
                                                // The last segment has been handled, so the walk
                                                // ends here.
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A disconnected MailBee target is replaced by a new
                                        // client logged in to strTargetHost on intTargetPort. Only
                                        // this method's copy of clientImapTargetX changes, and any
                                        // failure is ignored, so the calls that follow fail into
                                        // their own catches.
                                        if (intTargetClientType == 1)
                                        {
                                            try
                                            {
                                                if (!clientImapTargetX.IsConnected)
                                                {
                                                    try
                                                    {
                                                        clientImapTargetX = new MailBee.ImapMail.Imap();
                                                        if (clientImapTargetX.Connect(strTargetHost, intTargetPort))
                                                            clientImapTargetX.Login(strEmailAll_CIC, tempEmailAll_ICM_DB_Path);
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                            }
                                            catch
                                            {
                                            }
                                        }

                                        // Aspose and MailBee walk: intermediate segments are named
                                        // as in the Chilkat branch. Aspose checks ExistFolder,
                                        // while MailBee treats an empty listing as absent. A
                                        // creation error goes to RetryAsposeTargetFolder or
                                        // RetryMailBeeTargetFolder, which may rewrite folderPath
                                        // through its ref parameter.
                                        while (intSep != -1)
                                        {
                                            intSep = strRemainingPath.IndexOf('\\');
                                            if (intSep != -1)
                                            {
                                                string strImapName = PrepareTargetFolderName(strRemainingPath.Substring(0, intSep));
                                                string strImapPart = GetTargetFolderPart(folderPath, strImapName);

                                                try
                                                {
                                                    if (intTargetClientType == 0)
                                                    {
                                                        if (!clientImapTarget.ExistFolder(folderPath + strImapPart))
                                                        {
                                                            folderPath += strImapPart;
                                                            try
                                                            {
                                                                folderPath = folderPath.Trim();
                                                                clientImapTarget.CreateFolder(folderPath);
                                                            }
                                                            catch (Exception exCreate)
                                                            {
                                                                RetryAsposeTargetFolder(clientImapTarget, exCreate, ref folderPath);
                                                            }
                                                        }
                                                        else
                                                            folderPath += strImapPart;
                                                    }
                                                    else
                                                    {
                                                        if (clientImapTargetX.DownloadFolders(false, (string)null, folderPath + strImapPart).Count == 0)
                                                        {
                                                            folderPath += strImapPart;
                                                            try
                                                            {
                                                                folderPath = folderPath.Trim();
                                                                clientImapTargetX.CreateFolder(folderPath);
                                                            }
                                                            catch (Exception exCreate)
                                                            {
                                                                RetryMailBeeTargetFolder(clientImapTargetX, exCreate, ref folderPath);
                                                            }
                                                        }
                                                        else
                                                            folderPath += strImapPart;
                                                    }
                                                }
                                                catch
                                                {
                                                    // Any other exception still appends the part, so the
                                                    // path stays aligned with the source depth.
                                                    folderPath += strImapPart;
                                                }

                                                strRemainingPath = strRemainingPath.Remove(0, intSep + 1);
                                            }
                                            else
                                            {
                                                string strImapLast = PrepareTargetFolderName(strRemainingPath);
                                                string strImapLastPart = GetTargetFolderPart(folderPath, strImapLast);

                                                try
                                                {
                                                    if (intTargetClientType == 0)
                                                    {
                                                        // On server types 18 and 27 with the user folder
                                                        // skipped, a top-level name is first tried under
                                                        // prefix entry 36382. The prefixed name is kept if
                                                        // that folder already exists.
                                                        if (this.cb_SkipUserFolder.Checked)
                                                        {
                                                            try
                                                            {
                                                                if (folderPath.Length == 0 && (TYPE_TARGET_SERVER == 18 || TYPE_TARGET_SERVER == 27))
                                                                {
                                                                    string strInboxPart = StringTable.Get(36382) + strImapLastPart;
                                                                    try
                                                                    {
                                                                        if (clientImapTarget.ExistFolder(folderPath + strInboxPart))
                                                                            strImapLastPart = strInboxPart;
                                                                    }
                                                                    catch
                                                                    {
                                                                    }
                                                                }
                                                            }
                                                            catch
                                                            {
                                                            }
                                                        }

                                                        if (!clientImapTarget.ExistFolder(folderPath + strImapLastPart))
                                                        {
                                                            folderPath += strImapLastPart;
                                                            try
                                                            {
                                                                folderPath = folderPath.Trim();
                                                                clientImapTarget.CreateFolder(folderPath);
                                                            }
                                                            catch (Exception exCreate)
                                                            {
                                                                RetryAsposeTargetFolder(clientImapTarget, exCreate, ref folderPath);
                                                            }
                                                        }
                                                        else
                                                            folderPath += strImapLastPart;
                                                    }
                                                    else
                                                    {
                                                        // For MailBee the prefixed probe runs only when the
                                                        // plain name is missing. The prefixed name is
                                                        // adopted when the listing finds it.
                                                        if (this.cb_SkipUserFolder.Checked)
                                                        {
                                                            try
                                                            {
                                                                if (folderPath.Length == 0 && (TYPE_TARGET_SERVER == 18 || TYPE_TARGET_SERVER == 27))
                                                                {
                                                                    if (clientImapTargetX.DownloadFolders(false, (string)null, folderPath + strImapLastPart).Count == 0)
                                                                    {
                                                                        string strInboxPart = StringTable.Get(36382) + strImapLastPart;
                                                                        if (clientImapTargetX.DownloadFolders(false, (string)null, folderPath + strInboxPart).Count > 0)
                                                                            strImapLastPart = strInboxPart;
                                                                    }
                                                                }
                                                            }
                                                            catch
                                                            {
                                                            }
                                                        }

                                                        if (clientImapTargetX.DownloadFolders(false, (string)null, folderPath + strImapLastPart).Count == 0)
                                                        {
                                                            folderPath += strImapLastPart;
                                                            try
                                                            {
                                                                folderPath = folderPath.Trim();
                                                                clientImapTargetX.CreateFolder(folderPath);
                                                            }
                                                            catch (Exception exCreate)
                                                            {
                                                                RetryMailBeeTargetFolder(clientImapTargetX, exCreate, ref folderPath);
                                                            }

                                                            // After creation with the user folder skipped, a
                                                            // folder that still does not list is created again
                                                            // under prefix entry 36639. folderPath switches to
                                                            // that name once the listing finds it.
                                                            try
                                                            {
                                                                if (this.cb_SkipUserFolder.Checked)
                                                                {
                                                                    if (clientImapTargetX.DownloadFolders(false, (string)null, folderPath).Count == 0)
                                                                    {
                                                                        string strPrefixedPath = StringTable.Get(36639) + folderPath;
                                                                        clientImapTargetX.CreateFolder(strPrefixedPath);
                                                                        if (clientImapTargetX.DownloadFolders(false, (string)null, strPrefixedPath).Count > 0)
                                                                            folderPath = strPrefixedPath;
                                                                    }
                                                                }
                                                            }
                                                            catch
                                                            {
                                                            }
                                                        }
                                                        else
                                                            folderPath += strImapLastPart;
                                                    }
                                                }
                                                catch
                                                {
                                                    folderPath += strImapLastPart;
                                                }
                                                break;
                                            }
                                        }
                                    }

                                    #endregion
                                }
                                else if (iSavingType == 11 || iSavingType == 23)
                                {
                                    #region Exchange target folders

                                    try
                                    {
                                        string strExFolder = string.Empty;
                                        // Exchange path: when string-table entry 33143 occurs in
                                        // the folder name, only the text starting 12 characters
                                        // after its last occurrence is kept. Otherwise the whole
                                        // name is used. Marker spans up to ')' are then removed as
                                        // for the status name, with a trim after each removal.
                                        int intRootLoc = strCurrentFolder.LastIndexOf(StringTable.Get(33143));
                                        if (intRootLoc != -1)
                                            strExFolder = strCurrentFolder.Substring(intRootLoc + 12);
                                        else
                                            strExFolder = strCurrentFolder;

                                        try
                                        {
                                            while (true)
                                            {
                                                int intOpen = strExFolder.IndexOf(StringTable.Get(2730), 0);
                                                if (intOpen == -1)
                                                    break;
                                                int intClose = strExFolder.IndexOf(')', intOpen);
                                                if (intClose == -1)
                                                    break;
                                                strExFolder = strExFolder.Remove(intOpen, intClose - intOpen + 1);
                                                strExFolder = strExFolder.Trim();
                                            }
                                        }
                                        catch
                                        {
                                        }

                                        // Translation works per segment. The name is split at
                                        // backslashes, each part is translated where a translation
                                        // exists, and the parts are rejoined with backslashes. For
                                        // A\B with only B translated to C, the result is A\C. An
                                        // empty result leaves the name unchanged.
                                        if (this.cb_TranslateFolders.Checked)
                                        {
                                            string strRemainingEx = strExFolder;
                                            string strTranslatedPath = string.Empty;
                                            int intExSep = 1;
                                            while (intExSep != -1)
                                            {
                                                intExSep = strRemainingEx.IndexOf('\\');
                                                string strSegment = (intExSep != -1) ? strRemainingEx.Substring(0, intExSep) : strRemainingEx;

                                                string strTranslatedSegment = string.Empty;
                                                if (this.cb_TranslateFolders.Checked)
                                                    strTranslatedSegment = TranslateFolderName(ref strSegment);
                                                if (strTranslatedSegment.Length > 0)
                                                    strSegment = strTranslatedSegment;

                                                if (strTranslatedPath.Length == 0)
                                                    strTranslatedPath += strSegment;
                                                else
                                                    strTranslatedPath = strTranslatedPath + '\\' + strSegment;

                                                if (intExSep != -1)
                                                    strRemainingEx = strRemainingEx.Remove(0, intExSep + 1);
                                            }
                                            if (strTranslatedPath.Length > 0)
                                                strExFolder = strTranslatedPath;
                                        }

                                        // Entry 1844 separators become entry 21650, and the
                                        // account folder from setup, if any, is put in front. This
                                        // forms the full path used outside skip mode.
                                        string strExPath = strExFolder.Replace(StringTable.Get(1844), StringTable.Get(21650));
                                        string strFullPath = string.Empty;
                                        if (strExchangeRootFolder.Length > 0)
                                            strFullPath = strExchangeRootFolder + StringTable.Get(21650) + strExPath;
                                        else
                                            strFullPath = strExPath;
                                        strFullPath = strFullPath.Trim();

                                        // With the user folder skipped, folders go straight into
                                        // the mailbox. The standard names are read from the string
                                        // table and translated as a set, so subfolders of
                                        // translated standard folders are recognised as well.
                                        if (this.cb_SkipUserFolder.Checked)
                                        {
                                            try
                                            {
                                                strFullPath = strExFolder.Replace(StringTable.Get(21650), StringTable.Get(1844));
                                                strExFolder = strFullPath;

                                                string strDeletedName = StringTable.Get(28938);
                                                string strInboxName = StringTable.Get(28965);
                                                string strOutboxName = StringTable.Get(28976);
                                                string strDraftsName = StringTable.Get(28989);
                                                string strSentName = StringTable.Get(29002);
                                                string strStandardName1 = StringTable.Get(238);
                                                string strStandardName2 = StringTable.Get(391);
                                                if (this.cb_TranslateFolders.Checked)
                                                    TranslateStandardFolderNames(ref strDeletedName, ref strInboxName, ref strOutboxName, ref strDraftsName, ref strSentName, ref strStandardName1, ref strStandardName2);

                                                try
                                                {
                                                    string strLowerPath = strFullPath.ToLower();
                                                    string strStandardUri = null;

                                                    // A path ending in a standard folder name resolves
                                                    // to that folder's URI in MailboxInfo. Either of two
                                                    // deleted-items endings, and either of two sent
                                                    // endings, map to the same folder.
                                                    if (strLowerPath.EndsWith(StringTable.Get(1106)))
                                                        strStandardUri = MailboxInfo.NotesUri;
                                                    else if (strLowerPath.EndsWith(StringTable.Get(29034)))
                                                        strStandardUri = MailboxInfo.TasksUri;
                                                    else if (strLowerPath.EndsWith(StringTable.Get(28965)))
                                                        strStandardUri = MailboxInfo.InboxUri;
                                                    else if (strLowerPath.EndsWith(StringTable.Get(28938)) || strLowerPath.EndsWith(StringTable.Get(36399)))
                                                        strStandardUri = MailboxInfo.DeletedItemsUri;
                                                    else if (strLowerPath.EndsWith(StringTable.Get(28989)))
                                                        strStandardUri = MailboxInfo.DraftsUri;
                                                    else if (strLowerPath.EndsWith(StringTable.Get(29002)) || strLowerPath.EndsWith(StringTable.Get(29062)))
                                                        strStandardUri = MailboxInfo.SentItemsUri;
                                                    else if (strLowerPath.EndsWith(StringTable.Get(28976)))
                                                        strStandardUri = MailboxInfo.OutboxUri;
                                                    else if (strLowerPath.EndsWith(StringTable.Get(33166)))
                                                        strStandardUri = MailboxInfo.JournalUri;

                                                    // A standard folder is fetched by its URI and not
                                                    // created.
                                                    if (strStandardUri != null)
                                                        objTargetFolder = Client.GetFolderInfo(strStandardUri);
                                                    else
                                                    {
                                                        //Sub folder of a standard folder
                                                        string strParentUri = null;

                                                        // Otherwise the path is checked for a standard
                                                        // folder as its parent. The first rule whose text
                                                        // occurs decides: its prefix is removed and the
                                                        // parent URI is set, so the remaining text is
                                                        // created beneath that standard folder. A path that
                                                        // names two standard folders is placed under the
                                                        // folder of the earlier rule.
                                                        if (strExFolder.IndexOf(StringTable.Get(33181), StringComparison.OrdinalIgnoreCase) != -1)
                                                        {
                                                            strExFolder = strExFolder.Replace(StringTable.Get(33194), "");
                                                            strParentUri = MailboxInfo.NotesUri;
                                                        }
                                                        else if (strExFolder.IndexOf(StringTable.Get(33207), StringComparison.OrdinalIgnoreCase) != -1)
                                                        {
                                                            strExFolder = strExFolder.Replace(StringTable.Get(33220), "");
                                                            strParentUri = MailboxInfo.TasksUri;
                                                        }
                                                        else if (strExFolder.IndexOf(StringTable.Get(33233), StringComparison.OrdinalIgnoreCase) != -1 || strExFolder.IndexOf(strInboxName + StringTable.Get(1844), StringComparison.OrdinalIgnoreCase) != -1)
                                                        {
                                                            if (strExFolder.IndexOf(strInboxName + StringTable.Get(1844), StringComparison.OrdinalIgnoreCase) != -1)
                                                                strExFolder = strExFolder.Replace(strInboxName + StringTable.Get(1844), "");
                                                            strExFolder = strExFolder.Replace(StringTable.Get(33246), "");
                                                            strParentUri = MailboxInfo.InboxUri;
                                                        }
                                                        else if (strExFolder.IndexOf(StringTable.Get(33259), StringComparison.OrdinalIgnoreCase) != -1 || strExFolder.IndexOf(strDeletedName + StringTable.Get(1844), StringComparison.OrdinalIgnoreCase) != -1)
                                                        {
                                                            if (strExFolder.IndexOf(strDeletedName + StringTable.Get(1844), StringComparison.OrdinalIgnoreCase) != -1)
                                                                strExFolder = strExFolder.Replace(strDeletedName + StringTable.Get(1844), "");
                                                            strExFolder = strExFolder.Replace(StringTable.Get(33288), "");
                                                            strParentUri = MailboxInfo.DeletedItemsUri;
                                                        }
                                                        else if (strExFolder.IndexOf(StringTable.Get(33317), StringComparison.OrdinalIgnoreCase) != -1 || strExFolder.IndexOf(strDraftsName + StringTable.Get(1844), StringComparison.OrdinalIgnoreCase) != -1)
                                                        {
                                                            if (strExFolder.IndexOf(strDraftsName + StringTable.Get(1844), StringComparison.OrdinalIgnoreCase) != -1)
                                                                strExFolder = strExFolder.Replace(strDraftsName + StringTable.Get(1844), "");
                                                            strExFolder = strExFolder.Replace(StringTable.Get(33332), "");
                                                            strParentUri = MailboxInfo.DraftsUri;
                                                        }
                                                        else if (strExFolder.IndexOf(StringTable.Get(33347), StringComparison.OrdinalIgnoreCase) != -1 || strExFolder.IndexOf(StringTable.Get(33370), StringComparison.OrdinalIgnoreCase) != -1 || strExFolder.IndexOf(strSentName + StringTable.Get(1844), StringComparison.OrdinalIgnoreCase) != -1)
                                                        {
                                                            if (strExFolder.IndexOf(strSentName + StringTable.Get(1844), StringComparison.OrdinalIgnoreCase) != -1)
                                                                strExFolder = strExFolder.Replace(strSentName + StringTable.Get(1844), "");
                                                            strExFolder = strExFolder.Replace(StringTable.Get(33381), "");
                                                            strParentUri = MailboxInfo.SentItemsUri;
                                                        }
                                                        else if (strExFolder.IndexOf(StringTable.Get(33404), StringComparison.OrdinalIgnoreCase) != -1)
                                                        {
                                                            strExFolder = strExFolder.Replace(StringTable.Get(33419), "");
                                                            strParentUri = MailboxInfo.OutboxUri;
                                                        }
                                                        else if (strExFolder.IndexOf(StringTable.Get(33434), StringComparison.OrdinalIgnoreCase) != -1)
                                                        {
                                                            strExFolder = strExFolder.Replace(StringTable.Get(33451), "");
                                                            strParentUri = MailboxInfo.JournalUri;
                                                        }

                                                        strExPath = strExFolder.Replace(StringTable.Get(1844), StringTable.Get(21650));

                                                        // FolderExists returns a present folder through its
                                                        // out parameter. Only when that stays null is a new
                                                        // folder created, so repeated runs reuse existing
                                                        // folders.
                                                        if (strParentUri != null)
                                                        {
                                                            Client.FolderExists(strParentUri, strExPath, out objTargetFolder);
                                                            if (objTargetFolder == null)
                                                                objTargetFolder = Client.CreateFolder(strParentUri, strExPath);
                                                        }
                                                        else
                                                        {
                                                            // Without a standard parent the folder goes under
                                                            // the mailbox root. If that throws, the unmodified
                                                            // selected path is tried as the name instead.
                                                            try
                                                            {
                                                                Client.FolderExists(MailboxInfo.RootUri, strExPath, out objTargetFolder);
                                                                if (objTargetFolder == null)
                                                                    objTargetFolder = Client.CreateFolder(MailboxInfo.RootUri, strExPath);
                                                            }
                                                            catch
                                                            {
                                                                Client.FolderExists(MailboxInfo.RootUri, strSelectedFolder, out objTargetFolder);
                                                                if (objTargetFolder == null)
                                                                    objTargetFolder = Client.CreateFolder(MailboxInfo.RootUri, strSelectedFolder);
                                                            }
                                                        }
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                            }
                                            catch
                                            {
                                            }
                                        }
                                        else
                                        {
                                            // Outside skip mode the full path is first looked up
                                            // directly, and a lookup error just leaves the result
                                            // null. A missing folder is created under the mailbox
                                            // root or the fixed URI, depending on
                                            // cb_UseMailboxRoot.
                                            Aspose.Email.Clients.Exchange.ExchangeFolderInfo objExistingFolder = null;
                                            try
                                            {
                                                objExistingFolder = Client.GetFolderInfo(strFullPath);
                                            }
                                            catch
                                            {
                                            }

                                            string strRootUri = string.Empty;
                                            if (this.cb_UseMailboxRoot.Checked)
                                                strRootUri = MailboxInfo.RootUri;
                                            else
                                                strRootUri = StringTable.Get(26946);

                                            if (objExistingFolder == null)
                                                objTargetFolder = Client.CreateFolder(strRootUri, strFullPath);
                                            else
                                                objTargetFolder = objExistingFolder;
                                        }
                                    }
                                    catch
                                    {
                                    }

                                    #endregion
                                }
                                else if (iSavingType == 12)
                                {
                                    #region MBOX folders

                                    // MBOX walk: any writer left from the previous path is closed
                                    // first. strMboxBase keeps the account directory so every
                                    // derived name can be checked against it.
                                    string strMboxBase = folderPath;
                                    bool bMboxOutside = false;

                                    try
                                    {
                                        if (objMStorageWriter != null)
                                        {
                                            objMStorageWriter.Dispose();
                                            objMStorageWriter = null;
                                        }
                                    }
                                    catch
                                    {
                                    }

                                    while (intSep != -1)
                                    {
                                        intSep = strRemainingPath.IndexOf('\\');
                                        if (intSep != -1)
                                        {
                                            string strMboxName = strRemainingPath.Substring(0, intSep);
                                            try
                                            {
                                                strMboxName = FolderNameWithoutCount(strMboxName);
                                            }
                                            catch
                                            {
                                            }
                                            strMboxName = strMboxName.Trim();

                                            // For each intermediate segment, three derived names
                                            // must stay below strMboxBase: the plain directory,
                                            // the suffixed directory and the MBOX file.
                                            // Path.GetFullPath resolves parts such as .., so a
                                            // segment that would climb out skips the whole path.
                                            if (!IsInsideLocalFolder(strMboxBase, folderPath + '\\' + strMboxName) || !IsInsideLocalFolder(strMboxBase, folderPath + '\\' + strMboxName + StringTable.Get(33468)) || !IsInsideLocalFolder(strMboxBase, folderPath + StringTable.Get(1844) + strMboxName))
                                            {
                                                bMboxOutside = true;
                                                break;
                                            }

                                            // A segment without a plain directory gets a suffixed
                                            // directory for its children, an MBOX file named after
                                            // it, and a writer if the file is new. If the plain
                                            // directory exists, it is simply entered, with no
                                            // suffix and no file.
                                            if (!Directory.Exists(folderPath + '\\' + strMboxName))
                                            {
                                                string strMboxFilePath = folderPath + StringTable.Get(1844) + strMboxName;
                                                folderPath = folderPath + '\\' + strMboxName + StringTable.Get(33468);
                                                Directory.CreateDirectory(folderPath);
                                                MBOX_Path = strMboxFilePath;
                                                if (!File.Exists(MBOX_Path))
                                                {
                                                    if (objMStorageWriter != null)
                                                    {
                                                        objMStorageWriter.Dispose();
                                                        objMStorageWriter = null;
                                                    }
                                                    objMStorageWriter = new Aspose.Email.Storage.Mbox.MboxrdStorageWriter(MBOX_Path, false);
                                                }
                                            }
                                            else
                                                folderPath = folderPath + '\\' + strMboxName;

                                            strRemainingPath = strRemainingPath.Remove(0, intSep + 1);
                                        }
                                        else
                                        {
                                            // The last segment always gets its suffixed directory,
                                            // and its MBOX file becomes MBOX_Path. A writer is
                                            // only opened when that file does not exist yet, so
                                            // for an existing file objMStorageWriter may still be
                                            // the one opened for an earlier segment, or null.
                                            string strMboxLast = strRemainingPath;
                                            try
                                            {
                                                strMboxLast = FolderNameWithoutCount(strMboxLast);
                                            }
                                            catch
                                            {
                                            }
                                            strMboxLast = strMboxLast.Trim();

                                            string strMboxLastFile = folderPath + StringTable.Get(1844) + strMboxLast;
                                            folderPath = folderPath + '\\' + strMboxLast + StringTable.Get(33468);
                                            if (!IsInsideLocalFolder(strMboxBase, strMboxLastFile) || !IsInsideLocalFolder(strMboxBase, folderPath))
                                            {
                                                bMboxOutside = true;
                                                break;
                                            }
                                            Directory.CreateDirectory(folderPath);
                                            MBOX_Path = strMboxLastFile;
                                            if (!File.Exists(MBOX_Path))
                                            {
                                                if (objMStorageWriter != null)
                                                {
                                                    objMStorageWriter.Dispose();
                                                    objMStorageWriter = null;
                                                }
                                                objMStorageWriter = new Aspose.Email.Storage.Mbox.MboxrdStorageWriter(MBOX_Path, false);
                                            }
                                            break;
                                        }
                                    }

                                    // A path that resolved outside the account directory is not
                                    // processed further.
                                    if (bMboxOutside)
                                        continue;

                                    #endregion
                                }
                                else if (iSavingType == 24)
                                {
                                    // Type 24 only ensures that the account directory exists. No
                                    // subfolders are made.
                                    if (!Directory.Exists(folderPath))
                                        Directory.CreateDirectory(folderPath);
                                }
                                else if (iSavingType == 25 && this.cb_CreateSubFolders.Checked == false)
                                {
                                    // Type 25 does the same unless cb_CreateSubFolders asks for
                                    // the full tree, in which case it goes on to the disk walk.
                                    if (!Directory.Exists(folderPath))
                                        Directory.CreateDirectory(folderPath);
                                }
                                else if (iSavingType != 27)
                                {
                                    #region Disk folders

                                    // Disk walk for every other type except 27. Type 26 first adds
                                    // a subdirectory named by entry 33477. Each segment loses its
                                    // marker, is trimmed, appended and created, so for acct1 with
                                    // Inbox\Work the result is Work inside Inbox inside acct1.
                                    string strDiskBase = folderPath;
                                    bool bDiskOutside = false;

                                    if (iSavingType == 26)
                                    {
                                        folderPath = folderPath + '\\' + StringTable.Get(33477);
                                        if (!Directory.Exists(folderPath))
                                            Directory.CreateDirectory(folderPath);
                                    }

                                    while (intSep != -1)
                                    {
                                        intSep = strRemainingPath.IndexOf('\\');

                                        string strDiskName = (intSep != -1) ? strRemainingPath.Substring(0, intSep) : strRemainingPath;
                                        try
                                        {
                                            strDiskName = FolderNameWithoutCount(strDiskName);
                                        }
                                        catch
                                        {
                                        }
                                        strDiskName = strDiskName.Trim();

                                        folderPath = folderPath + '\\' + strDiskName;
                                        // A segment that resolves outside the base directory, such
                                        // as .., skips the path.
                                        if (!IsInsideLocalFolder(strDiskBase, folderPath))
                                        {
                                            bDiskOutside = true;
                                            break;
                                        }
                                        if (!Directory.Exists(folderPath))
                                            Directory.CreateDirectory(folderPath);

                                        if (intSep != -1)
                                            strRemainingPath = strRemainingPath.Remove(0, intSep + 1);
                                    }

                                    if (bDiskOutside)
                                        continue;

                                    #endregion
                                }
                            }
                            catch
                            {
                            }

                            #endregion

                            // Type 4 writes one MBOX file per folder, named after the last
                            // directory. For D:\out\acct1\Inbox the file is
                            // D:\out\acct1\Inbox\Inbox.mbox. A writer is only created when the
                            // file is new.
                            if (iSavingType == 4)
                            {
                                string st255 = string.Empty;
                                int intSectionX = folderPath.LastIndexOf('\\');
                                if (intSectionX != -1)
                                    st255 = folderPath.Substring(intSectionX + 1);
                                string strMboxFile = folderPath + '\\' + st255 + ".mbox";
                                if (!File.Exists(strMboxFile))
                                {
                                    if (objMStorageWriter != null)
                                    {
                                        objMStorageWriter.Dispose();
                                        objMStorageWriter = null;
                                    }
                                    objMStorageWriter = new Aspose.Email.Storage.Mbox.MboxrdStorageWriter(strMboxFile, false);
                                }
                            }

                            // IntValsX collects the message numbers whose processing threw in the
                            // first pass, so they can be retried afterwards.
                            List<int> IntValsX = new List<int>();

                            try
                            {
                                bool nextDownloadError = false;

                                // The source folder name comes from ListSelectedTags at the same
                                // index, cut before the message count the tree adds. An empty
                                // name skips message handling for this path.
                                string aa12345 = ListSelectedTags[cnt];
                                string tt1234 = FolderNameWithoutCount(aa12345);

                                if (tt1234.Length > 0)
                                {
                                    SetProgresss_publicvar(-3);

                                    try
                                    {
                                        string strHLC = StringTable.Get(33549) + tt1234;
                                        WriteToLogFile(strHLC);
                                    }
                                    catch
                                    {
                                    }

                                    // The MailBee loop needs both a client and intSourceClientType
                                    // 1; otherwise the Aspose loop runs. A folder that cannot be
                                    // selected is skipped without a message.
                                    if (xImap != null && this.intSourceClientType == 1)
                                    {
                                        #region Process messages with MailBee

                                        if (xImap.SelectFolder(tt1234) == true)
                                        {
                                            bool skipTypeX = false;

                                            MailBee.ImapMail.MessageNumberCollection numbersX = null;

                                            try
                                            {
                                                // With the filter and the date option on, a server
                                                // search built from string-table pieces and the two
                                                // picker dates returns the matching message numbers.
                                                // skipTypeX then switches the loop to that
                                                // collection. A failed search leaves skipTypeX
                                                // false, and every message is walked.
                                                if (this.cb_Filter.Checked == true && this.chsetMessageDate.Checked == true)
                                                {
                                                    DateTime dt1 = this.dtp_MsgStartDate.Value;
                                                    DateTime dt2 = this.dtp_MsgEndDate.Value;

                                                    numbersX = (MailBee.ImapMail.MessageNumberCollection)xImap.Search(false, StringTable.Get(36656) + MailBee.ImapMail.ImapUtils.GetImapDateString(dt1) + StringTable.Get(36671) + MailBee.ImapMail.ImapUtils.GetImapDateString(dt2) + StringTable.Get(21980), (string)null);
                                                    skipTypeX = true;
                                                }
                                            }
                                            catch
                                            {
                                            }

                                            int iCountDemo = 0;
                                            int iMailCount = 0, iDone = 0;
                                            int fDeleteCount = 0;
                                            int iCountX = 0;
                                            int totalSTemp = 0;
                                            int start1 = 0;

                                            // Search results are indexed from 0. Without a search
                                            // the loop walks sequence numbers 1 to MessageCount,
                                            // so one is added to make the bound exclusive: 10
                                            // messages give msgIndex 1 to 10.
                                            try
                                            {
                                                if (skipTypeX == true)
                                                {
                                                    totalSTemp = numbersX.Count;
                                                    start1 = 0;
                                                }
                                                else
                                                {
                                                    totalSTemp = xImap.MessageCount;
                                                    start1 = 1;
                                                    totalSTemp = totalSTemp + 1;
                                                }
                                            }
                                            catch
                                            {
                                            }

                                            // In the demo version, type 25 stops when iCountDemo
                                            // reaches 20, and other types stop after 25 matching
                                            // messages. The same checks repeat inside the try, so
                                            // a limit reached mid-loop is honoured before any more
                                            // work is done.
                                            for (int msgIndex = start1; msgIndex < totalSTemp; msgIndex++)
                                            {
                                                if (IsFlagError == true)
                                                    break;
                                                if (iSavingType == 25 && IsDemoVersion)
                                                {
                                                    if (iCountDemo >= 20)
                                                        break;
                                                }
                                                else if (IsDemoVersion && iCountX >= 25)
                                                    break;

                                                // index222 is the message number sent to the server,
                                                // taken either from the search result or from the
                                                // loop position.
                                                int index222 = 0;
                                                if (skipTypeX == true)
                                                    index222 = numbersX[msgIndex];
                                                else
                                                    index222 = msgIndex;

                                                MailBee.Mime.MailMessage msg = null;

                                                try
                                                {
                                                    // The whole message is downloaded only when
                                                    // filtering, because IsMessageMatchingFilter reads
                                                    // it. Without the filter msg stays null and every
                                                    // message counts as matching.
                                                    if (this.cb_Filter.Checked == true)
                                                        msg = xImap.DownloadEntireMessage(index222, false);
                                                }
                                                catch
                                                {
                                                }

                                                try
                                                {
                                                    if (IsFlagError == true)
                                                        break;
                                                    if (IsDemoVersion && iSavingType == 25 && iCountDemo >= 20)
                                                        break;
                                                    if (IsDemoVersion && iSavingType != 25 && iCountX >= 25)
                                                        break;

                                                    // Progress shows the position within the search
                                                    // results, counted from 1, or else the sequence
                                                    // number.
                                                    if (skipTypeX == true)
                                                        SetProgresss_publicvar(msgIndex + 1);
                                                    else
                                                        SetProgresss_publicvar(index222);

                                                    bool mboolConvert = true;
                                                    if (this.cb_Filter.Checked == true)
                                                        mboolConvert = MatchesImapFilters((Aspose.Email.Clients.Imap.ImapMessageInfo)null, msg);

                                                    if (mboolConvert)
                                                    {
                                                        // Only matching messages raise iCountX, which drives
                                                        // the demo limit and the displayed value.
                                                        iCountX++;
                                                        if (iSavingType == 25)
                                                            SetProgressValue_publicvar(iCountDemo);
                                                        else
                                                            SetProgressValue_publicvar(iCountX);

                                                        try
                                                        {
                                                            // Type 27 deletes the message at the source:
                                                            // DeleteMessages, the Deleted flag and Expunge run
                                                            // in turn, and fDeleteCount counts the successes.
                                                            // Any exception stores the number for the retry pass
                                                            // and requests recovery.
                                                            if (iSavingType == 27)
                                                            {
                                                                if (xImap.DeleteMessages(index222.ToString(), false))
                                                                {
                                                                    xImap.SetMessageFlags(index222.ToString(), false, MailBee.ImapMail.SystemMessageFlags.Deleted, MailBee.ImapMail.MessageFlagAction.Add);
                                                                    fDeleteCount++;
                                                                    xImap.Expunge();
                                                                }
                                                            }
                                                            else
                                                                WriteSourceMessage(p => (msg ?? xImap.DownloadEntireMessage(index222, false)).SaveMessage(p), iSavingType, folderInfo_Write, folderPath, strTreePath, strCurrentFolder, objTargetFolder, ref clientImapTarget, clientImapTargetChilkat, ref clientImapTargetX, ref iMailCount, ref iDone, ref iCountDemo);
                                                        }
                                                        catch
                                                        {
                                                            IntValsX.Add(index222);
                                                            nextDownloadError = true;
                                                        }
                                                    }
                                                }
                                                catch
                                                {
                                                }

                                                // After an error the client is reconnected and the
                                                // folder reselected. A false result ends this
                                                // folder's loop, and IsFlagError may then stop the
                                                // whole run.
                                                if (nextDownloadError == true)
                                                {
                                                    nextDownloadError = false;
                                                    if (RecoverSourceMailBeeClient(xImap, tt1234) == false)
                                                        break;
                                                }
                                            }

                                            int ssa = 0;

                                            // A stop or a No to the reconnect prompt (IsFlagError)
                                            // skips the retry pass.
                                            if (IntValsX.Count > 0 && IsFlagError == false)
                                            {
                                                // IsFlagError is clear here, and the number of
                                                // messages to retry is written to the file log.
                                                IsFlagError = false;

                                                string txsa = StringTable.Get(36485) + IntValsX.Count.ToString();
                                                WriteToLogFile(txsa);

                                                // Each stored number is downloaded again when
                                                // filtering, checked again and, for type 27,
                                                // deleted. ssa counts the retried matches for the
                                                // log line, which reads 2 then 5 when two of five
                                                // have been retried. Failures are logged and trigger
                                                // another reconnect.
                                                for (int wxs = 0; wxs < IntValsX.Count; wxs++)
                                                {
                                                    if (IsFlagError == true)
                                                        break;

                                                    int uidx = IntValsX[wxs];

                                                    MailBee.Mime.MailMessage msgRetry = null;

                                                    try
                                                    {
                                                        if (this.cb_Filter.Checked == true)
                                                            msgRetry = xImap.DownloadEntireMessage(uidx, false);
                                                    }
                                                    catch
                                                    {
                                                    }

                                                    try
                                                    {
                                                        SetProgresss_publicvar(uidx);
                                                        bool mboolRetry = true;
                                                        if (this.cb_Filter.Checked == true)
                                                            mboolRetry = MatchesImapFilters((Aspose.Email.Clients.Imap.ImapMessageInfo)null, msgRetry);

                                                        if (mboolRetry)
                                                        {
                                                            iCountX++;
                                                            ssa++;

                                                            string tx1x = StringTable.Get(36570) + ssa.ToString() + StringTable.Get(21650) + IntValsX.Count.ToString();
                                                            WriteToLogFile(tx1x);

                                                            try
                                                            {
                                                                if (iSavingType == 27)
                                                                {
                                                                    if (xImap.DeleteMessages(uidx.ToString(), false))
                                                                    {
                                                                        //Call Expunge Method to Delete the Messages 
                                                                        fDeleteCount++;
                                                                        xImap.Expunge();
                                                                    }
                                                                }
                                                                else
                                                                    WriteSourceMessage(p => (msgRetry ?? xImap.DownloadEntireMessage(uidx, false)).SaveMessage(p), iSavingType, folderInfo_Write, folderPath, strTreePath, strCurrentFolder, objTargetFolder, ref clientImapTarget, clientImapTargetChilkat, ref clientImapTargetX, ref iMailCount, ref iDone, ref iCountDemo);
                                                            }
                                                            catch
                                                            {
                                                                try
                                                                {
                                                                    string strHLC = StringTable.Get(33756) + uidx.ToString();
                                                                    WriteToLogFile(strHLC);
                                                                }
                                                                catch
                                                                {
                                                                }

                                                                nextDownloadError = true;
                                                            }
                                                        }
                                                    }
                                                    catch
                                                    {
                                                    }

                                                    if (nextDownloadError == true)
                                                    {
                                                        nextDownloadError = false;
                                                        if (RecoverSourceMailBeeClient(xImap, tt1234) == false)
                                                            break;
                                                    }
                                                }

                                                // The list is emptied so the next folder starts
                                                // without stale numbers.
                                                IntValsX.Clear();
                                            }

                                            try
                                            {
                                                // The earlier plus one is undone so the summary
                                                // shows the real message count. With 4 of 10
                                                // messages deleted, fDeleteCount 4 and totalSTemp 10
                                                // appear joined by entry 21650.
                                                if (skipTypeX == false && totalSTemp > 0)
                                                    totalSTemp--;

                                                if (iSavingType == 25)
                                                {
                                                    string tx1 = StringTable.Get(36830) + StringTable.Get(2917) + iCountDemo;
                                                    WriteToLogFile(tx1);
                                                }
                                                else
                                                {
                                                    string tx = StringTable.Get(36873) + StringTable.Get(2917) + fDeleteCount.ToString() + StringTable.Get(21650) + totalSTemp.ToString();
                                                    WriteToLogFile(tx);
                                                }
                                            }
                                            catch
                                            {
                                            }
                                        }

                                        #endregion
                                    }
                                    else
                                    {
                                        #region Process messages with Aspose

                                        // Aspose loop: messages are listed in ascending order, 30
                                        // per page. The loop runs page by page until NextPage is
                                        // null, an error stops it, or a demo limit is reached.
                                        clientImap.SelectFolder(tt1234);

                                        Aspose.Email.Clients.Imap.PageSettings settings = new Aspose.Email.Clients.Imap.PageSettings();
                                        settings.AscendingSorting = true;

                                        Aspose.Email.Clients.Imap.ImapPageInfo pageInfo = clientImap.ListMessagesByPage(30, settings);
                                        Aspose.Email.Clients.Imap.ImapMessageInfoCollection messagesX = pageInfo.Items;

                                        int intCountXX = 0;
                                        int iMailCount = 0, iDone = 0;
                                        int iCountDelete = 0;
                                        int intMessageIndex = 0;
                                        int intCountConverted = 0;

                                        while (true)
                                        {
                                            if (IsFlagError == true)
                                                break;

                                            if (iSavingType == 25 && IsDemoVersion)
                                            {
                                                if (intCountXX >= 20)
                                                    break;
                                            }
                                            else if (IsDemoVersion && intCountConverted >= 25)
                                                break;

                                            foreach (Aspose.Email.Clients.Imap.ImapMessageInfo messageL in messagesX)
                                            {
                                                string strSubjectXX = string.Empty;
                                                string strUniqueIdXX = string.Empty;

                                                try
                                                {
                                                    if (IsFlagError == true)
                                                        break;
                                                    if (IsDemoVersion && iSavingType == 25 && intCountXX >= 20)
                                                        break;
                                                    if (IsDemoVersion && iSavingType != 25 && intCountConverted >= 25)
                                                        break;

                                                    // intMessageIndex counts the messages seen across
                                                    // all pages, starting at 1. It drives progress and
                                                    // is logged as the message identifier, so it is a
                                                    // position and not the server's unique id.
                                                    intMessageIndex++;
                                                    SetProgresss_publicvar(intMessageIndex);

                                                    try
                                                    {
                                                        strUniqueIdXX = intMessageIndex.ToString();
                                                        // Subject, sender and date joined with entry 31138
                                                        // form the text that is logged if this message
                                                        // fails.
                                                        strSubjectXX = messageL.Subject + StringTable.Get(31138) + messageL.From + StringTable.Get(31138) + messageL.Date.ToString();
                                                    }
                                                    catch
                                                    {
                                                    }

                                                    bool mboolConvert = true;
                                                    if (this.cb_Filter.Checked == true)
                                                        mboolConvert = MatchesImapFilters(messageL, (MailBee.Mime.MailMessage)null);

                                                    if (mboolConvert)
                                                    {
                                                        intCountConverted++;

                                                        if (iSavingType == 25)
                                                            SetProgressValue_publicvar(intCountXX);
                                                        else
                                                            SetProgressValue_publicvar(intCountConverted);

                                                        // For type 27 each matching message is deleted by
                                                        // its unique id, and the deletion is committed at
                                                        // once.
                                                        if (iSavingType == 27)
                                                        {
                                                            clientImap.DeleteMessage(messageL.UniqueId);
                                                            clientImap.CommitDeletes();
                                                            iCountDelete++;
                                                        }
                                                        else
                                                            WriteSourceMessage(p => clientImap.SaveMessage(messageL.UniqueId, p), iSavingType, folderInfo_Write, folderPath, strTreePath, strCurrentFolder, objTargetFolder, ref clientImapTarget, clientImapTargetChilkat, ref clientImapTargetX, ref iMailCount, ref iDone, ref intCountXX);
                                                    }
                                                }
                                                catch
                                                {
                                                    // A failure logs the message position and, when
                                                    // known, its summary. The loop then leaves the page
                                                    // so the client can be rebuilt.
                                                    try
                                                    {
                                                        string strHLC = StringTable.Get(33756) + intMessageIndex.ToString();
                                                        WriteToLogFile(strHLC);

                                                        if (strSubjectXX.Length > 0)
                                                        {
                                                            string strHLC2 = string.Concat(StringTable.Get(33809), strUniqueIdXX, StringTable.Get(33918), strSubjectXX, StringTable.Get(2735));
                                                            WriteToLogFile(strHLC2);
                                                        }
                                                    }
                                                    catch
                                                    {
                                                    }

                                                    nextDownloadError = true;
                                                    break;
                                                }
                                            }

                                            if (nextDownloadError == true)
                                            {
                                                // Recovery waits five seconds, disposes the broken
                                                // client and builds a new one on the same folder. If
                                                // that fails, the user is asked whether to try
                                                // again: No sets IsFlagError and stops, and a second
                                                // failure shows the connection message and stops as
                                                // well.
                                                System.Threading.Thread.Sleep(5000);

                                                try
                                                {
                                                    (clientImap as Aspose.Email.Clients.EmailClient).Dispose();
                                                }
                                                catch
                                                {
                                                }

                                                bool isExceed = true;

                                                try
                                                {
                                                    clientImap = CreateSourceImapClient();
                                                    clientImap.SelectFolder(tt1234);
                                                    isExceed = false;
                                                }
                                                catch
                                                {
                                                }

                                                if (isExceed)
                                                {
                                                    string aa121 = StringTable.Get(36692);
                                                    System.Windows.Forms.DialogResult aasd = MessageBox.Show(aa121, Msg_AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                                                    if (aasd == System.Windows.Forms.DialogResult.No)
                                                    {
                                                        IsFlagError = true;
                                                        break;
                                                    }

                                                    try
                                                    {
                                                        clientImap = CreateSourceImapClient();
                                                        clientImap.SelectFolder(tt1234);
                                                        isExceed = false;
                                                    }
                                                    catch
                                                    {
                                                    }

                                                    if (isExceed)
                                                    {
                                                        string s22x1123456 = StringTable.Get(32195);
                                                        Wizard.TopMostMessageBox.Show(s22x1123456, Msg_AppName);
                                                        IsFlagError = true;
                                                        break;
                                                    }
                                                }

                                                //Move to the page after the last processed message
                                                try
                                                {
                                                    // The new connection must resume where the old one
                                                    // stopped. Listing with page size 1 and stepping
                                                    // NextPage once per message seen and still in the
                                                    // folder lands on the page after the failed one.
                                                    // With the seventh message failing, the eighth
                                                    // message's page becomes messagesX. If NextPage runs
                                                    // out first, no message follows the failed one and
                                                    // the folder is done.
                                                    clientImap.SelectFolder(tt1234);
                                                    int intLastExceedCount = 0;
                                                    pageInfo = clientImap.ListMessagesByPage(1, settings);

                                                    while (true)
                                                    {
                                                        if (pageInfo.NextPage == null && intLastExceedCount < intMessageIndex - iCountDelete)
                                                        {
                                                            nextDownloadError = false;
                                                            messagesX = new Aspose.Email.Clients.Imap.ImapMessageInfoCollection();
                                                            break;
                                                        }
                                                        if (intLastExceedCount >= intMessageIndex - iCountDelete)
                                                        {
                                                            nextDownloadError = false;
                                                            messagesX = pageInfo.Items;
                                                            break;
                                                        }
                                                        intLastExceedCount++;
                                                        pageInfo = clientImap.ListMessagesByPage(pageInfo.NextPage, settings);
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                                continue;
                                            }

                                            // Normal paging stops after the last page and
                                            // otherwise fetches the next one.
                                            if (pageInfo.NextPage == null)
                                                break;
                                            pageInfo = clientImap.ListMessagesByPage(pageInfo.NextPage, settings);
                                            messagesX = pageInfo.Items;
                                        }

                                        // Type 25 reports intCountXX, and other types report the
                                        // number of deletions.
                                        try
                                        {
                                            if (iSavingType == 25)
                                            {
                                                string tx1 = StringTable.Get(36830) + StringTable.Get(2917) + intCountXX;
                                                WriteToLogFile(tx1);
                                            }
                                            else
                                            {
                                                string tx = StringTable.Get(33960) + StringTable.Get(2917) + iCountDelete.ToString();
                                                WriteToLogFile(tx);
                                            }
                                        }
                                        catch
                                        {
                                        }

                                        #endregion
                                    }

                                    #region Close the MBOX writer

                                    // The writer opened for type 4 or 12 is closed once the folder
                                    // is done. Type 12 also clears the field, so the next path's
                                    // walk does not dispose it again.
                                    if (iSavingType == 4 && objMStorageWriter != null)
                                    {
                                        objMStorageWriter.Dispose();
                                    }
                                    else if (iSavingType == 12 && objMStorageWriter != null)
                                    {
                                        objMStorageWriter.Dispose();
                                        objMStorageWriter = null;
                                    }

                                    #endregion
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                //End of the for loop

                try
                {
                    // The source client is released at the end: MailBee is disconnected and
                    // disposed, and otherwise the Aspose client is disposed. Errors, including
                    // those from a null client, are ignored.
                    if (xImap != null)
                    {
                        xImap.Disconnect();
                        xImap.Dispose();
                    }
                    else
                        (clientImap as Aspose.Email.Clients.EmailClient).Dispose();
                }
                catch
                {
                }
            }
            catch (Exception ex)
            {
                IsFlagError = true;
                Wizard.TopMostMessageBox.Show(ex.Message, Msg_AppName, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Creates a MailBee IMAP client without connecting it. When chProxy is checked, traffic
        /// goes through SOCKS5 at strSocksHost and strProxyPort. Convert.ToInt32 throws for a port
        /// that is not a number, and that exception reaches the caller.
        /// </summary>
        private MailBee.ImapMail.Imap CreateSourceMailBeeClient()
        {
            MailBee.ImapMail.Imap xImap = new MailBee.ImapMail.Imap();

            #region Proxy Connection

            if (this.chProxy.Checked == true)
            {
                xImap.Proxy.Name = this.strSocksHost;
                xImap.Proxy.Port = Convert.ToInt32(this.strProxyPort);
                xImap.Proxy.Protocol = MailBee.Proxy.ProxyProtocol.Socks5;
            }

            #endregion

            return xImap;
        }

        /// <summary>
        /// Connects to strHost on intPort and logs in with the current strFileName and strPassword,
        /// so in root-folder mode it always uses the account just selected. It returns true only
        /// when both steps succeed. A refused login disconnects first, and any exception yields
        /// false. The inverted flag starts at true and becomes false only on success.
        /// </summary>
        private bool ConnectSourceMailBeeClient(MailBee.ImapMail.Imap xImap)
        {
            bool xImapFlag = true;

            try
            {
                if (xImap.Connect(this.strHost, this.intPort) == true)
                {
                    if (xImap.Login(strFileName, this.strPassword) == true)
                        xImapFlag = false;
                    else
                        xImap.Disconnect();
                }
            }
            catch
            {
            }

            return xImapFlag == false;
        }

        /// <summary>
        /// Called after a message error in the MailBee loops. It waits five seconds, disconnects,
        /// and logs in again on the same client object. If that fails, the user is asked whether to
        /// retry: No sets IsFlagError and returns false, and a failed second attempt shows message
        /// 32195, sets the flag and returns false. On success the folder is reselected, ignoring
        /// errors, and true is returned.
        /// </summary>
        private bool RecoverSourceMailBeeClient(MailBee.ImapMail.Imap xImap, string strFolder)
        {
            System.Threading.Thread.Sleep(5000);

            try
            {
                xImap.Disconnect();
            }
            catch
            {
            }

            if (ConnectSourceMailBeeClient(xImap) == false)
            {
                string threadAbortExceptionMessage121 = StringTable.Get(36692);
                System.Windows.Forms.DialogResult aasd = MessageBox.Show(threadAbortExceptionMessage121, Msg_AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (aasd == System.Windows.Forms.DialogResult.No)
                {
                    IsFlagError = true;
                    return false;
                }

                try
                {
                    xImap.Disconnect();
                }
                catch
                {
                }

                if (ConnectSourceMailBeeClient(xImap) == false)
                {
                    string aa121x = StringTable.Get(32195);
                    Wizard.TopMostMessageBox.Show(aa121x, Msg_AppName);
                    IsFlagError = true;
                    return false;
                }
            }

            try
            {
                xImap.SelectFolder(strFolder);
            }
            catch
            {
            }

            return true;
        }

        /// <summary>
        /// Used both for the first source connection and for every rebuild after an error or an
        /// account change. The library chooses the security mode, and a SOCKS proxy is attached
        /// when chProxy is checked. Construction errors propagate, and every caller turns them into
        /// the connection message or a reconnect prompt.
        /// </summary>
        private Aspose.Email.Clients.Imap.ImapClient CreateSourceImapClient()
        {
            //Creating a new IMAP client with the user's account credentials
            Aspose.Email.Clients.Imap.ImapClient clientImap = new Aspose.Email.Clients.Imap.ImapClient(
            this.strHost,                           //IMAP server name
            this.intPort,              //IMAP server port
            strFileName,               //User name
            this.strPassword                //User password
            );
            (clientImap as Aspose.Email.Clients.EmailClient).SecurityOptions = Aspose.Email.Clients.SecurityOptions.Auto;

            #region Proxy Connection

            if (this.chProxy.Checked == true)
            {
                Aspose.Email.Clients.SocksProxy proxy = new Aspose.Email.Clients.SocksProxy(this.strSocksHost, Convert.ToInt32(this.strProxyPort));
                (clientImap as Aspose.Email.Clients.EmailClient).Proxy = proxy;
            }

            #endregion

            return clientImap;
        }

        /// <summary>
        /// Turns one source segment into a target folder name. Text from the first ! onward is
        /// dropped, then the part from the last marker, and the rest is trimmed, so Work!x becomes
        /// Work. With the user folder skipped on server types 18 or 27, the first of three
        /// string-table entries found is replaced by entry 32801. bDotSeparator turns dots into
        /// underscores, and a translation, when one exists, replaces the result.
        /// </summary>
        private string PrepareTargetFolderName(string strName)
        {
            int intMark = strName.IndexOf('!', 0);
            if (intMark != -1)
                strName = strName.Remove(intMark, strName.Length - intMark);

            try
            {
                strName = FolderNameWithoutCount(strName);
            }
            catch
            {
            }

            strName = strName.Trim();

            if (this.cb_SkipUserFolder.Checked && (TYPE_TARGET_SERVER == 18 || TYPE_TARGET_SERVER == 27))
            {
                if (strName.IndexOf(StringTable.Get(32782), 0) != -1)
                    strName = strName.Replace(StringTable.Get(32782), StringTable.Get(32801));
                else if (strName.IndexOf(StringTable.Get(32836), 0) != -1)
                    strName = strName.Replace(StringTable.Get(32836), StringTable.Get(32801));
                else if (strName.IndexOf(StringTable.Get(32857), 0) != -1)
                    strName = strName.Replace(StringTable.Get(32857), StringTable.Get(32801));
            }

            if (bDotSeparator)
                strName = strName.Replace('.', '_');

            string strTranslated = string.Empty;
            if (this.cb_TranslateFolders.Checked)
                strTranslated = TranslateFolderName(ref strName);
            if (strTranslated.Length > 0)
                strName = strTranslated;

            return strName;
        }

        /// <summary>
        /// Reports whether strPath resolves inside strBase. Both are expanded with
        /// Path.GetFullPath, which resolves .. parts, and end in one backslash before a
        /// case-insensitive prefix test. D:\out\..\x becomes D:\x\, which lies outside D:\out\. The
        /// trailing backslash also stops D:\output from counting as inside D:\out. An empty base
        /// stands for the root of the current drive.
        /// </summary>
        private static bool IsInsideLocalFolder(string strBase, string strPath)
        {
            string strFullBase = (strBase.Trim().Length == 0) ? Path.GetPathRoot(Path.GetFullPath("\\")) : Path.GetFullPath(strBase);
            strFullBase = strFullBase.TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            string strFullPath = Path.GetFullPath(strPath).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            return strFullPath.StartsWith(strFullBase, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns the text that places strName below strParentPath, and the caller appends it to
        /// the parent. The result is the bare name when the parent is empty. Otherwise the name is
        /// prefixed with entry 21916 when bDotSeparator is set, entry 1844 for target server type
        /// 28, and entry 21650 in every other case.
        /// </summary>
        private string GetTargetFolderPart(string strParentPath, string strName)
        {
            if (strParentPath.Length == 0)
                return strName;
            if (bDotSeparator)
                return StringTable.Get(21916) + strName;
            if (TYPE_TARGET_SERVER == 28)
                return StringTable.Get(1844) + strName;
            return StringTable.Get(21650) + strName;
        }

        /// <summary>
        /// Decides whether a Chilkat listing contains strPath exactly. Each returned name is split
        /// on the server's separator characters and rejoined with the separator this wizard uses:
        /// 21916 with bDotSeparator, 21650 otherwise. It is then compared ignoring case, so similar
        /// names returned by a pattern listing do not count as a match. An empty listing returns
        /// false.
        /// </summary>
        private bool ChilkatMailboxListed(Chilkat.Imap clientImapTargetChilkat, Chilkat.Mailboxes boxes, string strPath)
        {
            bool bFound = false;

            if (boxes.Count > 0)
            {
                try
                {
                    char[] separators = clientImapTargetChilkat.SeparatorChar.ToCharArray();
                    for (int intBox = 0; intBox < boxes.Count; intBox++)
                    {
                        try
                        {
                            string[] parts = boxes.GetName(intBox).Split(separators);
                            string strName = parts[0];
                            for (int intPart = 1; intPart < parts.Length; intPart++)
                            {
                                if (bDotSeparator)
                                    strName = strName + StringTable.Get(21916) + parts[intPart];
                                else
                                    strName = strName + StringTable.Get(21650) + parts[intPart];
                            }

                            if (string.Compare(strName, strPath, true) == 0)
                            {
                                bFound = true;
                                break;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }
            }

            return bFound;
        }

        /// <summary>
        /// Reacts to an Aspose folder-creation error, but only when the user folder is skipped and
        /// the error text contains entry 32879. bDotSeparator is then switched on for the rest of
        /// the run, which changes how every later name is joined. The path gets prefix 32866 and
        /// that folder is created if absent. Exceptions here reach the caller's enclosing catch.
        /// </summary>
        private void RetryAsposeTargetFolder(Aspose.Email.Clients.Imap.ImapClient clientImapTarget, Exception exCreate, ref string folderPath)
        {
            if (this.cb_SkipUserFolder.Checked && exCreate.Message.IndexOf(StringTable.Get(32879), 0) != -1)
            {
                bDotSeparator = true;
                folderPath = StringTable.Get(32866) + folderPath;
                if (!clientImapTarget.ExistFolder(folderPath))
                    clientImapTarget.CreateFolder(folderPath);
            }
        }

        /// <summary>
        /// MailBee counterpart of the Aspose helper, with three independent checks run in order,
        /// each seeing the path as changed by the one before.
        /// </summary>
        private void RetryMailBeeTargetFolder(MailBee.ImapMail.Imap clientImapTargetX, Exception exCreate, ref string folderPath)
        {
            // The first check matches the Aspose helper: dot separator on, prefix 32866, and
            // create the folder if it is missing.
            if (this.cb_SkipUserFolder.Checked && exCreate.Message.IndexOf(StringTable.Get(32879), 0) != -1)
            {
                bDotSeparator = true;
                folderPath = StringTable.Get(32866) + folderPath;
                if (clientImapTargetX.DownloadFolders(false, (string)null, folderPath).Count == 0)
                    clientImapTargetX.CreateFolder(folderPath);
            }

            // An error text containing entry 32986 replaces separator 21650 with 31138 throughout,
            // then tries to create the flattened name.
            if (exCreate.Message.IndexOf(StringTable.Get(32986), 0, StringComparison.OrdinalIgnoreCase) != -1)
            {
                folderPath = folderPath.Replace(StringTable.Get(21650), StringTable.Get(31138));
                try
                {
                    folderPath = folderPath.Trim();
                    clientImapTargetX.CreateFolder(folderPath);
                }
                catch
                {
                }
            }

            // An error text containing entry 33023 replaces entry 33140 with 31138 and tries once
            // more. Failures are ignored, and folderPath keeps the rewritten value.
            if (exCreate.Message.IndexOf(StringTable.Get(33023), 0, StringComparison.OrdinalIgnoreCase) != -1)
            {
                folderPath = folderPath.Replace(StringTable.Get(33140), StringTable.Get(31138));
                try
                {
                    folderPath = folderPath.Trim();
                    clientImapTargetX.CreateFolder(folderPath);
                }
                catch
                {
                }
            }
        }
    }
}
