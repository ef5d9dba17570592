using Aspose.Email;
using Aspose.Email.Clients;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Exchange.WebService;
using Aspose.Email.Clients.Imap;
using Aspose.Email.Mapi;
using Aspose.Email.Printing;
using Aspose.Email.Storage.Mbox;
using Aspose.Email.Storage.Pst;
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace QuadeRio
{

    public partial class Wizard : Form
    {
        /// <summary>
        /// iSavingType picks both the folder-building branch here and the writing branch in
        /// WriteMessageToTarget, so a new saving type usually needs a case in both places.
        /// folderInfo_Write and folderPath are the destination roots; they are copied at the start
        /// and restored for every selected path. The three client parameters are the destination
        /// IMAP connections, and which one is used depends on
        /// rb_Destination_Classic_ANSI_Old_Chilkat and iImapWriteApi. The outer try swallows every
        /// exception, so the method returns without any report when something unhandled goes wrong.
        /// </summary>
        public void ReadFolderStructure_Mdaemon(int iSavingType, MboxrdStorageReader objMStorageReader, FolderInfo folderInfo_Write, string folderPath, string strTreePath, string strCurrentFolder, ImapClient clientImapTarget, Chilkat.Imap clientImapTargetChilkat, MailBee.ImapMail.Imap clientImapTargetX)
        {
            try
            {
                // Both progress counters are reset before the connection attempt, so the UI does
                // not show figures left over from an earlier run while the source is being
                // contacted.
                SetProgresss_publicvar(0);
                SetProgressValue_publicvar(0);

                // The source client is declared outside the try blocks because the connect block,
                // the per-folder fetch loop, the reconnect logic and the final Disconnect all use
                // the same instance.
                Chilkat.Imap chilkatIMAP = null;
                try
                {
                    // Construction and unlocking have their own try. An exception here shows an
                    // error dialog and returns before any connection is attempted, so no later
                    // code runs with an unusable client.
                    chilkatIMAP = new Chilkat.Imap();
                    bool success = chilkatIMAP.UnlockComponent("CHILKAT_UNLOCK_CODE_PLACEHOLDER");
                }
                catch
                {
                    MessageBoxButtons messageBoxButtons = MessageBoxButtons.OK;
                    DialogResult dialogResult;
                    dialogResult = MessageBox.Show("IMAP COM UnlockComponent() failed", cnWizardAppName, messageBoxButtons, MessageBoxIcon.Error);
                    return;
                }

                try
                {
                    try
                    {
                        // The source user name is written to the log under a fixed key. Any
                        // logging failure is ignored so that logging can never stop the copy.
                        WriteToLogFile("Source_Email_Mbox_IMAP_Server=" + strMDaemonUserName);
                    }
                    catch
                    {
                    }

                    // SSL is switched on and the port is set before Connect, because Connect uses
                    // whatever settings the object holds at that moment. The reconnect code
                    // further down calls Connect again and relies on these settings still being in
                    // place.
                    chilkatIMAP.Ssl = true;
                    chilkatIMAP.Port = portMDaemon_IMAP;
                    bool bSuccessChilkat = chilkatIMAP.Connect(strMDaemonServer);

                    // The login flag starts as true, so a failed Connect alone triggers the
                    // failure branch through its first condition, and Login is never attempted on
                    // a connection that was not made.
                    bool bLoginChilkatIMAP_success = true;
                    if (bSuccessChilkat == true) bLoginChilkatIMAP_success = chilkatIMAP.Login(strMDaemonUserName, strMDaemonPassword);
                    // A failed connect or login shows a dialog, disconnects (ignoring any error
                    // from that) and returns without touching any selected folder.
                    if ((bSuccessChilkat != true) || (bLoginChilkatIMAP_success != true))
                    {

                        MessageBoxButtons messageBoxButtons = MessageBoxButtons.OK;
                        DialogResult dialogResult;
                        dialogResult = MessageBox.Show("Connect to IMAP Server Failed", cnWizardAppName, messageBoxButtons, MessageBoxIcon.Error);

                        try
                        {
                            chilkatIMAP.Disconnect();
                        }
                        catch
                        {
                        }
                        return;
                    }
                }
                catch
                {
                    // An exception anywhere in the connect and login block is reported to the user
                    // as a credentials problem, whatever its real cause. The client is then
                    // disconnected and the method ends.
                    string strStringErrorLogIMAP = "Please check Credentials";
                    DialogResult dialogResultIMAP = TopMostMessageBox.Show(strStringErrorLogIMAP, cnWizardAppName);

                    try
                    {
                        bool bDisconnectChilkat = chilkatIMAP.Disconnect();
                    }
                    catch
                    {
                    }
                    return;
                }

                // fsMNewFile is only closed and reset in the mbox branches, before a new folder's
                // writer is opened and after a folder has been fetched.
                System.IO.FileStream fsMNewFile = null;
                FolderInfo folderInfo_Write_Ori = folderInfo_Write;
                string folderPath_Ori = folderPath;
                // strFolderCheck holds the last mailbox that was impersonated, so the
                // impersonation log lines are written only when the target mailbox changes between
                // folders.
                string strFolderCheck = String.Empty;

                // ListSelectedPath and ListSelectedTags are read with the same index. The path
                // gives the destination names, and the tag gives the source mailbox name that is
                // selected on the server.
                for (int iPath = 0; iPath < ListSelectedPath.Count; iPath++)
                {
                    // The pause flag is checked before each folder. Besides the user, it is set by
                    // a cancelled folder select, a refused reconnect and an Abort answer to an
                    // append failure, and any of these ends the whole run at this point.
                    if (bk_AutoSave_Pause == true)
                    {
                        break;
                    }

                    SetProgressValue_publicvar(0);

                    // A fresh ExchangeFolderInfo is created for every folder. Only the Exchange
                    // branch replaces it with a real folder, and it is passed to
                    // WriteMessageToTarget whatever the saving type.
                    ExchangeFolderInfo exchangeFolderInfo = new ExchangeFolderInfo();

                    string strFolderMsg = String.Empty;
                    // Empty entries in the path list are skipped completely: no folder is built
                    // and nothing is fetched for them.
                    if (ListSelectedPath[iPath].Length > 0)
                    {
                        // Impersonating a different mailbox per folder happens only when the
                        // multiple-mailbox option is both checked and visible and the saving type
                        // is 11 or 23. Otherwise every folder is written through the client's
                        // current identity.
                        if (cb_Destination_Write_Multiple_Outlook_using_SMTP.Checked == true)
                            if (cb_Destination_Write_Multiple_Outlook_using_SMTP.Visible == true)
                                if ((iSavingType == 11) || (iSavingType == 23))
                                {
                                    try
                                    {
                                        // strFolderMsg is filled only when exactly one user is
                                        // selected. With several users it stays empty, and a
                                        // non-empty user name can then never match at index 0
                                        // below, so the folder is skipped.
                                        if (strSelectedUSERSaveMultiple.Count == 1)
                                            strFolderMsg = strSelectedUSERSaveMultiple[0];
                                    }
                                    catch (Exception)
                                    {
                                    }

                                    string strExchOutlookSMTPMailBox = String.Empty;
                                    bool bSkipFolder = false;
                                    try
                                    {
                                        // The first selected user whose name starts strFolderMsg
                                        // (ignoring case) supplies the SMTP address at the same
                                        // index in strSmtpUSEREmail. For example, a single
                                        // selected user "userA" makes strFolderMsg "userA", which
                                        // matches at index 0, so strSmtpUSEREmail[0] becomes the
                                        // mailbox. The two lists must stay aligned by index.
                                        for (int iU = 0; iU < strSelectedUSERSaveMultiple.Count; iU++)
                                        {
                                            try
                                            {
                                                if (strFolderMsg.IndexOf(strSelectedUSERSaveMultiple[iU], 0, strFolderMsg.Length, StringComparison.OrdinalIgnoreCase) == 0)
                                                {
                                                    strExchOutlookSMTPMailBox = strSmtpUSEREmail[iU];
                                                    break;
                                                }
                                            }
                                            catch
                                            {
                                            }
                                        }
                                        if (strExchOutlookSMTPMailBox != String.Empty)
                                        {
                                            try
                                            {
                                                try
                                                {
                                                    // An impersonation failure is ignored, but
                                                    // GetMailboxInfo on the next line is not. If that
                                                    // call throws, the outer catch sets bSkipFolder and
                                                    // the folder is left out.
                                                    Client.ImpersonateUser(ItemChoice.PrimarySmtpAddress, strExchOutlookSMTPMailBox);
                                                }
                                                catch (Exception) { }

                                                ExchangeMailboxInfo exchangeMailboxInfo = Client.GetMailboxInfo(strExchOutlookSMTPMailBox);

                                                // The mailbox info is kept in a shared field because
                                                // the Exchange folder step further down reads its
                                                // RootUri when cb_EWS_MailBoxEWS is checked.
                                                exchangeMailboxInfo_Impersonate = exchangeMailboxInfo;

                                                // The two log lines record the source user and the
                                                // destination mailbox only when the mailbox differs
                                                // from the previous folder's, which keeps
                                                // consecutive folders of one mailbox from repeating
                                                // them.
                                                if (strExchOutlookSMTPMailBox != strFolderCheck)
                                                {
                                                    if (strExchOutlookSMTPMailBox.Length > 0)
                                                    {
                                                        try
                                                        {
                                                            string strSaveMailBox = String.Empty;
                                                            strSaveMailBox = "Source_Email_Exchange_Write_Multiple_";
                                                            strSaveMailBox += "User_Impersonate";
                                                            strSaveMailBox += "=" + strFolderMsg;
                                                            WriteToLogFile(strSaveMailBox);

                                                            // The destination key names the Exchange variant for
                                                            // saving type 11 and the Office365 variant
                                                            // otherwise; only types 11 and 23 reach this point.
                                                            if (iSavingType == 11) strSaveMailBox = "Destination_Exchange_Write_Multiple_Mailbox";
                                                            else strSaveMailBox = "Destination_Office365_Write_Multiple_Mailbox";
                                                            strSaveMailBox += "=" + strExchOutlookSMTPMailBox;
                                                            WriteToLogFile(strSaveMailBox);
                                                        }
                                                        catch { }
                                                    }
                                                    strFolderCheck = strExchOutlookSMTPMailBox;
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                bSkipFolder = true;
                                            }
                                        }
                                        else
                                            bSkipFolder = true;
                                    }
                                    catch { }

                                    // A skipped folder jumps straight to the next path, so neither
                                    // the folder building nor the message fetch runs for it.
                                    if (bSkipFolder == true)
                                        continue;
                                }

                        try
                        {
                            string folderPathTemp = ListSelectedPath[iPath];
                            try
                            {
                                // Everything from the last "(" onward is cut off, for example
                                // "Root\Inbox(12)" becomes "Root\Inbox". When there is no "(",
                                // LastIndexOf returns -1, Substring throws, and the empty catch
                                // leaves the path unchanged.
                                folderPathTemp = folderPathTemp.Substring(0, folderPathTemp.LastIndexOf("("));
                            }
                            catch
                            {
                            }
                            // With both of these options checked, only folders whose path ends in
                            // "\inbox" or "][inbox" (ignoring case) are processed, and every other
                            // folder is skipped before anything is created for it.
                            if ((cb_Both_IMAP_Mdaemon.Checked == true) && (cb_All_Categories.Checked == true))
                            {
                                string strForderOld = folderPathTemp;
                                if (strForderOld.ToLower().EndsWith("\\inbox") == false)
                                    if (strForderOld.ToLower().EndsWith("][inbox") == false)
                                        continue;
                            }

                            folderInfo_Write = folderInfo_Write_Ori;
                            folderPath = folderPath_Ori;
                            strCurrentFolder = folderPathTemp;

                            // The preview text for the UI loses every "(…)" group and keeps at
                            // most the last 40 characters. For example, a 50-character path drops
                            // its first 10 characters and gets "..." in front, ending up 43
                            // characters long.
                            string strCurrentFodlerPreview = strCurrentFolder;
                            try
                            {
                                // The loop removes one parenthesised group per pass and stops when
                                // no "(" is left or a "(" has no ")" after it, so an unclosed
                                // group stays in the text.
                                while (true)
                                {
                                    int iPosStart2 = strCurrentFodlerPreview.IndexOf("(", 0);
                                    if (iPosStart2 == -1) break;
                                    int iPosEnd2 = strCurrentFodlerPreview.IndexOf(')', iPosStart2);
                                    if (iPosEnd2 != -1)
                                    {
                                        strCurrentFodlerPreview = strCurrentFodlerPreview.Remove(iPosStart2, iPosEnd2 - iPosStart2 + 1);
                                    }
                                    else
                                        break;
                                }
                            }
                            catch
                            { }
                            if (strCurrentFodlerPreview.Length > 40)
                            {
                                strCurrentFodlerPreview = strCurrentFodlerPreview.Remove(0, strCurrentFodlerPreview.Length - 40);
                                strCurrentFodlerPreview = "..." + strCurrentFodlerPreview;
                            }
                            strCurrentViewList = strCurrentFodlerPreview;

                            string folderPathTempSave = folderPathTemp;

                            // The first path segment is dropped from both copies, for example
                            // "Root\Inbox\Sub" becomes "Inbox\Sub". A path with no backslash has
                            // nothing to place below the destination root and is skipped.
                            int iPos = folderPathTempSave.IndexOf('\\');
                            if (iPos != -1)
                                folderPathTempSave = folderPathTempSave.Remove(0, iPos + 1);
                            else
                            {
                                continue;
                            }

                            iPos = strCurrentFolder.IndexOf('\\');
                            if (iPos != -1)
                                strCurrentFolder = strCurrentFolder.Remove(0, iPos + 1);
                            else
                            {
                                continue;
                            }

                            // iPos is set to a value other than -1 so that each segment loop below
                            // runs at least once; inside the loops -1 means no backslash is left.
                            iPos = 1;
                            // For saving type 0 every segment becomes a PST subfolder, and
                            // folderInfo_Write descends one level per segment. The compare value
                            // is the name as left by TranslateFolderName, taken before the rename
                            // replaces it, so special-folder detection in AddSubFolder_Mdaemon
                            // still works when a mapped name is used for display.
                            if (iSavingType == 0)
                            {
                                while (iPos != -1)
                                {
                                    iPos = folderPathTempSave.IndexOf('\\');
                                    if (iPos != -1)
                                    {
                                        string strTemp = folderPathTempSave.Substring(0, iPos);
                                        try
                                        {
                                            strTemp = strTemp.Substring(0, strTemp.LastIndexOf("("));
                                        }
                                        catch
                                        { }

                                        string strFolderNoRename = string.Empty;
                                        if (cb_MapFoldersToExchange.Checked == true)
                                        { strFolderNoRename = TranslateFolderName(ref strTemp); }

                                        string strTempCompareValue = strTemp;
                                        if (strFolderNoRename.Length > 0)
                                            strTemp = strFolderNoRename;

                                        folderInfo_Write = AddSubFolder_Mdaemon(folderInfo_Write, strTemp, strTempCompareValue);

                                        folderPathTempSave = folderPathTempSave.Remove(0, iPos + 1);
                                    }
                                    else
                                    {
                                        try
                                        {
                                            folderPathTempSave = folderPathTempSave.Substring(0, folderPathTempSave.LastIndexOf("("));
                                        }
                                        catch
                                        { }

                                        string strFolderNoRename = string.Empty;
                                        if (cb_MapFoldersToExchange.Checked == true)
                                        { strFolderNoRename = TranslateFolderName(ref folderPathTempSave); }

                                        string strFolderPathTempSave_Check = folderPathTempSave;
                                        if (strFolderNoRename.Length > 0)
                                            folderPathTempSave = strFolderNoRename;

                                        folderInfo_Write = AddSubFolder_Mdaemon(folderInfo_Write, folderPathTempSave, strFolderPathTempSave_Check);
                                        break;
                                    }
                                }
                            }
                            else if (iSavingType == 13)
                            {
                                // For destination type 21 only the last segment is used. It is
                                // appended to folderPath with "_", and the separator characters in
                                // the Constants list are replaced by "_". The result is cut to its
                                // first 20 characters and trimmed, which gives a single flat
                                // mailbox. For example, an empty folderPath and the segment "Sent
                                // Items(3)" give "Sent Items".
                                if (iDestinationType == 21)
                                {
                                    try
                                    {
                                        while (iPos != -1)
                                        {
                                            iPos = folderPathTempSave.IndexOf('\\');
                                            if (iPos == -1)
                                            {
                                                break;
                                            }
                                            folderPathTempSave = folderPathTempSave.Remove(0, iPos + 1);
                                        }

                                        try
                                        {
                                            folderPathTempSave = folderPathTempSave.Substring(0, folderPathTempSave.LastIndexOf("("));
                                        }
                                        catch
                                        {
                                        }
                                        folderPathTempSave = folderPathTempSave.Trim();
                                        if (bSpecialCharactersChange == true)
                                            folderPathTempSave = folderPathTempSave.Replace('.', '_');

                                        string strResult = String.Empty;

                                        if (cb_MapFoldersToExchange.Checked == true)
                                        {
                                            strResult = TranslateFolderName(ref folderPathTempSave);
                                        }
                                        if (strResult.Length > 0)
                                            folderPathTempSave = strResult;

                                        // folderPath carries over from the restored root, so a
                                        // non-empty root becomes the prefix of the flat name, for
                                        // example root "Import" plus "Sent" gives "Import_Sent".
                                        if (folderPath.Length == 0)
                                            folderPath = folderPathTempSave;
                                        else
                                            folderPath = folderPath + "_" + folderPathTempSave;
                                        folderPath = folderPath.Replace(Constants.cn_TRENNZEICHEN, "_");
                                        folderPath = folderPath.Replace(Constants.TextToFind1, "_");
                                        folderPath = folderPath.Replace(Constants.TextToFind2, "_");
                                        folderPath = folderPath.Replace(Constants.TextToFind3, "_");
                                        folderPath = folderPath.Replace(Constants.TextToFind4, "_");
                                        folderPath = folderPath.Replace(Constants.TextToFind5, "_");
                                        folderPath = folderPath.Replace(Constants.TextToFind8, "_");
                                        folderPath = folderPath.Replace(Constants.TextToFind9, "_");
                                        folderPath = folderPath.Replace(Constants.TextToFind10, "_");
                                        folderPath = folderPath.Replace(Constants.TextToFind11, "_");
                                        if (folderPath.Length > 20) folderPath = folderPath.Remove(20, folderPath.Length - 20);
                                        folderPath = folderPath.Trim();

                                        // The client used to create the folder follows the same
                                        // choice as the message writer: Chilkat when the radio
                                        // button is checked, the Aspose ImapClient when
                                        // iImapWriteApi is 0, and otherwise MailBee. Only MailBee
                                        // checks first whether the folder exists. Every error is
                                        // swallowed, and the messages are then appended to
                                        // folderPath as built.
                                        if (this.rb_Destination_Classic_ANSI_Old_Chilkat.Checked == true)
                                        {
                                            bool bCreatedChilkat = clientImapTargetChilkat.CreateMailbox(folderPath);
                                        }
                                        else if (iImapWriteApi == 0)
                                            clientImapTarget.CreateFolder(folderPath);
                                        else
                                        {
                                            MailBee.ImapMail.FolderCollection folders = clientImapTargetX.DownloadFolders(false, null, folderPath);
                                            if (folders.Count == 0)
                                                clientImapTargetX.CreateFolder(folderPath);
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                                else if (this.rb_Destination_Classic_ANSI_Old_Chilkat.Checked == true)
                                {
                                    // In the Chilkat branch each segment is turned into a
                                    // separator-prefixed name by GetImapFolderToCreate, and
                                    // CreateMailbox_Chilkat extends folderPath by reference. Only
                                    // the last segment passes bLastFolder as true, which enables
                                    // the reconnect and flat-name fallback for the mailbox that
                                    // actually receives the messages.
                                    while (iPos != -1)
                                    {
                                        iPos = folderPathTempSave.IndexOf('\\');
                                        if (iPos != -1)
                                        {
                                            string strTemp = folderPathTempSave.Substring(0, iPos);
                                            string strFolderToCreate = GetImapFolderToCreate(ref strTemp, folderPath);
                                            CreateMailbox_Chilkat(clientImapTargetChilkat, ref folderPath, strTemp, strFolderToCreate, false, folderPath_Ori);
                                            folderPathTempSave = folderPathTempSave.Remove(0, iPos + 1);
                                        }
                                        else
                                        {
                                            string strTemp = folderPathTempSave;
                                            string strFolderToCreate = GetImapFolderToCreate(ref strTemp, folderPath);
                                            CreateMailbox_Chilkat(clientImapTargetChilkat, ref folderPath, strTemp, strFolderToCreate, true, folderPath_Ori);
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    // The MailBee client is replaced by a new, logged-in instance
                                    // when it reports that it is disconnected. Because the
                                    // parameter is later passed by reference to
                                    // WriteMessageToTarget, the uploads for this folder use the
                                    // new connection.
                                    if (iImapWriteApi == 1)
                                    {
                                        try
                                        {
                                            if (clientImapTargetX.IsConnected == false)
                                            {
                                                try
                                                {
                                                    clientImapTargetX = new MailBee.ImapMail.Imap();
                                                    if (clientImapTargetX.Connect(IMAPServer_dest, portIMAP_dest))
                                                    {
                                                        clientImapTargetX.Login(strUserName_dest, strPassword_dest);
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

                                    // The same per-segment walk as in the Chilkat branch, but
                                    // CreateFolder_Imap picks the Aspose or MailBee client through
                                    // iImapWriteApi and applies its own fallbacks for corrupt,
                                    // too-long or invalid names.
                                    while (iPos != -1)
                                    {
                                        iPos = folderPathTempSave.IndexOf('\\');
                                        if (iPos != -1)
                                        {
                                            string strTemp = folderPathTempSave.Substring(0, iPos);
                                            string strFolderToCreate = GetImapFolderToCreate(ref strTemp, folderPath);
                                            CreateFolder_Imap(clientImapTarget, clientImapTargetX, ref folderPath, strFolderToCreate);
                                            folderPathTempSave = folderPathTempSave.Remove(0, iPos + 1);
                                        }
                                        else
                                        {
                                            string strTemp = folderPathTempSave;
                                            string strFolderToCreate = GetImapFolderToCreate(ref strTemp, folderPath);
                                            CreateFolder_Imap(clientImapTarget, clientImapTargetX, ref folderPath, strFolderToCreate);
                                            break;
                                        }
                                    }
                                }
                            }
                            else if ((iSavingType == 11) || (iSavingType == 23))
                            {
                                // The Exchange folder name is the text that starts 12 characters
                                // past the last Constants.cn_TRENNZEICHEN_PST2, or the whole
                                // current folder when that marker is absent.
                                try
                                {
                                    string strFolderQuery = string.Empty;
                                    int iPosFolder = strCurrentFolder.LastIndexOf(Constants.cn_TRENNZEICHEN_PST2);
                                    if (iPosFolder != -1) strFolderQuery = strCurrentFolder.Substring(iPosFolder + 12);
                                    else strFolderQuery = strCurrentFolder;

                                    // Every "(…)" group is removed and the remaining text is
                                    // trimmed after each removal, so "Inbox (3)" becomes "Inbox".
                                    try
                                    {
                                        while (true)
                                        {
                                            int iPosStart2 = strFolderQuery.IndexOf("(", 0);
                                            if (iPosStart2 == -1) break;
                                            int iPosEnd2 = strFolderQuery.IndexOf(')', iPosStart2);
                                            if (iPosEnd2 != -1)
                                            {
                                                strFolderQuery = strFolderQuery.Remove(iPosStart2, iPosEnd2 - iPosStart2 + 1);
                                                strFolderQuery = strFolderQuery.Trim();
                                            }
                                            else
                                                break;
                                        }
                                    }
                                    catch
                                    { }

                                    // When folder mapping is on, each backslash-separated segment
                                    // goes through TranslateFolderName, and the non-empty results
                                    // are joined again with backslashes. The query changes only if
                                    // the joined result is non-empty.
                                    if (cb_MapFoldersToExchange.Checked == true)
                                    {
                                        string strFolderTempMulti = strFolderQuery;

                                        string strFolderRes = string.Empty;
                                        int iPosDelimiter = 1;
                                        while (iPosDelimiter != -1)
                                        {
                                            iPosDelimiter = strFolderTempMulti.IndexOf('\\');
                                            if (iPosDelimiter != -1)
                                            {
                                                string strTemp = strFolderTempMulti.Substring(0, iPosDelimiter);
                                                string strFolderResSub = string.Empty;
                                                if (cb_MapFoldersToExchange.Checked == true) { strFolderResSub = TranslateFolderName(ref strTemp); }
                                                if (strFolderResSub.Length > 0) strTemp = strFolderResSub;

                                                if (strFolderRes.Length == 0) strFolderRes += strTemp;
                                                else strFolderRes = strFolderRes + '\\' + strTemp;

                                                strFolderTempMulti = strFolderTempMulti.Remove(0, iPosDelimiter + 1);
                                            }
                                            else
                                            {
                                                string strFolderTempSingle = strFolderTempMulti;
                                                string strFolderResSub = string.Empty;
                                                if (cb_MapFoldersToExchange.Checked == true) { strFolderResSub = TranslateFolderName(ref strFolderTempSingle); }
                                                if (strFolderResSub.Length > 0) strFolderTempSingle = strFolderResSub;

                                                if (strFolderRes.Length == 0) strFolderRes += strFolderTempSingle;
                                                else strFolderRes = strFolderRes + '\\' + strFolderTempSingle;
                                            }
                                        }
                                        if (strFolderRes.Length > 0) strFolderQuery = strFolderRes;
                                    }

                                    // Backslashes become Constants.cn_TRENNZEICHEN, and
                                    // strExchangeRootFolder, when set, is put in front of the name
                                    // followed by the same separator. The finished path is looked
                                    // up and, if not found, created.
                                    string strFolderPathTemp = strFolderQuery.Replace("\\", Constants.cn_TRENNZEICHEN);
                                    string strFolderPath = string.Empty;
                                    if (strExchangeRootFolder.Length > 0)
                                        strFolderPath = strExchangeRootFolder + Constants.cn_TRENNZEICHEN + strFolderPathTemp;
                                    else
                                        strFolderPath = strFolderPathTemp;
                                    strFolderPath = strFolderPath.Trim();

                                    ExchangeFolderInfo exchangeFolderInfo_1 = null;
                                    try
                                    {
                                        // A failed lookup counts as a missing folder. The folder
                                        // is then created under the impersonated mailbox's root
                                        // URI when cb_EWS_MailBoxEWS is checked, or under the
                                        // public-folders root constant otherwise. If creation
                                        // throws, exchangeFolderInfo stays the empty object from
                                        // the start of the iteration.
                                        exchangeFolderInfo_1 = Client.GetFolderInfo(strFolderPath);
                                    }
                                    catch
                                    {
                                    }

                                    string strFolderRootUrl = string.Empty;
                                    if (cb_EWS_MailBoxEWS.Checked == true)
                                        strFolderRootUrl = exchangeMailboxInfo_Impersonate.RootUri;
                                    else
                                        strFolderRootUrl = Constants.cn_WIZARD_EWS_ALLPUBLICFOLDERSROOT;

                                    if (exchangeFolderInfo_1 == null)
                                        exchangeFolderInfo = Client.CreateFolder(strFolderRootUrl, strFolderPath);
                                    else
                                        exchangeFolderInfo = exchangeFolderInfo_1;
                                }
                                catch (Exception)
                                {
                                }
                            }
                            else if (iSavingType == 12)
                            {
                                // For saving type 12 the previous folder's stream and writer are
                                // closed first, so each source folder gets its own mbox file and
                                // the previous file is flushed before the next one is opened.
                                try
                                {
                                    if (fsMNewFile != null)
                                    {
                                        fsMNewFile.Close();
                                        fsMNewFile = null;
                                    }
                                    if (mbox_writer_single_MBOX != null)
                                    {
                                        mbox_writer_single_MBOX.Dispose();
                                        mbox_writer_single_MBOX = null;
                                    }
                                }
                                catch
                                {
                                }
                                // For a segment whose directory does not exist yet, a directory
                                // named after the segment plus Constants.cn_MBOX_FILENAME is
                                // created, and folderPath descends into it. A writer is opened on
                                // the file at folderPath\segment if no file is there. When the
                                // directory already exists, folderPath just descends by the plain
                                // name. The last segment always gets a new directory and a new
                                // writer, which is the one WriteMessageToTarget writes to.
                                // strFileName_to_check is a shared field that holds the writer's
                                // file path.
                                while (iPos != -1)
                                {
                                    iPos = folderPathTempSave.IndexOf('\\');
                                    if (iPos != -1)
                                    {
                                        string strTemp = folderPathTempSave.Substring(0, iPos);
                                        try
                                        {
                                            strTemp = strTemp.Substring(0, strTemp.LastIndexOf("("));
                                        }
                                        catch
                                        {
                                        }
                                        strTemp = strTemp.Trim();
                                        if (Directory.Exists(folderPath + '\\' + strTemp) != true)
                                        {
                                            string strTemp_ful = folderPath + "\\" + strTemp;
                                            folderPath = folderPath + '\\' + strTemp + Constants.cn_MBOX_FILENAME;
                                            DirectoryInfo StopbitsDirectory = Directory.CreateDirectory(folderPath);
                                            strFileName_to_check = strTemp_ful;
                                            if (System.IO.File.Exists(strFileName_to_check) != true)
                                            {
                                                if (mbox_writer_single_MBOX != null)
                                                {
                                                    mbox_writer_single_MBOX.Dispose();
                                                    mbox_writer_single_MBOX = null;
                                                }
                                                mbox_writer_single_MBOX = new MboxrdStorageWriter(strFileName_to_check, false);
                                            }
                                        }
                                        else
                                        {
                                            folderPath = folderPath + '\\' + strTemp;
                                        }
                                        folderPathTempSave = folderPathTempSave.Remove(0, iPos + 1);
                                    }
                                    else
                                    {
                                        string strTemp = folderPathTempSave;
                                        try
                                        {
                                            strTemp = strTemp.Substring(0, strTemp.LastIndexOf("("));
                                        }
                                        catch
                                        {
                                        }
                                        strTemp = strTemp.Trim();
                                        string strTemp_ful = folderPath + "\\" + strTemp;
                                        folderPath = folderPath + '\\' + strTemp + Constants.cn_MBOX_FILENAME;
                                        DirectoryInfo StopbitsDirectory = Directory.CreateDirectory(folderPath);
                                        strFileName_to_check = strTemp_ful;
                                        if (mbox_writer_single_MBOX != null)
                                        {
                                            mbox_writer_single_MBOX.Dispose();
                                            mbox_writer_single_MBOX = null;
                                        }
                                        mbox_writer_single_MBOX = new MboxrdStorageWriter(strFileName_to_check, false);
                                        break;
                                    }
                                }
                            }
                            else if (iSavingType == 24)
                            {
                                // Saving type 24, and type 25 without the multiple-folders option,
                                // only make sure the root directory exists. Every source folder
                                // then writes into that one directory: one shared list file for
                                // type 24, and all saved attachments for type 25.
                                if (Directory.Exists(folderPath) != true)
                                {
                                    DirectoryInfo StopbitsDirectory = Directory.CreateDirectory(folderPath);
                                }
                            }
                            else if ((iSavingType == 25) && (cb_Destination_Write_Multilpe_MBOX_Folders.Checked == false))
                            {
                                if (Directory.Exists(folderPath) != true)
                                {
                                    DirectoryInfo StopbitsDirectory = Directory.CreateDirectory(folderPath);
                                }
                            }
                            else if (iSavingType != 27)
                            {
                                if (iSavingType == 26)
                                {
                                    folderPath = folderPath + '\\' + Constants.cnMailFolderNam;
                                    if (Directory.Exists(folderPath) != true)
                                    {
                                        DirectoryInfo StopbitsDirectory = Directory.CreateDirectory(folderPath);
                                    }
                                }

                                while (iPos != -1)
                                {
                                    iPos = folderPathTempSave.IndexOf('\\');
                                    string strTemp = string.Empty;
                                    if (iPos != -1)
                                        strTemp = folderPathTempSave.Substring(0, iPos);
                                    else
                                        strTemp = folderPathTempSave;
                                    try
                                    {
                                        strTemp = strTemp.Substring(0, strTemp.LastIndexOf("("));
                                    }
                                    catch
                                    {
                                    }
                                    strTemp = strTemp.Trim();

                                    if (Directory.Exists(folderPath + '\\' + strTemp) != true)
                                    {
                                        folderPath = folderPath + '\\' + strTemp;
                                        DirectoryInfo StopbitsDirectory = Directory.CreateDirectory(folderPath);
                                    }
                                    else
                                    {
                                        folderPath = folderPath + '\\' + strTemp;
                                    }

                                    // The check comes after the directory step so that the last
                                    // segment, which has no backslash after it, is still created
                                    // before the loop ends.
                                    if (iPos == -1)
                                        break;
                                    folderPathTempSave = folderPathTempSave.Remove(0, iPos + 1);
                                }
                            }
                        }
                        catch
                        {
                        }

                        // For saving type 4 the mbox file is placed inside the folder's own
                        // directory and named after it, for example folderPath "Out\Inbox" gives
                        // "Out\Inbox\Inbox" plus Constants.cn_MBOX_File_Extention. Any earlier
                        // writer is disposed first.
                        if (iSavingType == 4)
                        {
                            string strFolderNew = string.Empty;
                            int iPosX = folderPath.LastIndexOf('\\');
                            if (iPosX != -1)
                                strFolderNew = folderPath.Substring(iPosX + 1);
                            string strFolderNewX = folderPath + '\\' + strFolderNew + Constants.cn_MBOX_File_Extention;
                            if (mbox_writer_single_MBOX != null)
                            {
                                mbox_writer_single_MBOX.Dispose();
                                mbox_writer_single_MBOX = null;
                            }
                            mbox_writer_single_MBOX = new MboxrdStorageWriter(strFolderNewX, false);
                        }

                        // Begin to fetch single messages
                        try
                        {
                            bool bFetchError = false;
                            // The tag gives the mailbox name as the source server knows it. Its
                            // "(…)" suffix is removed, and a tag without "(" leaves the name
                            // empty, in which case nothing is fetched for this folder.
                            string strCurMultiIMAP = ListSelectedTags[iPath];

                            string strCurMultiIMAP_Path = string.Empty;
                            try
                            {
                                strCurMultiIMAP_Path = strCurMultiIMAP.Substring(0, strCurMultiIMAP.LastIndexOf("("));
                            }
                            catch
                            {
                            }

                            if (strCurMultiIMAP_Path.Length > 0)
                            {
                                try
                                {
                                    // The log line is the mailbox name with a leading "a".
                                    string strDebugX = "a" + strCurMultiIMAP_Path;
                                    WriteToLogFile(strDebugX);
                                }
                                catch
                                {
                                }

                                bool bSelected = false;
                                DialogResult resultSelect;
                                // The select is retried for as long as the user answers Retry. A
                                // Cancel leaves bSelected false, which sets the pause flag, so the
                                // message loop below stops at once and the folder loop stops at
                                // the next path.
                                do
                                {
                                    if (chilkatIMAP.SelectMailbox(strCurMultiIMAP_Path) == true)
                                    {
                                        bSelected = true;
                                        break;
                                    }
                                    MessageBoxButtons mbButtonsX = MessageBoxButtons.RetryCancel;
                                    resultSelect = MessageBox.Show(Constants.cn_Select_Folder_Retry_Question, cnWizardAppName, mbButtonsX, MessageBoxIcon.Question);
                                }
                                while (resultSelect == DialogResult.Retry);
                                if (bSelected == false)
                                    bk_AutoSave_Pause = true;

                                // PeekMode makes the fetches leave the source messages' \Seen flag
                                // untouched, so the copy does not mark mail as read on the server.
                                chilkatIMAP.PeekMode = true;
                                // All four counters are per folder. iFetched counts messages
                                // fetched without error, iMailCount counts messages handed to the
                                // writer and also names the temporary files, iDone counts messages
                                // (or, for type 25, attachments) actually written, and
                                // iAttachmentCount counts attachments saved by type 25.
                                int iAttachmentCount = 0;
                                int iDone = 0;
                                int iFetched = 0;
                                int iMailCount = 0;
                                string strMessageNumber = string.Empty;
                                string strMessageInfo = string.Empty;

                                // Messages are addressed by sequence numbers from 1 to
                                // NumMessages; the second argument of FetchSingle being false
                                // selects sequence numbers rather than UIDs.
                                for (int iM = 1; iM <= chilkatIMAP.NumMessages; iM++)
                                {
                                    if (bk_AutoSave_Pause == true)
                                    {
                                        break;
                                    }
                                    // When bCreateOne20KB is set, a folder stops after 20 saved
                                    // attachments for saving type 25, or after 25 written messages
                                    // for every other type. The same limits are checked again
                                    // after the fetch because the counters change inside
                                    // WriteMessageToTarget.
                                    if ((iSavingType == 25) && bCreateOne20KB)
                                    {
                                        if (iAttachmentCount >= 20)
                                            break;
                                    }
                                    else if (bCreateOne20KB && (iMailCount >= 25))
                                    {
                                        break;
                                    }

                                    Chilkat.Email mms = null;
                                    mms = chilkatIMAP.FetchSingle(iM, false);
                                    // A null fetch result skips the message without setting
                                    // bFetchError, so no reconnect is tried for it.
                                    if (mms != null)
                                    {
                                        try
                                        {
                                            if (bk_AutoSave_Pause == true)
                                            {
                                                break;
                                            }
                                            if (bCreateOne20KB && (iSavingType == 25) && (iAttachmentCount >= 20))
                                            {
                                                break;
                                            }
                                            if (bCreateOne20KB && (iSavingType != 25) && (iMailCount >= 25))
                                            {
                                                break;
                                            }

                                            ++iFetched;
                                            SetProgresss_publicvar(iFetched);

                                            try
                                            {
                                                strMessageNumber = iFetched.ToString();
                                                // Subject, sender and date are kept only for the
                                                // error log written when this message fails later
                                                // on.
                                                strMessageInfo = mms.Subject + " - " + mms.From + " - " + mms.EmailDate.ToString();
                                            }
                                            catch
                                            {
                                            }

                                            bool bWriteIT = true;
                                            // With the advanced filter on, check_msg_rule decides
                                            // whether the message is written at all. A rejected
                                            // message is not saved to disk and not counted.
                                            if (cb_Advanced_Filter.Checked == true)
                                                bWriteIT = check_msg_rule(mms);

                                            // The temporary EML is named from iMailCount. Because
                                            // iMailCount only grows when a message is written,
                                            // rejected messages reuse a name, which is harmless
                                            // since the file is deleted at the end of every
                                            // iteration.
                                            string strTempEml = Path.GetTempPath();
                                            strTempEml = strTempEml + iMailCount.ToString() + Constants.cn_EML_File_Extention;
                                            try
                                            {
                                                if (bWriteIT == true)
                                                {
                                                    bool bSaved = mms.SaveEml(strTempEml);
                                                    if ((iDestinationType == 18) || (iDestinationType == 27))
                                                        if (bSaved == true)
                                                        {
                                                            FileInfo fileInfoEml = new FileInfo(strTempEml);
                                                            // For destination types 18 and 27, messages whose
                                                            // EML is 26214400 bytes (25 × 1024 × 1024) or larger
                                                            // are dropped. The temporary file is still deleted
                                                            // below.
                                                            if (fileInfoEml.Length < 26214400L) bWriteIT = true;
                                                            else bWriteIT = false;
                                                        }
                                                }
                                            }
                                            catch
                                            {
                                            }

                                            // The writer is reached only when the filter and size
                                            // checks passed and the temporary EML really exists,
                                            // so a failed SaveEml skips the message silently.
                                            if ((bWriteIT == true) && (System.IO.File.Exists(strTempEml) == true))
                                            {
                                                MailMessage objMailMessage = MailMessage.Load(strTempEml);
                                                // In headers-only mode the plain and HTML bodies,
                                                // the attachments and the linked resources are
                                                // removed from the loaded message before it is
                                                // written. Each removal is tried on its own, so one
                                                // failure does not stop the others.
                                                if ((cb_Both_IMAP_Mdaemon.Checked == true) && (cb_Source_Email_IMAP_Headers_Only.Checked == true))
                                                {
                                                    try
                                                    {
                                                        objMailMessage.Body = "";
                                                        objMailMessage.HtmlBody = "";
                                                    }
                                                    catch
                                                    {
                                                    }
                                                    try
                                                    {
                                                        if (objMailMessage.Attachments != null)
                                                            if (objMailMessage.Attachments.Count > 0)
                                                                objMailMessage.Attachments.Clear();
                                                    }
                                                    catch
                                                    {
                                                    }
                                                    try
                                                    {
                                                        if (objMailMessage.LinkedResources != null)
                                                            if (objMailMessage.LinkedResources.Count > 0)
                                                                objMailMessage.LinkedResources.Clear();
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }

                                                // Clients and counters are passed by reference
                                                // because a retry in the writer can replace a client
                                                // and the writer advances the counters that the
                                                // limits above depend on.
                                                WriteMessageToTarget(iSavingType, objMailMessage, strTempEml, folderInfo_Write, folderPath, strTreePath, strCurrentFolder, exchangeFolderInfo, ref clientImapTarget, clientImapTargetChilkat, ref clientImapTargetX, ref iMailCount, ref iDone, ref iAttachmentCount);
                                            }

                                            try
                                            {
                                                // The temporary EML is deleted whether or not the
                                                // message was written, so temporary files do not
                                                // pile up across a large folder.
                                                System.IO.File.Delete(strTempEml);
                                            }
                                            catch
                                            {
                                            }
                                        }
                                        catch
                                        {
                                            // An exception while handling a message logs the
                                            // failing fetch number and, if known, its subject,
                                            // sender and date. It then sets bFetchError, which
                                            // triggers the reconnect logic below. The failed
                                            // message itself is not tried again.
                                            try
                                            {
                                                string strStringErrorLog = Constants.cnFetchMail_Failed + iFetched.ToString();
                                                WriteToLogFile(strStringErrorLog);
                                                if (strMessageInfo.Length > 0)
                                                {
                                                    strStringErrorLog = "Error: " + strMessageNumber + "/" + strMessageInfo + Constants.cnFetchMail_Error_End;
                                                    WriteToLogFile(strStringErrorLog);
                                                }
                                            }
                                            catch
                                            {
                                            }
                                            bFetchError = true;
                                        }
                                    }

                                    // After a 5-second pause the client disconnects and tries to
                                    // connect and log in. If that fails, a Yes/No dialog allows
                                    // one more attempt, followed by a Retry/Cancel dialog for the
                                    // next round. Success clears bFetchError; No or Cancel sets
                                    // the pause flag. The mailbox is selected again in either case
                                    // so that the next sequence number refers to the same folder.
                                    if (bFetchError)
                                    {
                                        Thread.Sleep(5000);
                                        try
                                        {
                                            chilkatIMAP.Disconnect();
                                        }
                                        catch
                                        {
                                        }
                                        try
                                        {
                                            bool bReconnected = false;
                                            while (true)
                                            {
                                                if (chilkatIMAP.Connect(strMDaemonServer) && chilkatIMAP.Login(strMDaemonUserName, strMDaemonPassword))
                                                {
                                                    bReconnected = true;
                                                    break;
                                                }
                                                DialogResult resultReconnect = MessageBox.Show(Constants.cn_Reconnect_Question, cnWizardAppName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                                if (resultReconnect == DialogResult.No)
                                                    break;
                                                if (chilkatIMAP.Connect(strMDaemonServer) && chilkatIMAP.Login(strMDaemonUserName, strMDaemonPassword))
                                                {
                                                    bReconnected = true;
                                                    break;
                                                }
                                                if (MessageBox.Show(Constants.cn_Select_Folder_Retry_Question, cnWizardAppName, MessageBoxButtons.RetryCancel, MessageBoxIcon.Question) != DialogResult.Retry)
                                                    break;
                                            }
                                            if (bReconnected)
                                                bFetchError = false;
                                            else
                                                bk_AutoSave_Pause = true;
                                        }
                                        catch
                                        {
                                        }
                                        try
                                        {
                                            chilkatIMAP.SelectMailbox(strCurMultiIMAP_Path);
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }

                                // Finish fetching mails in one folder
                                try
                                {
                                    // The end-of-folder log gives the attachment count for saving
                                    // type 25, and written/total messages otherwise, for example
                                    // 17 of 20 as "=17/20".
                                    if (iSavingType == 25)
                                    {
                                        string strStringErrorLog = Constants.cnFinish_Progress_Message + "=" + iAttachmentCount.ToString();
                                        WriteToLogFile(strStringErrorLog);
                                    }
                                    else
                                    {
                                        string strStringErrorLog = Constants.cnFinish_Progress_Detail + "=" + iDone.ToString() + "/" + chilkatIMAP.NumMessages.ToString();
                                        WriteToLogFile(strStringErrorLog);
                                    }
                                }
                                catch
                                {
                                }

                                // The mbox writers are disposed at the end of each folder so that
                                // the file is complete before the next folder opens a new one.
                                // Type 12 also closes the stream and clears the field.
                                if ((iSavingType == 4) && (mbox_writer_single_MBOX != null))
                                    mbox_writer_single_MBOX.Dispose();
                                else if ((iSavingType == 12) && (mbox_writer_single_MBOX != null))
                                {
                                    if (fsMNewFile != null)
                                    {
                                        fsMNewFile.Close();
                                        fsMNewFile = null;
                                    }
                                    if (mbox_writer_single_MBOX != null)
                                    {
                                        mbox_writer_single_MBOX.Dispose();
                                        mbox_writer_single_MBOX = null;
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                try
                {
                    // The source connection is closed once after all folders, and a failure to
                    // disconnect is ignored.
                    bool bDisconnect = chilkatIMAP.Disconnect();
                }
                catch
                {
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes one message into the target that the engine prepared for its folder, by saving type; every
        /// engine (IMAP, MDaemon, POP3, Exchange) calls it for each message that passes its filters.
        /// </summary>
        private void WriteMessageToTarget(int iSavingType, MailMessage objMailMessage, string strTempEml, FolderInfo folderInfo_Write, string folderPath, string strTreePath, string strCurrentFolder, ExchangeFolderInfo exchangeFolderInfo, ref ImapClient clientImapTarget, Chilkat.Imap clientImapTargetChilkat, ref MailBee.ImapMail.Imap clientImapTargetX, ref int iMailCount, ref int iDone, ref int iAttachmentCount)
        {
                                                // The MAPI copy is made once per message and then
                                                // serves the file-name builder, the PST writer, the
                                                // attachment lists, the date fallbacks and the Notes
                                                // fields.
                                                MapiMessage objMapiMessage = MapiMessage.FromMailMessage(objMailMessage);
                                                // iMailCount is raised before writing, so it counts
                                                // attempts rather than successes, and it also
                                                // numbers the temporary and fallback file names
                                                // below. The progress bar shows saved attachments
                                                // for type 25 and this count otherwise.
                                                ++iMailCount;
                                                if (iSavingType == 25) SetProgressValue_publicvar(iAttachmentCount);
                                                else SetProgressValue_publicvar(iMailCount);

                                                if (iSavingType == 0)
                                                {
                                                    // Saving type 0 adds the message to the PST folder
                                                    // that ReadFolderStructure_Mdaemon built for the
                                                    // current source folder.
                                                    string strEntryId = folderInfo_Write.AddMessage(objMapiMessage);
                                                    ++iDone;
                                                }
                                                else if (iSavingType == 1)
                                                {
                                                    // Saving type 1 writes a Unicode MSG file that keeps
                                                    // the original dates, under the name from
                                                    // createFileName_cust_MapiMessage, which
                                                    // GetExportFileName has checked for clashes and
                                                    // validity.
                                                    string strFNewe = createFileName_cust_MapiMessage(objMapiMessage, objMailMessage, iMailCount, strTreePath);
                                                    string strFileExport = GetExportFileName(folderPath, strFNewe, iMailCount, Constants.cn_msg_File_Extention, Constants.cn_msg_File_Extention);
                                                    MsgSaveOptions msgSaveOptionsX = new MsgSaveOptions(MailMessageSaveType.OutlookMessageFormatUnicode);
                                                    msgSaveOptionsX.PreserveOriginalDates = true;
                                                    objMailMessage.Save(strFileExport, msgSaveOptionsX);
                                                    ++iDone;
                                                }
                                                else if (iSavingType == 3)
                                                {
                                                    // Destination type 7 writes MHTML directly. Every
                                                    // other destination goes through a temporary MSG
                                                    // file in folderPath that is reloaded and saved as
                                                    // HTML. The review table from BuildMessageReviewHtml
                                                    // is then put in front of that HTML, and the file is
                                                    // written again as UTF-8.
                                                    if (iDestinationType == 7)
                                                    {
                                                        string strFNewe = createFileName_cust_MapiMessage(objMapiMessage, objMailMessage, iMailCount, strTreePath);
                                                        string strFileExport = GetExportFileName(folderPath, strFNewe, iMailCount, Constants.cn_MHT_File_Extention, Constants.cn_MHT_File_Extention);
                                                        objMailMessage.Save(strFileExport, SaveOptions.DefaultMhtml);
                                                        ++iDone;
                                                    }
                                                    else
                                                    {
                                                        string strFileMsg = folderPath + Constants.cn_Temp_File_Prefix + iMailCount.ToString() + Constants.cn_msg_File_Extention;
                                                        MsgSaveOptions msgSaveOptionsX = new MsgSaveOptions(MailMessageSaveType.OutlookMessageFormatUnicode);
                                                        msgSaveOptionsX.PreserveOriginalDates = true;
                                                        objMailMessage.Save(strFileMsg, msgSaveOptionsX);
                                                        try
                                                        {
                                                            MailMessage messageHtml = MailMessage.Load(strFileMsg);
                                                            string strFNewe = createFileName_cust_MapiMessage(objMapiMessage, objMailMessage, iMailCount, strTreePath);
                                                            string strFileHtml = GetExportFileName(folderPath, strFNewe, iMailCount, Constants.cn_HTML_File_Extention, Constants.cn_HTML_File_Extention);
                                                            messageHtml.Save(strFileHtml, SaveOptions.DefaultHtml);
                                                            if (System.IO.File.Exists(strFileMsg)) System.IO.File.Delete(strFileMsg);
                                                            byte[] bytes = System.IO.File.ReadAllBytes(strFileHtml);
                                                            MapiMessage messageMapiHtml = MapiMessage.FromMailMessage(messageHtml, MapiConversionOptions.UnicodeFormat);
                                                            string strAttachmentNames = GetMapiAttachmentNames(messageMapiHtml);
                                                            string strNSFBody = BuildMessageReviewHtml(messageHtml, objMapiMessage, strAttachmentNames, bytes);
                                                            System.IO.File.WriteAllBytes(strFileHtml, Encoding.UTF8.GetBytes(strNSFBody));
                                                            ++iDone;
                                                        }
                                                        catch
                                                        {
                                                        }
                                                    }
                                                }
                                                else if (iSavingType == 2)
                                                {
                                                    string strFNewe = createFileName_cust_MapiMessage(objMapiMessage, objMailMessage, iMailCount, strTreePath);
                                                    string strFileExport = GetExportFileName(folderPath, strFNewe, iMailCount, Constants.cn_EML_File_Extention, Constants.cn_EML_File_Extention);
                                                    // Destination type 3 adds Constants.cnEml_Only to
                                                    // the end of the chosen file name.
                                                    if (iDestinationType == 3) strFileExport += Constants.cnEml_Only;
                                                    objMailMessage.Save(strFileExport, SaveOptions.DefaultEml);
                                                    ++iDone;
                                                }
                                                else if (iSavingType == 4)
                                                {
                                                    // Types 4 and 12 write to mbox_writer_single_MBOX,
                                                    // which ReadFolderStructure_Mdaemon opened for the
                                                    // current folder before fetching began.
                                                    mbox_writer_single_MBOX.WriteMessage(objMailMessage);
                                                    ++iDone;
                                                }
                                                else if (iSavingType == 5)
                                                {
                                                    // Saving type 5 produces a PDF in several steps. The
                                                    // message goes through a temporary MSG file in
                                                    // folderPath, is reloaded with a UTF-8 body, and is
                                                    // saved as HTML with the review table in front.
                                                    // NReco then converts the HTML to PDF, and
                                                    // iTextSharp stamps attachments, and a watermark
                                                    // when required, onto a copy.
                                                    string strFileMsg = folderPath + Constants.cn_Temp_File_Prefix + iMailCount.ToString() + Constants.cn_msg_File_Extention;
                                                    MsgSaveOptions msgSaveOptionsX = new MsgSaveOptions(MailMessageSaveType.OutlookMessageFormatUnicode);
                                                    msgSaveOptionsX.PreserveOriginalDates = true;
                                                    objMailMessage.Save(strFileMsg, msgSaveOptionsX);
                                                    try
                                                    {
                                                        MailMessage messagePdf = MailMessage.Load(strFileMsg);
                                                        try
                                                        {
                                                            messagePdf.BodyEncoding = Encoding.UTF8;
                                                        }
                                                        catch
                                                        {
                                                        }
                                                        string strFileHtml = folderPath + Constants.cn_Temp_File_Prefix + iMailCount.ToString() + Constants.cn_HTML_File_Extention;
                                                        messagePdf.Save(strFileHtml, SaveOptions.DefaultHtml);
                                                        if (System.IO.File.Exists(strFileMsg)) System.IO.File.Delete(strFileMsg);
                                                        byte[] bytes = System.IO.File.ReadAllBytes(strFileHtml);
                                                        MapiMessage messageMapiPdf = MapiMessage.FromMailMessage(messagePdf, MapiConversionOptions.UnicodeFormat);
                                                        string strAttachmentNames = GetMapiAttachmentNames(messageMapiPdf);
                                                        string strPdfBody = BuildMessageReviewHtml(messagePdf, objMapiMessage, strAttachmentNames, bytes);
                                                        System.IO.File.WriteAllBytes(strFileHtml, Encoding.UTF8.GetBytes(strPdfBody));

                                                        string strFNewe = createFileName_cust_MapiMessage(objMapiMessage, messagePdf, iMailCount, strTreePath);
                                                        string strFileExport_PDF = GetExportFileName(folderPath, strFNewe, iMailCount, Constants.cn_PDF_File_Extention, Constants.cn_PDF_File_Extention);
                                                        string strFileExport_PDF_Temp = strFileExport_PDF;
                                                        // When the message has attachments, the converter
                                                        // writes to an interim file named
                                                        // Constants.cnPDF_InmemDoc in folderPath, and the
                                                        // stamped copy becomes the final PDF. Without
                                                        // attachments the converter writes straight to the
                                                        // final name.
                                                        if (messageMapiPdf.Attachments.Count > 0)
                                                            strFileExport_PDF_Temp = folderPath + "\\" + Constants.cnPDF_InmemDoc + Constants.cn_PDF_File_Extention;

                                                        NReco.PdfGenerator.HtmlToPdfConverter htmlToPdfConverter = new NReco.PdfGenerator.HtmlToPdfConverter();
                                                        try
                                                        {
                                                            htmlToPdfConverter.GeneratePdfFromFile(strFileHtml, null, strFileExport_PDF_Temp);
                                                        }
                                                        catch
                                                        {
                                                        }
                                                        // If the first conversion produced no file, the HTML
                                                        // is copied to the system temp directory under a
                                                        // fixed name and converted there, the result is
                                                        // copied back to the expected path, and both temp
                                                        // files are deleted.
                                                        if (System.IO.File.Exists(strFileExport_PDF_Temp) != true)
                                                        {
                                                            string strTempHtml = Path.GetTempPath();
                                                            string strTempPdf = Path.GetTempPath();
                                                            strTempPdf = strTempPdf + Constants.cnPDF_InmemDoc + Constants.cn_PDF_File_Extention;
                                                            strTempHtml = strTempHtml + Constants.cnPDF_InmemDoc + Constants.cn_HTML_File_Extention;
                                                            if (System.IO.File.Exists(strFileHtml)) System.IO.File.Copy(strFileHtml, strTempHtml, true);
                                                            htmlToPdfConverter.GeneratePdfFromFile(strTempHtml, null, strTempPdf);
                                                            if (System.IO.File.Exists(strTempPdf)) System.IO.File.Copy(strTempPdf, strFileExport_PDF_Temp, true);
                                                            System.IO.File.Delete(strTempHtml);
                                                            System.IO.File.Delete(strTempPdf);
                                                        }

                                                        // The stamper reads the converted PDF and writes a
                                                        // separate file named Constants.cnPDF_Stamped_Doc in
                                                        // folderPath, because the reader keeps its input
                                                        // file in use while stamping.
                                                        string strFileExport_PDF_Stamped = folderPath + "\\" + Constants.cnPDF_Stamped_Doc + Constants.cn_PDF_File_Extention;
                                                        iTextSharp.text.pdf.PdfReader pdfReader = new iTextSharp.text.pdf.PdfReader(strFileExport_PDF_Temp);
                                                        FileStream fsPdfStamped = new FileStream(strFileExport_PDF_Stamped, FileMode.Create);
                                                        iTextSharp.text.pdf.PdfStamper pdfStamper = new iTextSharp.text.pdf.PdfStamper(pdfReader, fsPdfStamped);
                                                        iTextSharp.text.pdf.PdfWriter pdfWriter = pdfStamper.Writer;
                                                        // Each attachment is saved next to the PDF, embedded
                                                        // as a file attachment and deleted again.
                                                        // Attachments without a name or that fail to save
                                                        // are left out, and the rest continue.
                                                        foreach (MapiAttachment attachment in messageMapiPdf.Attachments)
                                                        {
                                                            string strAttachmentName = GetMapiAttachmentName(attachment);
                                                            try
                                                            {
                                                                if (strAttachmentName != null)
                                                                {
                                                                    string strAttachmentFile = folderPath + '\\' + strAttachmentName;
                                                                    attachment.Save(strAttachmentFile);
                                                                    iTextSharp.text.pdf.PdfFileSpecification pdfFileSpecification = iTextSharp.text.pdf.PdfFileSpecification.FileEmbedded(pdfWriter, strAttachmentFile, strAttachmentFile, null);
                                                                    pdfWriter.AddFileAttachment(strAttachmentFile, pdfFileSpecification);
                                                                    if (System.IO.File.Exists(strAttachmentFile)) System.IO.File.Delete(strAttachmentFile);
                                                                }
                                                            }
                                                            catch
                                                            {
                                                            }
                                                        }
                                                        // When bCreateOne20KB is set, every page gets
                                                        // Constants.cnDemoWatermark drawn under its content:
                                                        // Helvetica 25 pt, blue, 40 percent fill opacity,
                                                        // centred and rotated 45 degrees.
                                                        if (bCreateOne20KB)
                                                        {
                                                            for (int iPage = 1; iPage <= pdfReader.NumberOfPages; iPage++)
                                                            {
                                                                iTextSharp.text.Rectangle pageSize = pdfReader.GetPageSizeWithRotation(iPage);
                                                                iTextSharp.text.pdf.PdfContentByte pdfContent = pdfStamper.GetUnderContent(iPage);
                                                                pdfContent.SetFontAndSize(iTextSharp.text.pdf.BaseFont.CreateFont(iTextSharp.text.pdf.BaseFont.HELVETICA, iTextSharp.text.pdf.BaseFont.CP1252, false), 25f);
                                                                iTextSharp.text.pdf.PdfGState pdfGState = new iTextSharp.text.pdf.PdfGState();
                                                                pdfGState.FillOpacity = 0.4f;
                                                                pdfContent.SetGState(pdfGState);
                                                                pdfContent.SetColorFill(iTextSharp.text.BaseColor.Blue);
                                                                pdfContent.BeginText();
                                                                pdfContent.ShowTextAligned(iTextSharp.text.pdf.PdfContentByte.ALIGN_CENTER, Constants.cnDemoWatermark, pageSize.Width / 2f, pageSize.Height / 2f, 45f);
                                                                pdfContent.EndText();
                                                            }
                                                        }
                                                        // The stamper is closed before the reader so that
                                                        // the stamped file is written out completely before
                                                        // its source is released.
                                                        pdfStamper.Close();
                                                        pdfReader.Close();
                                                        // With attachments, the interim PDF is deleted and
                                                        // the stamped copy is copied to the final name
                                                        // without overwriting, which works because
                                                        // GetExportFileName deleted its probe file.
                                                        // Otherwise the stamped copy is removed, and the
                                                        // converter's output at the final name is what
                                                        // remains. The working HTML is deleted in both
                                                        // cases.
                                                        if ((System.IO.File.Exists(strFileExport_PDF_Stamped)) && (messageMapiPdf.Attachments.Count > 0))
                                                        {
                                                            if (System.IO.File.Exists(strFileExport_PDF_Temp)) System.IO.File.Delete(strFileExport_PDF_Temp);
                                                            System.IO.File.Copy(strFileExport_PDF_Stamped, strFileExport_PDF);
                                                            System.IO.File.Delete(strFileExport_PDF_Stamped);
                                                        }
                                                        else if (System.IO.File.Exists(strFileExport_PDF_Stamped))
                                                            System.IO.File.Delete(strFileExport_PDF_Stamped);
                                                        if (System.IO.File.Exists(strFileHtml)) System.IO.File.Delete(strFileHtml);
                                                        ++iDone;
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                                else if ((iSavingType == 6) || (iSavingType == 7) || (iSavingType == 8))
                                                {
                                                    // Saving types 6, 7 and 8 share the preparation: a
                                                    // stale temporary MSG is removed, the message is
                                                    // reloaded as UTF-8 HTML, and its attachments are
                                                    // saved by SaveMapiAttachments. The review table
                                                    // becomes both the message's HtmlBody and the
                                                    // content of the HTML file, which are the inputs for
                                                    // the export steps below.
                                                    string strFileMsg = folderPath + Constants.cn_Temp_File_Prefix + iMailCount.ToString() + Constants.cn_msg_File_Extention;
                                                    if (System.IO.File.Exists(strFileMsg)) System.IO.File.Delete(strFileMsg);
                                                    try
                                                    {
                                                        objMailMessage.BodyEncoding = Encoding.UTF8;
                                                    }
                                                    catch
                                                    {
                                                    }
                                                    MsgSaveOptions msgSaveOptionsX = new MsgSaveOptions(MailMessageSaveType.OutlookMessageFormatUnicode);
                                                    msgSaveOptionsX.PreserveOriginalDates = true;
                                                    objMailMessage.Save(strFileMsg, msgSaveOptionsX);
                                                    try
                                                    {
                                                        MailMessage messageHtml = MailMessage.Load(strFileMsg);
                                                        try
                                                        {
                                                            messageHtml.BodyEncoding = Encoding.UTF8;
                                                        }
                                                        catch
                                                        {
                                                        }
                                                        string strFileHtml = folderPath + Constants.cn_Temp_File_Prefix + iMailCount.ToString() + Constants.cn_HTML_File_Extention;
                                                        messageHtml.Save(strFileHtml, SaveOptions.DefaultHtml);
                                                        if (System.IO.File.Exists(strFileMsg)) System.IO.File.Delete(strFileMsg);
                                                        byte[] bytes = System.IO.File.ReadAllBytes(strFileHtml);
                                                        MapiMessage messageMapiHtml = MapiMessage.FromMailMessage(messageHtml, MapiConversionOptions.UnicodeFormat);
                                                        string strAttachmentNames = SaveMapiAttachments(messageMapiHtml, folderPath, iMailCount);
                                                        string strHtmlBody = BuildMessageReviewHtml(messageHtml, objMapiMessage, strAttachmentNames, bytes);
                                                        messageHtml.HtmlBody = strHtmlBody;
                                                        System.IO.File.WriteAllBytes(strFileHtml, Encoding.UTF8.GetBytes(strHtmlBody));

                                                        string strFNewe = createFileName_cust_MapiMessage(objMapiMessage, messageHtml, iMailCount, strTreePath);
                                                        // Type 6 prints the prepared message to PDF with
                                                        // MailPrinter with no extra formatting flags. Types
                                                        // 7 and 8 load the HTML file into Aspose.Words and
                                                        // save it as RTF or DOC. For type 8 the fallback
                                                        // file name passed to GetExportFileName uses the RTF
                                                        // extension constant.
                                                        if (iSavingType == 6)
                                                        {
                                                            string strFileExport = GetExportFileName(folderPath, strFNewe, iMailCount, Constants.cn_Print_PDF_File_Extention, Constants.cn_PDF_File_Extention);
                                                            MailPrinter printer = new MailPrinter();
                                                            printer.FormattingFlags = MessageFormattingFlags.None;
                                                            printer.Print(messageHtml, strFileExport, PrintFormat.Pdf);
                                                        }
                                                        else if (iSavingType == 7)
                                                        {
                                                            string strFileExport = GetExportFileName(folderPath, strFNewe, iMailCount, Constants.cn_RTF_File_Extention, Constants.cn_RTF_File_Extention);
                                                            Aspose.Words.Document docExport = new Aspose.Words.Document(strFileHtml);
                                                            docExport.Save(strFileExport, Aspose.Words.SaveFormat.Rtf);
                                                        }
                                                        else
                                                        {
                                                            string strFileExport = GetExportFileName(folderPath, strFNewe, iMailCount, Constants.cn_DOC_File_Extention, Constants.cn_RTF_File_Extention);
                                                            Aspose.Words.Document docExport = null;
                                                            docExport = new Aspose.Words.Document(strFileHtml);
                                                            docExport.Save(strFileExport, Aspose.Words.SaveFormat.Doc);
                                                        }
                                                        if (System.IO.File.Exists(strFileHtml)) System.IO.File.Delete(strFileHtml);
                                                        ++iDone;
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                                else if (iSavingType == 9)
                                                {
                                                    // Saving type 9 writes the MAPI copy as EML and sets
                                                    // the file's last-write time to the message date.
                                                    // When the date's text equals
                                                    // Constants.cnDeliveryTime, the date part of the
                                                    // MAPI delivery time is used instead.
                                                    string strFNewe = createFileName_cust_MapiMessage(objMapiMessage, objMailMessage, iMailCount, strTreePath);
                                                    string strFileExport = GetExportFileName(folderPath, strFNewe, iMailCount, Constants.cn_EML_File_Extention, Constants.cn_EML_File_Extention);
                                                    objMapiMessage.Save(strFileExport, SaveOptions.DefaultEml);
                                                    ++iDone;
                                                    try
                                                    {
                                                        DateTime dtMessage = objMailMessage.Date;
                                                        if (dtMessage.Date.ToString() != Constants.cnDeliveryTime)
                                                            System.IO.File.SetLastWriteTime(strFileExport, dtMessage);
                                                        else
                                                            System.IO.File.SetLastWriteTime(strFileExport, objMapiMessage.DeliveryTime.Date);
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                                else if (iSavingType == 10)
                                                {
                                                    // Saving type 10 builds a temporary MSG and HTML in
                                                    // the system temp directory and passes them to
                                                    // SaveMessage_Notes. A failure inside the Notes
                                                    // write is swallowed, so iDone grows whenever the
                                                    // HTML file was produced.
                                                    string strTempPath = Path.GetTempPath();
                                                    string strFileMsg = strTempPath + Constants.cn_Temp_File_Prefix + iMailCount.ToString() + Constants.cn_msg_File_Extention;
                                                    MsgSaveOptions msgSaveOptionsX = new MsgSaveOptions(MailMessageSaveType.OutlookMessageFormatUnicode);
                                                    msgSaveOptionsX.PreserveOriginalDates = true;
                                                    objMailMessage.Save(strFileMsg, msgSaveOptionsX);
                                                    try
                                                    {
                                                        MailMessage messageNotes = MailMessage.Load(strFileMsg);
                                                        string strFileHtml = strTempPath + Constants.cn_Temp_Export_Prefix + iMailCount.ToString() + Constants.cn_HTML_File_Extention;
                                                        messageNotes.Save(strFileHtml, SaveOptions.DefaultHtml);
                                                        if (System.IO.File.Exists(strFileHtml))
                                                        {
                                                            try
                                                            {
                                                                SaveMessage_Notes(objMailMessage, objMapiMessage, messageNotes, strFileHtml, strCurrentFolder);
                                                            }
                                                            catch
                                                            {
                                                            }
                                                            System.IO.File.Delete(strFileHtml);
                                                            System.IO.File.Delete(strFileMsg);
                                                            ++iDone;
                                                        }
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                                else if ((iSavingType == 11) || (iSavingType == 23))
                                                {
                                                    // Types 11 and 23 append the message to the Exchange
                                                    // folder prepared for this source folder and then
                                                    // mark it as read. A failure to set the flag does
                                                    // not undo the append or the count.
                                                    bool bAppend = true;
                                                    try
                                                    {
                                                        if (bAppend)
                                                        {
                                                            string strMessageUri = Client.AppendMessage(exchangeFolderInfo.Uri, objMailMessage);
                                                            ++iDone;
                                                            try
                                                            {
                                                                Client.SetReadFlag(strMessageUri, true);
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
                                                else if (iSavingType == 12)
                                                {
                                                    mbox_writer_single_MBOX.WriteMessage(objMailMessage);
                                                    ++iDone;
                                                }
                                                else if (iSavingType == 13)
                                                {
                                                    // The Chilkat append uploads an EML saved to the
                                                    // temp directory. For destination types 18 and 27,
                                                    // messages of 26214400 bytes or more are not
                                                    // appended. On failure, Abort pauses the whole run,
                                                    // Ignore deletes the temp file and moves on, and
                                                    // Retry reconnects and logs in with the destination
                                                    // credentials before trying again.
                                                    if (rb_Destination_Classic_ANSI_Old_Chilkat.Checked == true)
                                                    {
                                                        bool bSizeOk = false;
                                                        string strFileUpload = string.Empty;
                                                        try
                                                        {
                                                            strFileUpload = Path.GetTempPath();
                                                            strFileUpload = strFileUpload + Constants.cn_Temp_Export_Prefix + iMailCount.ToString() + Constants.cn_EML_File_Extention;
                                                            objMailMessage.Save(strFileUpload, SaveOptions.DefaultEml);
                                                            if ((iDestinationType == 18) || (iDestinationType == 27))
                                                            {
                                                                FileInfo fileInfoUpload = new FileInfo(strFileUpload);
                                                                if (fileInfoUpload.Length < 26214400L) bSizeOk = true;
                                                            }
                                                            else
                                                                bSizeOk = true;
                                                        }
                                                        catch
                                                        {
                                                        }
                                                        while (true)
                                                        {
                                                            bool bAppended = true;
                                                            try
                                                            {
                                                                if (bSizeOk)
                                                                {
                                                                    Chilkat.Email emailUpload = new Chilkat.Email();
                                                                    if (emailUpload.LoadEml(strFileUpload))
                                                                        bAppended = clientImapTargetChilkat.AppendMail(folderPath, emailUpload);
                                                                }
                                                                if (bAppended)
                                                                {
                                                                    ++iDone;
                                                                    System.IO.File.Delete(strFileUpload);
                                                                    break;
                                                                }
                                                            }
                                                            catch
                                                            {
                                                                bAppended = false;
                                                            }
                                                            DialogResult resultAppend = TopMostMessageBox.Show(Constants.cn_Append_Failed_Message, cnWizardAppName, MessageBoxButtons.AbortRetryIgnore);
                                                            if (resultAppend == DialogResult.Abort)
                                                            {
                                                                bk_AutoSave_Pause = true;
                                                                break;
                                                            }
                                                            if (resultAppend != DialogResult.Retry)
                                                            {
                                                                System.IO.File.Delete(strFileUpload);
                                                                break;
                                                            }
                                                            try
                                                            {
                                                                clientImapTargetChilkat.Disconnect();
                                                            }
                                                            catch
                                                            {
                                                            }
                                                            try
                                                            {
                                                                if (clientImapTargetChilkat.Connect(IMAPServer_dest))
                                                                {
                                                                    clientImapTargetChilkat.Login(strUserName_dest, strPassword_dest);
                                                                }
                                                            }
                                                            catch
                                                            {
                                                            }
                                                        }
                                                    }
                                                    else if (iImapWriteApi == 0)
                                                    {
                                                        // The Aspose client appends the MailMessage object
                                                        // directly; the temp EML is written only to measure
                                                        // its size for destination types 18 and 27, and is
                                                        // deleted right away.
                                                        bool bSizeOk = false;
                                                        try
                                                        {
                                                            if ((iDestinationType == 18) || (iDestinationType == 27))
                                                            {
                                                                string strFileUpload = Path.GetTempPath();
                                                                strFileUpload = strFileUpload + Constants.cn_Temp_Export_Prefix + iMailCount.ToString() + Constants.cn_EML_File_Extention;
                                                                objMailMessage.Save(strFileUpload, SaveOptions.DefaultEml);
                                                                FileInfo fileInfoUpload = new FileInfo(strFileUpload);
                                                                if (fileInfoUpload.Length < 26214400L) bSizeOk = true;
                                                                System.IO.File.Delete(strFileUpload);
                                                            }
                                                            else
                                                                bSizeOk = true;
                                                        }
                                                        catch
                                                        {
                                                        }
                                                        while (true)
                                                        {
                                                            try
                                                            {
                                                                if (bSizeOk)
                                                                {
                                                                    clientImapTarget.AppendMessage(folderPath, objMailMessage);
                                                                    ++iDone;
                                                                }
                                                                break;
                                                            }
                                                            catch
                                                            {
                                                                DialogResult resultAppend = TopMostMessageBox.Show(Constants.cn_Append_Failed_Message, cnWizardAppName, MessageBoxButtons.AbortRetryIgnore);
                                                                if (resultAppend == DialogResult.Abort)
                                                                {
                                                                    bk_AutoSave_Pause = true;
                                                                    break;
                                                                }
                                                                // On Retry the client is disposed and rebuilt with
                                                                // explicit SSL and the destination credentials, and
                                                                // the folder is selected again. Since the client is
                                                                // a reference parameter, the caller's later messages
                                                                // use the rebuilt client as well.
                                                                if (resultAppend != DialogResult.Retry)
                                                                    break;
                                                                try
                                                                {
                                                                    clientImapTarget.Dispose();
                                                                }
                                                                catch
                                                                {
                                                                }
                                                                try
                                                                {
                                                                    clientImapTarget = new ImapClient(IMAPServer_dest, portIMAP_dest, strUserName_dest, strPassword_dest);
                                                                    clientImapTarget.SecurityOptions = SecurityOptions.SSLExplicit;
                                                                }
                                                                catch
                                                                {
                                                                }
                                                                try
                                                                {
                                                                    clientImapTarget.SelectFolder(folderPath);
                                                                }
                                                                catch
                                                                {
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // The MailBee path uploads the caller's temporary
                                                        // EML file strTempEml with the Seen flag and the
                                                        // message's own date. The size check only decides
                                                        // whether the upload is tried.
                                                        bool bSizeOk = false;
                                                        try
                                                        {
                                                            if ((iDestinationType == 18) || (iDestinationType == 27))
                                                            {
                                                                string strFileUpload = Path.GetTempPath();
                                                                strFileUpload = strFileUpload + Constants.cn_Temp_Export_Prefix + iMailCount.ToString() + Constants.cn_EML_File_Extention;
                                                                objMailMessage.Save(strFileUpload, SaveOptions.DefaultEml);
                                                                FileInfo fileInfoUpload = new FileInfo(strFileUpload);
                                                                if (fileInfoUpload.Length < 26214400L) bSizeOk = true;
                                                                System.IO.File.Delete(strFileUpload);
                                                            }
                                                            else
                                                                bSizeOk = true;
                                                        }
                                                        catch
                                                        {
                                                        }
                                                        bool bCheckConnection = false;
                                                        while (true)
                                                        {
                                                            bool bUploaded = true;
                                                            try
                                                            {
                                                                if (bSizeOk)
                                                                {
                                                                    MailBee.Mime.MailMessage mailBeeMessage = new MailBee.Mime.MailMessage();
                                                                    if (mailBeeMessage.LoadMessage(strTempEml))
                                                                        bUploaded = clientImapTargetX.UploadMessage(mailBeeMessage, folderPath, MailBee.ImapMail.MessageFlagSet.SystemFlagsToString(MailBee.ImapMail.SystemMessageFlags.Seen), mailBeeMessage.Date);
                                                                }
                                                                if (bUploaded)
                                                                {
                                                                    ++iDone;
                                                                    break;
                                                                }
                                                            }
                                                            catch (Exception exUpload)
                                                            {
                                                                bUploaded = false;
                                                                // An exception whose message contains
                                                                // Constants.cn_MailBee_Not_Connected gets an
                                                                // immediate reconnect attempt before the user is
                                                                // asked. An upload that returns false skips that
                                                                // attempt and goes straight to the
                                                                // Abort/Retry/Ignore dialog.
                                                                if (exUpload.Message.IndexOf(Constants.cn_MailBee_Not_Connected, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                                                {
                                                                    try
                                                                    {
                                                                        if (clientImapTargetX.IsConnected == false)
                                                                        {
                                                                            clientImapTargetX = new MailBee.ImapMail.Imap();
                                                                            if (clientImapTargetX.Connect(IMAPServer_dest, portIMAP_dest) && clientImapTargetX.Login(strUserName_dest, strPassword_dest))
                                                                                clientImapTargetX.SelectFolder(folderPath);
                                                                        }
                                                                    }
                                                                    catch
                                                                    {
                                                                    }
                                                                }
                                                            }
                                                            DialogResult resultAppend = TopMostMessageBox.Show(Constants.cn_Append_Failed_Message, cnWizardAppName, MessageBoxButtons.AbortRetryIgnore);
                                                            if (resultAppend == DialogResult.Abort)
                                                            {
                                                                bk_AutoSave_Pause = true;
                                                                break;
                                                            }
                                                            // Ignore leaves the message out but first checks the
                                                            // connection, reconnecting and reselecting the
                                                            // folder if needed, so that the next message does
                                                            // not fail for the same reason.
                                                            if (resultAppend != DialogResult.Retry)
                                                            {
                                                                bCheckConnection = true;
                                                                break;
                                                            }
                                                            try
                                                            {
                                                                clientImapTargetX.Disconnect();
                                                            }
                                                            catch
                                                            {
                                                            }
                                                            try
                                                            {
                                                                clientImapTargetX = new MailBee.ImapMail.Imap();
                                                                if (clientImapTargetX.Connect(IMAPServer_dest, portIMAP_dest) && clientImapTargetX.Login(strUserName_dest, strPassword_dest))
                                                                {
                                                                    clientImapTargetX.SelectFolder(folderPath);
                                                                }
                                                            }
                                                            catch
                                                            {
                                                            }
                                                        }
                                                        if (bCheckConnection)
                                                        {
                                                            try
                                                            {
                                                                if (clientImapTargetX.IsConnected == false)
                                                                {
                                                                    try
                                                                    {
                                                                        clientImapTargetX = new MailBee.ImapMail.Imap();
                                                                        if (clientImapTargetX.Connect(IMAPServer_dest, portIMAP_dest))
                                                                            if (clientImapTargetX.Login(strUserName_dest, strPassword_dest))
                                                                            {
                                                                                clientImapTargetX.SelectFolder(folderPath);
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
                                                    }
                                                }
                                                else if (iSavingType == 19)
                                                {
                                                    // Saving type 19 builds one CSV list per folder
                                                    // directory. The header is written once, when the
                                                    // file is created, and each message adds a line
                                                    // break followed by its row from
                                                    // ExtractEmailAddress, so the file never ends with a
                                                    // line break.
                                                    try
                                                    {
                                                        string strListFile = folderPath + "\\" + Constants.cn_Message_List_File + Constants.cn_Message_List_Extention;
                                                        if (System.IO.File.Exists(strListFile) != true)
                                                        {
                                                            string strListHeader = Constants.cn_Message_List_Header_Csv;
                                                            System.IO.File.WriteAllText(strListFile, strListHeader, Encoding.UTF8);
                                                        }
                                                        string strListLine = ExtractEmailAddress(objMapiMessage, objMailMessage, folderPath);
                                                        System.IO.File.AppendAllText(strListFile, Environment.NewLine);
                                                        System.IO.File.AppendAllText(strListFile, strListLine);
                                                        ++iDone;
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                                else if (iSavingType == 24)
                                                {
                                                    // Saving type 24 writes the HTML header and a line
                                                    // break once, then appends each message's row from
                                                    // ExtractEmailAddressOnTheFly with no separator
                                                    // added here. All folders share the one file in the
                                                    // root directory.
                                                    try
                                                    {
                                                        string strListFile = folderPath + "\\" + Constants.cn_Message_List_File + Constants.cn_Message_List_Extention;
                                                        if (System.IO.File.Exists(strListFile) != true)
                                                        {
                                                            string strListHeader = Constants.cn_Message_List_Header_Html;
                                                            System.IO.File.WriteAllText(strListFile, strListHeader, Encoding.UTF8);
                                                            System.IO.File.AppendAllText(strListFile, Environment.NewLine);
                                                        }
                                                        string strListLine = ExtractEmailAddressOnTheFly(objMapiMessage, objMailMessage, folderPath);
                                                        System.IO.File.AppendAllText(strListFile, strListLine);
                                                        ++iDone;
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                                else if (iSavingType == 25)
                                                {
                                                    // Saving type 25 saves attachments instead of
                                                    // messages. When both filter options are checked,
                                                    // the attachment's extension is lower-cased (or
                                                    // taken from the name after its last dot when
                                                    // Extension is null), embedded messages count as
                                                    // MSG, and "*" is put in front of it. The attachment
                                                    // is kept only if the filter text contains
                                                    // Constants.cn_All_Extensions or that pattern, for
                                                    // example "*.pdf" matches a filter containing
                                                    // "*.PDF".
                                                    foreach (MapiAttachment attachment in objMapiMessage.Attachments)
                                                    {
                                                        try
                                                        {
                                                            bool bSaveAttachment = true;
                                                            bool bEmbeddedMessage = false;
                                                            if (attachment.MimeTag == Constants.cn_MimeTag_Message) bEmbeddedMessage = true;
                                                            if ((cb_Attachment_Filter.Checked == true) && (cb_Attachment_Filter_Extensions.Checked == true))
                                                            {
                                                                string strName = GetMapiAttachmentName(attachment);
                                                                string strExtension = attachment.Extension;
                                                                try
                                                                {
                                                                    strExtension = strExtension.ToLower();
                                                                }
                                                                catch
                                                                {
                                                                    strExtension = string.Empty;
                                                                    int iPosDot = strName.LastIndexOf('.');
                                                                    if (iPosDot != -1) strExtension = strName.Substring(iPosDot);
                                                                }
                                                                if (bEmbeddedMessage) strExtension = Constants.cn_msg_File_Extention;
                                                                strExtension = "*" + strExtension;
                                                                string strFilter = txt_Attachment_Filter_Extensions.Text;
                                                                if (strFilter.IndexOf(Constants.cn_All_Extensions, 0, StringComparison.OrdinalIgnoreCase) != -1) bSaveAttachment = true;
                                                                else if (strFilter.IndexOf(strExtension, 0, StringComparison.OrdinalIgnoreCase) == -1) bSaveAttachment = false;
                                                            }
                                                            if (bSaveAttachment)
                                                            {
                                                                string strAttachmentName = GetMapiAttachmentName(attachment);
                                                                if (bEmbeddedMessage) strAttachmentName += Constants.cn_msg_File_Extention;
                                                                string strAttachmentFolder = folderPath;
                                                                if (Directory.Exists(strAttachmentFolder) != true)
                                                                {
                                                                    DirectoryInfo StopbitsDirectory = Directory.CreateDirectory(strAttachmentFolder);
                                                                }
                                                                try
                                                                {
                                                                    string strAttachmentFile = strAttachmentFolder + "\\" + strAttachmentName;
                                                                    // A name clash is resolved by putting a number and
                                                                    // Constants.TextToFind1 in front of the name, trying
                                                                    // 1 up to 1999. If every candidate exists, the
                                                                    // attachment is not saved, but iDone still counts
                                                                    // it.
                                                                    if (System.IO.File.Exists(strAttachmentFile))
                                                                    {
                                                                        for (int iCopy = 1; iCopy < 2000; iCopy++)
                                                                        {
                                                                            strAttachmentFile = strAttachmentFolder + "\\" + iCopy.ToString() + Constants.TextToFind1 + strAttachmentName;
                                                                            if (System.IO.File.Exists(strAttachmentFile) != true)
                                                                                break;
                                                                        }
                                                                    }
                                                                    if (System.IO.File.Exists(strAttachmentFile) != true)
                                                                    {
                                                                        attachment.Save(strAttachmentFile);
                                                                        ++iAttachmentCount;
                                                                        // The bCreateOne20KB limit of 20 attachments is also
                                                                        // checked inside the loop, so a message with many
                                                                        // attachments cannot go past it.
                                                                        if (bCreateOne20KB && (iAttachmentCount >= 20))
                                                                            break;
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                }
                                                                ++iDone;
                                                            }
                                                        }
                                                        catch
                                                        {
                                                        }
                                                    }
                                                }
                                                else if (iSavingType == 26)
                                                {
                                                    // Saving type 26 names each file from iDone, which
                                                    // starts at 0 for every folder. The names therefore
                                                    // run 0, 1, 2 within each folder's own directory,
                                                    // and only this branch raises iDone here.
                                                    string strMessageFile = folderPath + "\\" + Constants.cn_Message_File_Prefix + iDone.ToString() + Constants.cn_Message_File_Extention;
                                                    WriteMessageBodyFile(objMailMessage, objMapiMessage, strMessageFile, folderPath);
                                                    ++iDone;
                                                }
        }

        /// <summary>
        /// Returns an existing subfolder first (the second argument asks for a case-insensitive
        /// match), so reruns and repeated path segments reuse folders instead of adding duplicates.
        /// Otherwise the lower-cased compare name's ending picks the container class or predefined
        /// folder, and the first matching rule wins. For example, "Mail.SentItems" ends in
        /// ".sentitems" and becomes the predefined Sent Items folder. Names with no known ending
        /// become plain subfolders.
        /// </summary>
        private FolderInfo AddSubFolder_Mdaemon(FolderInfo folderInfo_Write, string strFolder, string strFolderCompare)
        {
            FolderInfo TreeFolderInfo_Sub_Check = folderInfo_Write.GetSubFolder(strFolder, true);
            if (TreeFolderInfo_Sub_Check != null)
                return TreeFolderInfo_Sub_Check;

            string strCompare = strFolderCompare.ToLower();
            if (strCompare.EndsWith(".imap") == true)
                return folderInfo_Write.AddSubFolder(strFolder, "IPF.Imap");
            if (strCompare.EndsWith(".drafts") == true)
                return folderInfo_Write.AddSubFolder(strFolder, "IPF.Note");
            if (strCompare.EndsWith(".outbox") == true)
                return AddPredefinedSubFolder_Mdaemon(folderInfo_Write, strFolder, StandardIpmFolder.Outbox, false);
            if (strCompare.EndsWith(".sentitems") == true)
                return AddPredefinedSubFolder_Mdaemon(folderInfo_Write, strFolder, StandardIpmFolder.SentItems, true);
            if (strCompare.EndsWith(".trash") == true)
                return AddPredefinedSubFolder_Mdaemon(folderInfo_Write, strFolder, StandardIpmFolder.DeletedItems, false);
            if ((strCompare.EndsWith(".inbox") == true) || (strCompare.EndsWith("][inbox") == true))
                return AddPredefinedSubFolder_Mdaemon(folderInfo_Write, strFolder, StandardIpmFolder.Inbox, false);
            if (strCompare.EndsWith(".journal") == true)
                return AddPredefinedSubFolder_Mdaemon(folderInfo_Write, strFolder, StandardIpmFolder.Journal, false);
            if (strCompare.EndsWith(".notes") == true)
                return folderInfo_Write.AddSubFolder(strFolder, "IPF.StickyNote");
            if (strCompare.EndsWith(".contacts") == true)
                return folderInfo_Write.AddSubFolder(strFolder, "IPF.Contact");
            return folderInfo_Write.AddSubFolder(strFolder);
        }

        /// <summary>
        /// Predefined folders are created only directly under the PST root; the cast to object
        /// makes this a reference comparison with objPSTStorageWriter.RootFolder. Deeper levels,
        /// and failures where the caller did not ask for the existing predefined folder, fall back
        /// to an ordinary IPF.Note folder with the given name.
        /// </summary>
        private FolderInfo AddPredefinedSubFolder_Mdaemon(FolderInfo folderInfo_Write, string strFolder, StandardIpmFolder standardIpmFolder, bool bGetPredefinedOnError)
        {
            if ((object)folderInfo_Write == (object)objPSTStorageWriter.RootFolder)
            {
                try
                {
                    return objPSTStorageWriter.CreatePredefinedFolder(strFolder, standardIpmFolder);
                }
                catch
                {
                    if (bGetPredefinedOnError)
                        return objPSTStorageWriter.GetPredefinedFolder(standardIpmFolder);
                    return folderInfo_Write.AddSubFolder(strFolder, "IPF.Note");
                }
            }
            return folderInfo_Write.AddSubFolder(strFolder, "IPF.Note");
        }

        /// <summary>
        /// Cleans one path segment and returns it with the separator the destination needs. The
        /// text is cut at the first "!", the last "(…)" suffix is removed, the rest is trimmed,
        /// dots are optionally turned into "_", and the name is optionally translated. The cleaned
        /// name is written back through strTemp for the Chilkat fallback. For example, "Projects
        /// (12)" under a non-empty folderPath with no flags set gives Constants.cn_TRENNZEICHEN
        /// followed by "Projects".
        /// </summary>
        private string GetImapFolderToCreate(ref string strTemp, string folderPath)
        {
            int iPosX = strTemp.IndexOf('!', 0);
            if (iPosX != -1) { strTemp = strTemp.Remove(iPosX, strTemp.Length - iPosX); }

            try
            {
                strTemp = strTemp.Substring(0, strTemp.LastIndexOf("("));
            }
            catch
            {
            }
            strTemp = strTemp.Trim();
            if (bSpecialCharactersChange == true)
                strTemp = strTemp.Replace('.', '_');

            string strResult = String.Empty;

            if (cb_MapFoldersToExchange.Checked == true)
            {
                strResult = TranslateFolderName(ref strTemp);
            }
            if (strResult.Length > 0)
                strTemp = strResult;

            string strFolderToCreate = string.Empty;
            // No separator goes before the first level. After that, "/" is used once
            // bSpecialCharactersChange is set, a backslash for destination type 28, and
            // Constants.cn_TRENNZEICHEN otherwise. The order matters because the flag overrides
            // the destination type.
            if (folderPath.Length == 0)
                strFolderToCreate = strTemp;
            else if (bSpecialCharactersChange == true) strFolderToCreate = "/" + strTemp;
            else if (iDestinationType == 28) strFolderToCreate = "\\" + strTemp;
            else strFolderToCreate = Constants.cn_TRENNZEICHEN + strTemp;
            return strFolderToCreate;
        }

        /// <summary>
        /// Lists the mailboxes under strMailbox and rebuilds each returned name with the separator
        /// this code uses, because the server's own separator may differ. It then compares the
        /// names without regard to case. An exception from ListMailboxes itself is not caught here
        /// and reaches the caller's catch.
        /// </summary>
        private bool ExistsMailbox_Chilkat(Chilkat.Imap clientImapTargetChilkat, string strMailbox)
        {
            Chilkat.Mailboxes outMailboxes = clientImapTargetChilkat.ListMailboxes(strMailbox, "*");

            bool bExists = false;
            if (outMailboxes.Count > 0)
            {
                try
                {
                    char[] delimiters = clientImapTargetChilkat.SeparatorChar.ToCharArray();
                    for (int i = 0; i < outMailboxes.Count; i++)
                    {
                        try
                        {
                            string[] words = outMailboxes.GetName(i).Split(delimiters);

                            string out_string = words[0];

                            for (int iPos3 = 1; iPos3 < words.Length; iPos3++)
                                if (bSpecialCharactersChange == true) out_string = out_string + "/" + words[iPos3];
                                else out_string = out_string + Constants.cn_TRENNZEICHEN + words[iPos3];
                            if (String.Compare(out_string, strMailbox, true) == 0)
                            {
                                bExists = true;
                                break;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                { }
            }
            return bExists;
        }

        /// <summary>
        /// Extends folderPath by reference, whether or not the mailbox had to be created, so that
        /// later segments nest under it. If creation fails, the segment is tried as parent plus "/"
        /// (when special characters are changed) or "_" plus the cleaned name, which keeps creating
        /// further segments possible on servers that reject the nested name.
        /// </summary>
        private void CreateMailbox_Chilkat(Chilkat.Imap clientImapTargetChilkat, ref string folderPath, string strTemp, string strFolderToCreate, bool bLastFolder, string folderPath_Ori)
        {
            try
            {
                if (ExistsMailbox_Chilkat(clientImapTargetChilkat, folderPath + strFolderToCreate) == false)
                {
                    string strFolderPathBak = folderPath;

                    folderPath = folderPath + strFolderToCreate;
                    try
                    {
                        folderPath = folderPath.Trim();
                        bool bCreatedChilkat = clientImapTargetChilkat.CreateMailbox(folderPath);
                        if (bCreatedChilkat != true)
                        {
                            try
                            {
                                folderPath = strFolderPathBak;
                                if (bSpecialCharactersChange == true) folderPath = folderPath + "/" + strTemp;
                                else folderPath = folderPath + '_' + strTemp;
                                folderPath = folderPath.Trim();

                                if (ExistsMailbox_Chilkat(clientImapTargetChilkat, folderPath) == false)
                                {
                                    bCreatedChilkat = clientImapTargetChilkat.CreateMailbox(folderPath);
                                    // For the last segment a second failure reconnects and
                                    // rebuilds a flat name directly under the root. Writing S for
                                    // Constants.cn_TRENNZEICHEN, "Import" S "A" "_B" has each S
                                    // replaced by "_" to give "Import_A_B". Removing "Import" and
                                    // the first character leaves "A_B", and the result is "Import"
                                    // S "A_B".
                                    if (bLastFolder == true)
                                    {
                                        if (bCreatedChilkat != true)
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
                                                if (clientImapTargetChilkat.Connect(IMAPServer_dest))
                                                {
                                                    clientImapTargetChilkat.Login(strUserName_dest, strPassword_dest);
                                                }
                                            }
                                            catch
                                            {
                                            }
                                            folderPath = folderPath.Replace(Constants.cn_TRENNZEICHEN, "_");
                                            folderPath = folderPath.Replace(folderPath_Ori, "");
                                            folderPath = folderPath.Remove(0, 1);
                                            folderPath = folderPath_Ori + Constants.cn_TRENNZEICHEN + folderPath;
                                            bCreatedChilkat = clientImapTargetChilkat.CreateMailbox(folderPath);
                                        }
                                        string strLastError = clientImapTargetChilkat.LastErrorText;
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                else
                    folderPath = folderPath + strFolderToCreate;
            }
            catch
            {
                folderPath = folderPath + strFolderToCreate;
            }
        }

        /// <summary>
        /// Checks whether the target exists with the selected client and extends folderPath by
        /// reference either way. If the check itself throws, the outer catch still extends the path
        /// without creating anything, so later messages are appended to a name that may not exist.
        /// </summary>
        private void CreateFolder_Imap(ImapClient clientImapTarget, MailBee.ImapMail.Imap clientImapTargetX, ref string folderPath, string strFolderToCreate)
        {
            try
            {
                if (iImapWriteApi == 0)
                {
                    if (clientImapTarget.ExistFolder(folderPath + strFolderToCreate) != true)
                    {
                        folderPath = folderPath + strFolderToCreate;
                        try
                        {
                            folderPath = folderPath.Trim();
                            clientImapTarget.CreateFolder(folderPath);
                        }
                        catch (Exception ex)
                        {
                            // A server error containing "InfoCorrupt", with the rename option
                            // checked, sets the shared bSpecialCharactersChange flag, which
                            // changes the separators and dot handling of every later name. The
                            // whole path is then retried with a leading "_".
                            if (cb_Destination_Rename_Corrupt_Folders.Checked == true)
                                if (ex.Message.IndexOf("InfoCorrupt", 0) != -1)
                                {
                                    bSpecialCharactersChange = true;
                                    folderPath = '_' + folderPath;
                                    if (clientImapTarget.ExistFolder(folderPath) != true)
                                        clientImapTarget.CreateFolder(folderPath);
                                }
                        }
                    }
                    else
                        folderPath = folderPath + strFolderToCreate;
                }
                else
                {
                    MailBee.ImapMail.FolderCollection folders = clientImapTargetX.DownloadFolders(false, null, folderPath + strFolderToCreate);
                    if (folders.Count == 0)
                    {
                        folderPath = folderPath + strFolderToCreate;
                        try
                        {
                            folderPath = folderPath.Trim();
                            bool bCreated = clientImapTargetX.CreateFolder(folderPath);
                        }
                        catch (Exception ex)
                        {
                            if (cb_Destination_Rename_Corrupt_Folders.Checked == true)
                                if (ex.Message.IndexOf("InfoCorrupt", 0) != -1)
                                {
                                    bSpecialCharactersChange = true;
                                    folderPath = '_' + folderPath;
                                    folders = clientImapTargetX.DownloadFolders(false, null, folderPath);
                                    if (folders.Count == 0)
                                        clientImapTargetX.CreateFolder(folderPath);
                                }
                            // For MailBee, a too-long name is flattened by turning every
                            // Constants.cn_TRENNZEICHEN into "_", and an invalid name has its "*"
                            // characters replaced. Each is retried once, and a second failure
                            // leaves folderPath as changed.
                            if (ex.Message.IndexOf("name larger than maximum folder name length", 0, StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                folderPath = folderPath.Replace(Constants.cn_TRENNZEICHEN, "_");
                                try
                                {
                                    folderPath = folderPath.Trim();
                                    bool bCreated = clientImapTargetX.CreateFolder(folderPath);
                                }
                                catch
                                {
                                }
                            }
                            if (ex.Message.IndexOf("Invalid folder name supplied", 0, StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                folderPath = folderPath.Replace("*", "_");
                                try
                                {
                                    folderPath = folderPath.Trim();
                                    bool bCreated = clientImapTargetX.CreateFolder(folderPath);
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    else
                        folderPath = folderPath + strFolderToCreate;
                }
            }
            catch
            {
                folderPath = folderPath + strFolderToCreate;
            }
        }

        /// <summary>
        /// Chooses the file for one exported message. The custom name is used first; if it exists,
        /// "_" and iMailCount are added before the extension, for example "Meeting.msg" becomes
        /// "Meeting_7.msg" for message 7. The path is then tested by actually creating the file. On
        /// success the probe is deleted so the caller can save or copy to a free path. If creation
        /// failed, for instance because of characters the file system rejects, the name falls back
        /// to folderPath\7 plus strExtensionFallback.
        /// </summary>
        private string GetExportFileName(string folderPath, string strFNewe, int iMailCount, string strExtension, string strExtensionFallback)
        {
            string strFileExport = folderPath + "\\" + strFNewe + strExtension;

            if (System.IO.File.Exists(strFileExport) == true)
            {
                strFileExport = folderPath + "\\" + strFNewe + "_" + iMailCount.ToString() + strExtension;
            }
            try
            {
                using (System.IO.FileStream objFileStream = System.IO.File.Create(strFileExport))
                {
                    System.IO.File.Create(strFileExport).Close();
                }
            }
            catch
            {
            }
            if (System.IO.File.Exists(strFileExport))
                System.IO.File.Delete(strFileExport);
            else
            {
                strFileExport = folderPath + "\\" + iMailCount.ToString() + strExtensionFallback;
            }
            return strFileExport;
        }

        /// <summary>
        /// Takes the first non-null of the long file name, display name and short file name, so an
        /// attachment with none of them yields an empty string rather than null.
        /// </summary>
        private static string GetMapiAttachmentName(MapiAttachment attachment)
        {
            string strAttachmentName = string.Empty;
            if (attachment.LongFileName != null) strAttachmentName = attachment.LongFileName;
            else if (attachment.DisplayName != null) strAttachmentName = attachment.DisplayName;
            else if (attachment.FileName != null) strAttachmentName = attachment.FileName;
            return GetAttachmentFileName(strAttachmentName);
        }

        /// <summary>
        /// Keeps only the text after the last "\", "/" or ":" and trims it, so only the final name
        /// component is ever appended to a target folder. The names "." and ".." become "_" and
        /// "__". For example, "C:\docs\report.pdf " gives "report.pdf".
        /// </summary>
        private static string GetAttachmentFileName(string strName)
        {
            if (strName == null) return string.Empty;
            int iPos = strName.LastIndexOfAny(new char[] { '\\', '/', ':' });
            string strFileName = strName.Substring(iPos + 1).Trim();
            if ((strFileName == ".") || (strFileName == "..")) strFileName = strFileName.Replace('.', '_');
            return strFileName;
        }

        /// <summary>
        /// Joins the non-empty attachment names with "; ", including after the last one, for
        /// example "a.pdf; b.doc; ". BuildMessageReviewHtml shows the Attachments row only when
        /// this string is not empty.
        /// </summary>
        private static string GetMapiAttachmentNames(MapiMessage objMapiMessage)
        {
            string strAttachmentNames = string.Empty;
            foreach (MapiAttachment attachment in objMapiMessage.Attachments)
            {
                string strAttachmentName = GetMapiAttachmentName(attachment);
                if (strAttachmentName.Length > 0)
                {
                    strAttachmentNames += strAttachmentName;
                    strAttachmentNames += "; ";
                }
            }
            return strAttachmentNames;
        }

        /// <summary>
        /// Saves every attachment into folderPath plus Constants.cn_Attachment_Folder, creating it
        /// if needed. A name that already exists gets iMailCount and "_" in front once, for example
        /// "5_report.pdf". The list it returns holds the names as saved, so the review page names
        /// the files that are actually on disk.
        /// </summary>
        private static string SaveMapiAttachments(MapiMessage objMapiMessage, string folderPath, int iMailCount)
        {
            string strAttachmentNames = string.Empty;
            foreach (MapiAttachment attachment in objMapiMessage.Attachments)
            {
                string strAttachmentName = GetMapiAttachmentName(attachment);
                string strAttachmentFolder = folderPath + Constants.cn_Attachment_Folder;
                if (Directory.Exists(strAttachmentFolder) != true)
                {
                    DirectoryInfo StopbitsDirectory = Directory.CreateDirectory(strAttachmentFolder);
                }
                string strAttachmentFile = strAttachmentFolder + "\\" + strAttachmentName;
                if (System.IO.File.Exists(strAttachmentFile))
                {
                    strAttachmentName = iMailCount.ToString() + "_" + strAttachmentName;
                    strAttachmentFile = strAttachmentFolder + "\\" + strAttachmentName;
                }
                attachment.Save(strAttachmentFile);
                if (strAttachmentName.Length > 0)
                {
                    strAttachmentNames += strAttachmentName;
                    strAttachmentNames += "; ";
                }
            }
            return strAttachmentNames;
        }

        /// <summary>
        /// Builds the review page: a table headed with MyEnums.cnAttachFileForFutherReview, then
        /// rows for date, sender, recipients, CC, BCC, subject and attachments. Each row is built
        /// in its own try, so a field that throws is simply left out. The exported HTML bytes,
        /// decoded as UTF-8, follow on a new line, and Constants.cnHtmlWordBodyEnde closes the
        /// text.
        /// </summary>
        private static string BuildMessageReviewHtml(MailMessage objMessage, MapiMessage objMapiOriginal, string strAttachmentNames, byte[] bytesHtml)
        {
            string strAttachments_NSF = string.Empty;
            try
            {
                strAttachments_NSF = MyEnums.cnAttachFileForFutherReview;
            }
            catch
            {
            }

            string strNSFBody = @"<table style='width: 100 % ;text-align:left'><tr><th>Wizard: Open Attachements for Further Review " + strAttachments_NSF + @"</th></tr>";
            try
            {
                if (objMessage.Date.ToString().Length > 0)
                {
                    // When the date's text equals Constants.cnDeliveryTime, the date part of the
                    // original MAPI message's delivery time is shown instead; other branches use
                    // the same fallback for file times and Notes dates.
                    if (objMessage.Date.ToString() != Constants.cnDeliveryTime)
                        strNSFBody += "<tr><th>Date</th><td>" + objMessage.Date.ToString() + "</td></tr>";
                    else
                        strNSFBody += "<tr><th>Date</th><td>" + objMapiOriginal.DeliveryTime.Date.ToString() + "</td></tr>";
                }
            }
            catch
            {
            }
            try
            {
                if (objMessage.From.ToString().Length > 0)
                    strNSFBody += "<tr><th>From</th><td>" + objMessage.From.ToString() + "</td></tr>";
            }
            catch
            {
            }
            try
            {
                if (objMessage.To.ToString().Length > 0)
                    strNSFBody += "<tr><th>To</th><td>" + objMessage.To.ToString() + "</td></tr>";
            }
            catch
            {
            }
            try
            {
                if (objMessage.CC.Count > 0)
                    strNSFBody += "<tr><th>CC</th><td>" + objMessage.CC.ToString() + "</td></tr>";
            }
            catch
            {
            }
            try
            {
                if (objMessage.Bcc.Count > 0)
                    strNSFBody += "<tr><th>BCC</th><td>" + objMessage.Bcc.ToString() + "</td></tr>";
            }
            catch
            {
            }
            try
            {
                if (objMessage.Subject.ToString().Length > 0)
                    strNSFBody += "<tr><th>Subject</th><td>" + objMessage.Subject.ToString() + "</td></tr>";
            }
            catch
            {
            }
            if (strAttachmentNames.Length > 0)
                strNSFBody += "<tr><th>Attachments</th><td>" + strAttachmentNames + "</td></tr>";

            strNSFBody += Environment.NewLine;
            strNSFBody += Encoding.UTF8.GetString(bytesHtml);
            strNSFBody += Constants.cnHtmlWordBodyEnde;
            return strNSFBody;
        }

        /// <summary>
        /// Creates one Memo document in the destination Notes database from a single message.
        /// Linked resources and attachments are first saved to a temporary folder so they can be
        /// embedded from disk. The HTML body becomes a UTF-8 MIME "Body" entity, and the addressing
        /// fields and posted date are copied over, each in its own try. The document is then saved
        /// and filed into strCurrentFolder, and the temporary files are removed.
        /// </summary>
        private void SaveMessage_Notes(MailMessage objMailMessage, MapiMessage objMapiMessage, MailMessage messageNotes, string strFileHtml, string strCurrentFolder)
        {
            string strLinkedFile = null;
            LinkedResourceCollection linkedResources = objMailMessage.LinkedResources;
            ArrayList listTempFiles = new ArrayList();
            string strTempFolder = Path.GetTempPath() + Constants.cn_Notes_Temp_Folder_Path;
            if (Directory.Exists(strTempFolder) != true)
            {
                DirectoryInfo StopbitsDirectory = Directory.CreateDirectory(strTempFolder);
            }
            foreach (LinkedResource linkedResource in linkedResources)
            {
                try
                {
                    string strLinkedResourceName = GetAttachmentFileName(linkedResource.ContentType.Name);
                    linkedResource.Save(strTempFolder + strLinkedResourceName);
                    listTempFiles.Add(strTempFolder + strLinkedResourceName);
                }
                catch
                {
                }
            }

            Domino.NotesDocument documentNotes = ndbt_Notes_Destination.CreateDocument();
            Domino.NotesStream streamNotes = notesSession_Destination.CreateStream();
            // The MAPI HTML body is used when it is not empty; otherwise the HTML file exported by
            // the caller is read as UTF-8, so plain-text messages still get an HTML body.
            if (objMapiMessage.BodyHtml.Length == 0)
            {
                byte[] bytes = System.IO.File.ReadAllBytes(strFileHtml);
                string strHtml = Encoding.UTF8.GetString(bytes);
                streamNotes.WriteText(strHtml, Domino.EOL_TYPE.EOL_NONE);
            }
            else
            {
                streamNotes.WriteText(objMapiMessage.BodyHtml, Domino.EOL_TYPE.EOL_NONE);
            }
            documentNotes.CreateMIMEEntity("Body").SetContentFromText(streamNotes, "text/html;charset=UTF-8", Domino.MIME_ENCODING.ENC_IDENTITY_8BIT);
            documentNotes.ReplaceItemValue("Form", "Memo");
            try
            {
                documentNotes.ReplaceItemValue("Subject", objMapiMessage.Subject);
            }
            catch
            {
            }
            try
            {
                documentNotes.ReplaceItemValue("SendTo", objMapiMessage.DisplayTo);
            }
            catch
            {
            }
            try
            {
                documentNotes.ReplaceItemValue("CopyTo", objMapiMessage.DisplayCc);
            }
            catch
            {
            }
            try
            {
                documentNotes.ReplaceItemValue("BlindCopyTo", objMapiMessage.DisplayBcc);
            }
            catch
            {
            }
            try
            {
                documentNotes.ReplaceItemValue("From", messageNotes.From.ToString());
            }
            catch
            {
            }
            try
            {
                if (objMailMessage.Date.ToString() != Constants.cnDeliveryTime)
                    documentNotes.ReplaceItemValue("PostedDate", objMailMessage.Date);
                else
                    documentNotes.ReplaceItemValue("PostedDate", objMapiMessage.DeliveryTime.Date);
            }
            catch
            {
            }

            // Linked resources and regular attachments are embedded into the same rich-text item
            // named by Constants.cn_Notes_Attachment_Item. An item that fails to save or embed is
            // skipped without stopping the rest.
            Domino.NotesRichTextItem richTextItem = documentNotes.CreateRichTextItem(Constants.cn_Notes_Attachment_Item);
            foreach (string strTempFile in listTempFiles)
            {
                try
                {
                    richTextItem.EmbedObject(Domino.EMBED_TYPE.EMBED_ATTACHMENT, "", strTempFile, Constants.cn_Notes_Attachment_Item);
                    System.IO.File.Delete(strLinkedFile);
                }
                catch
                {
                }
            }
            // The list is cleared after the linked resources are embedded, so the per-file cleanup
            // loop after saving deletes only the saved regular attachments.
            listTempFiles.Clear();
            foreach (Attachment attachment in objMailMessage.Attachments)
            {
                try
                {
                    string strAttachmentFile = strTempFolder + GetAttachmentFileName(attachment.Name);
                    attachment.Save(strAttachmentFile);
                    listTempFiles.Add(strAttachmentFile);
                    richTextItem.EmbedObject(Domino.EMBED_TYPE.EMBED_ATTACHMENT, "", strAttachmentFile, Constants.cn_Notes_Attachment_Item);
                }
                catch
                {
                }
            }
            // The document has to be saved before PutInFolder files it; the second argument of
            // PutInFolder being true lets Notes create the folder if it does not exist.
            documentNotes.Save(true, true, false);
            documentNotes.PutInFolder(strCurrentFolder, true);
            foreach (string strTempFile in listTempFiles)
            {
                try
                {
                    System.IO.File.Delete(strTempFile);
                }
                catch
                {
                }
            }
            try
            {
                // The closing recursive delete targets Path.GetTempPath() plus
                // Constants.cn_Notes_Temp_Folder and ignores any error, so a locked file cannot
                // stop the write.
                string strTempFolderDelete = Path.GetTempPath() + Constants.cn_Notes_Temp_Folder;
                Directory.Delete(strTempFolderDelete, true);
            }
            catch
            {
            }
        }
    }
}
