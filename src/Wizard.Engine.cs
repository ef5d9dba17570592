/*
 * The conversion run: ConvertMails starts the routine of the chosen output; the POP3 and Exchange
 * source engines (ReadFolderStructure hands those sources to them); the per-folder walk they share,
 * which writes each message through WriteMessageToTarget (Wizard.MessageWriter); the filters, folder names,
 * progress, status, archive and tree helpers the engines and routines call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Aspose.Email;
using Aspose.Email.Clients;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Exchange.WebService;
using Aspose.Email.Clients.Imap;
using Aspose.Email.Clients.Pop3;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Mbox;
using Aspose.Email.Storage.Pst;

namespace QuadeRio
{
    public partial class Wizard
    {
        /// <summary>
        /// Thread body started by btnConvert_Click: runs the routine of the output chosen in the
        /// output list. 0 and 13 are the outputs whose target is a file or, with several accounts, a
        /// folder (browsebtn_Click): the PST of PerformWork and the Notes database of
        /// WorkerlvThreadLotusNotes. 3 and 7 are the variants the message writer gives to the EML and
        /// HTML types (the EML suffix and MHT). The server targets 18 to 31 are started by
        /// BackgroundWorker_DoWork.
        /// </summary>
        private void ConvertMails()
        {
            switch (SelectedSource)
            {
                case 0:
                    PerformWork();
                    break;
                case 1:
                    if (cb_RootFolder.Checked)
                        ConverttoMSG_OneFolderPerMailBox();
                    else
                        ConvertMailFilesToMsg();
                    break;
                case 2:
                case 3:
                    ConverttoEML();
                    break;
                case 4:
                    ConverttoMBOX();
                    break;
                case 5:
                    ConvertMailToPDF();
                    break;
                case 6:
                case 7:
                    ConverttoHTML();
                    break;
                case 13:
                    WorkerlvThreadLotusNotes();
                    break;
                default:
                    CounterClose();
                    break;
            }
        }

        /// <summary>
        /// The POP3 source (its inbox only), with ReadFolderStructure's arguments: messages that pass
        /// MatchesPop3Filters on their header are deleted at the source (type 27) or written.
        /// </summary>
        public void ReadFolderStructureUsingPOP3(int iSavingType, MboxrdStorageReader objMStorageReader, FolderInfo folderInfo_Write, string folderPath, string strTreePath, string strCurrentFolder, ImapClient clientImapTarget, Chilkat.Imap clientImapTargetChilkat, MailBee.ImapMail.Imap clientImapTargetX)
        {
            WriteToLogFile(StringTable.Get(32158) + strFileName);
            Pop3Client pop3 = new Pop3Client(strHost, intPort, strFileName, strPassword);
            try
            {
                pop3.SecurityOptions = SecurityOptions.Auto;
                if (chProxy.Checked)
                    pop3.Proxy = new SocksProxy(strSocksHost, Convert.ToInt32(strProxyPort));
                ReadSourceFolders(iSavingType, folderInfo_Write, folderPath, strTreePath, clientImapTarget, clientImapTargetChilkat, clientImapTargetX, (cnt, strTargetFolder) =>
                    pop3.ListMessages().Select(info => SourceMessage(
                        () => MatchesPop3Filters(info, null),
                        p => pop3.SaveMessage(info.SequenceNumber, p),
                        () => pop3.DeleteMessage(info.SequenceNumber))));
            }
            catch (Exception ex)
            {
                WriteToLogFile(ex.Message);
            }
            try
            {
                pop3.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// The Exchange / Office 365 source over EWS, with ReadFolderStructure's arguments; each
        /// selected folder is read through its tree tag (the folder URI, Wizard.FillTree). Mail passes the
        /// IMAP filters, tasks and calendar items the date range; contacts and calendar items also
        /// get a CSV row in the folder's target directory.
        /// </summary>
        public void ReadFolderStructure_Office365(int iSavingType, MboxrdStorageReader objMStorageReader, FolderInfo folderInfo_Write, string folderPath, string strTreePath, string strCurrentFolder, ImapClient clientImapTarget, Chilkat.Imap clientImapTargetChilkat, MailBee.ImapMail.Imap clientImapTargetX)
        {
            IEWSClient client = null;
            try
            {
                WriteToLogFile(StringTable.Get(32158) + username);
                if (TYPE_OFFICE365 == 5 || TYPE_OFFICE365 == 6 || TYPE_OFFICE365 == 74)
                    client = EWSClient.GetEWSClient(ewsserver2007, username, password);
                else
                    client = EWSClient.GetEWSClient(ewsserver, username, password, domain);
                IEWSClient source = client;
                ReadSourceFolders(iSavingType, folderInfo_Write, folderPath, strTreePath, clientImapTarget, clientImapTargetChilkat, clientImapTargetX, (cnt, strTargetFolder) =>
                {
                    // With loginxp the tree holds one branch per user: machine\user\folders.
                    if (loginxp.Checked)
                    {
                        try
                        {
                            source.ImpersonateUser(ItemChoice.SmtpAddress, ListSelectedPath[cnt].Split('\\')[1]);
                        }
                        catch
                        {
                        }
                    }
                    return source.ListItems(ListSelectedTags[cnt]).Select(strItemUri => ExchangeItem(source, strItemUri, strTargetFolder));
                });
            }
            catch (Exception ex)
            {
                Wizard.TopMostMessageBox.Show(ex.Message, Msg_AppName);
            }
            try
            {
                if (client != null)
                    client.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// One EWS item for ReadSourceFolders, fetched once on first use.
        /// </summary>
        private (Func<bool> Matches, Action<string> Save, Action Delete) ExchangeItem(IEWSClient client, string strItemUri, string strTargetFolder)
        {
            MapiMessage item = null;
            Func<MapiMessage> fetch = () => item ?? (item = client.FetchItem(strItemUri));
            return SourceMessage(() =>
            {
                IMapiMessageItem entry = fetch().ToMapiMessageItem();
                if (entry is MapiTask)
                    return IsTaskInDateRange((MapiTask)entry);
                if (entry is MapiCalendar)
                    return IsCalendarInDateRange((MapiCalendar)entry);
                return entry is MapiContact || MatchesSavedMessage(p => fetch().Save(p, SaveOptions.DefaultEml));
            }, p =>
            {
                IMapiMessageItem entry = fetch().ToMapiMessageItem();
                string strRow = null;
                if (entry is MapiContact)
                    strRow = AsposeSaveContactToCSV((MapiContact)entry);
                else if (entry is MapiCalendar)
                    strRow = AsposeSaveCalendarToCSV((MapiCalendar)entry);
                if (strRow != null && Directory.Exists(strTargetFolder))
                    File.AppendAllText(strTargetFolder + "\\" + Path.GetFileName(strTargetFolder) + Constants.cn_Message_List_Extention, strRow + Environment.NewLine);
                fetch().Save(p, SaveOptions.DefaultEml);
            }, () => client.DeleteItem(strItemUri, DeletionOptions.DeletePermanently));
        }

        static (Func<bool> Matches, Action<string> Save, Action Delete) SourceMessage(Func<bool> matches, Action<string> save, Action delete) => (matches, save, delete);

        /// <summary>
        /// The folder walk of the POP3 and Exchange engines, after ReadFolderStructure's IMAP path:
        /// for each selected path the target folder is made below the one passed in, then the
        /// messages listFolder gives for it (path index, target directory) are filtered (cb_Filter)
        /// and deleted at the source (type 27) or written. Demo builds stop after 25 messages (20
        /// attachments for type 25) a folder.
        /// </summary>
        private void ReadSourceFolders(int iSavingType, FolderInfo folderInfo_Write, string folderPath, string strTreePath, ImapClient clientImapTarget, Chilkat.Imap clientImapTargetChilkat, MailBee.ImapMail.Imap clientImapTargetX, Func<int, string, IEnumerable<(Func<bool> Matches, Action<string> Save, Action Delete)>> listFolder)
        {
            SetProgresss_publicvar(0);
            SetProgressValue_publicvar(0);
            for (int cnt = 0; cnt < ListSelectedPath.Count && !IsFlagError; cnt++)
            {
                List<string> names = ListSelectedPath[cnt].Split('\\').Skip(1).Select(FolderNameWithoutCount).Where(n => n.Length > 0).ToList();
                FolderInfo folderWrite = folderInfo_Write;
                string strFolderPath = folderPath;
                ExchangeFolderInfo exchangeFolder = null;
                if ((iSavingType == 11 || iSavingType == 23) && cb_ImpersonateUsers.Checked && !ImpersonateMappedUser(ListSelectedPath[cnt]))
                    continue;
                if (names.Count == 0 || !PrepareTargetFolder(iSavingType, names, ref folderWrite, ref strFolderPath, ref exchangeFolder, clientImapTarget, clientImapTargetChilkat, clientImapTargetX))
                    continue;

                string strCurrentFolder = string.Join("\\", names);
                strCurrentFolderStatus = strCurrentFolder;
                SetProgresss_publicvar(-3);
                SetProgressValue_publicvar(0);
                WriteToLogFile(StringTable.Get(33549) + strCurrentFolder);

                int iMailCount = 0, iDone = 0, iAttachmentCount = 0, iMatched = 0, iIndex = 0;
                try
                {
                    foreach (var message in listFolder(cnt, strFolderPath))
                    {
                        if (IsFlagError || (IsDemoVersion && (iSavingType == 25 ? iAttachmentCount >= 20 : iMatched >= 25)))
                            break;
                        SetProgresss_publicvar(++iIndex);
                        try
                        {
                            if (cb_Filter.Checked && !message.Matches())
                                continue;
                            iMatched++;
                            if (iSavingType == 27)
                            {
                                message.Delete();
                                iDone++;
                            }
                            else
                                WriteSourceMessage(message.Save, iSavingType, folderWrite, strFolderPath, strTreePath, strCurrentFolder, exchangeFolder, ref clientImapTarget, clientImapTargetChilkat, ref clientImapTargetX, ref iMailCount, ref iDone, ref iAttachmentCount);
                            SetProgressValue_publicvar(iSavingType == 25 ? iAttachmentCount : iMatched);
                        }
                        catch
                        {
                            WriteToLogFile(StringTable.Get(33756) + iIndex.ToString());
                        }
                    }
                }
                catch (Exception ex)
                {
                    WriteToLogFile(ex.Message);
                }

                if ((iSavingType == 4 || iSavingType == 12) && objMStorageWriter != null)
                {
                    objMStorageWriter.Dispose();
                    objMStorageWriter = null;
                }
                if (iSavingType == 25)
                    WriteToLogFile(StringTable.Get(36830) + StringTable.Get(2917) + iAttachmentCount.ToString());
                else
                    WriteToLogFile(StringTable.Get(36873) + StringTable.Get(2917) + iDone.ToString() + StringTable.Get(21650) + iIndex.ToString());
            }
        }

        /// <summary>
        /// The copy into Exchange after the mapping page: the target client acts for the mailbox
        /// mapped to the path's source account (the mapped account equal to its name, as
        /// ReadFolderStructure matches them), so the folder is made in that mailbox; false, and the
        /// path is skipped, when the account is not mapped.
        /// </summary>
        private bool ImpersonateMappedUser(string strPath)
        {
            string strAccount = loginxp.Checked ? strPath.Split('\\')[1] : username;
            int index = ListCIC_Folders.FindIndex(folder => string.Equals(strAccount, folder, StringComparison.OrdinalIgnoreCase));
            if (index == -1)
                return false;
            try
            {
                Client.ImpersonateUser(ItemChoice.SmtpAddress, ListUserCriteria[index]);
            }
            catch
            {
            }
            MailboxInfo = Client.GetMailboxInfo(ListUserCriteria[index]);
            return true;
        }

        /// <summary>
        /// Makes the target of one source folder (names: its path below the account) one level per
        /// name, by saving type, with ReadFolderStructure_Mdaemon's helpers; false when it fails.
        /// </summary>
        private bool PrepareTargetFolder(int iSavingType, List<string> names, ref FolderInfo folderInfo_Write, ref string folderPath, ref ExchangeFolderInfo exchangeFolderInfo, ImapClient clientImapTarget, Chilkat.Imap clientImapTargetChilkat, MailBee.ImapMail.Imap clientImapTargetX)
        {
            string folderPath_Ori = folderPath;
            try
            {
                if (iSavingType == 11 || iSavingType == 23)
                {
                    string strFolderPath = string.Join(Constants.cn_TRENNZEICHEN, names);
                    if (strExchangeRootFolder.Length > 0)
                        strFolderPath = strExchangeRootFolder + Constants.cn_TRENNZEICHEN + strFolderPath;
                    string strRootUri = cb_EWS_MailBoxEWS.Checked ? exchangeMailboxInfo_Impersonate.RootUri : Constants.cn_WIZARD_EWS_ALLPUBLICFOLDERSROOT;
                    if (!Client.FolderExists(strRootUri, strFolderPath, out exchangeFolderInfo))
                        exchangeFolderInfo = Client.CreateFolder(strRootUri, strFolderPath);
                    return true;
                }
                if (iSavingType == 26)
                    folderPath = folderPath + "\\" + Constants.cnMailFolderNam;

                for (int i = 0; i < names.Count; i++)
                {
                    string strName = names[i];
                    if (iSavingType == 0)
                        folderInfo_Write = AddSubFolder_Mdaemon(folderInfo_Write, strName, strName);
                    else if (iSavingType == 13)
                    {
                        string strFolderToCreate = GetImapFolderToCreate(ref strName, folderPath);
                        if (rb_Destination_Classic_ANSI_Old_Chilkat.Checked)
                            CreateMailbox_Chilkat(clientImapTargetChilkat, ref folderPath, strName, strFolderToCreate, i == names.Count - 1, folderPath_Ori);
                        else
                            CreateFolder_Imap(clientImapTarget, clientImapTargetX, ref folderPath, strFolderToCreate);
                    }
                    else if (iSavingType == 12)
                    {
                        // MBOX tree: the folder's mbox file beside a directory for its subfolders.
                        string strMboxFile = folderPath + "\\" + strName;
                        folderPath = strMboxFile + Constants.cn_MBOX_FILENAME;
                        Directory.CreateDirectory(folderPath);
                        if (objMStorageWriter != null)
                            objMStorageWriter.Dispose();
                        objMStorageWriter = new MboxrdStorageWriter(strMboxFile, false);
                    }
                    else if (iSavingType != 10 && iSavingType != 24 && iSavingType != 27 && (iSavingType != 25 || cb_Destination_Write_Multilpe_MBOX_Folders.Checked))
                        folderPath = folderPath + "\\" + strName;
                }

                if (iSavingType != 0 && iSavingType != 10 && iSavingType != 13 && iSavingType != 27)
                    Directory.CreateDirectory(folderPath);
                if (iSavingType == 4)
                {
                    if (objMStorageWriter != null)
                        objMStorageWriter.Dispose();
                    objMStorageWriter = new MboxrdStorageWriter(folderPath + "\\" + names[names.Count - 1] + Constants.cn_MBOX_File_Extention, false);
                }
                return true;
            }
            catch (Exception ex)
            {
                WriteToLogFile(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// A tree node's folder name without the message count the tree adds to it: from the last
        /// "  (" (a top folder's "  (N Mails)") or string-table marker on, and a trailing ". N" of
        /// digits only (a subfolder's), so that "Mr. Smith" keeps its name.
        /// </summary>
        static string FolderNameWithoutCount(string strName)
        {
            foreach (string strMarker in new string[] { StringTable.Get(2730), "  (" })
            {
                int iPos = strName.LastIndexOf(strMarker);
                if (iPos > 0)
                    strName = strName.Substring(0, iPos);
            }
            return System.Text.RegularExpressions.Regex.Replace(strName, @"\. \d+$", "").Trim();
        }

        /// <summary>
        /// Writes one source message through WriteMessageToTarget: saveEml puts it in a temporary
        /// EML file, removed afterwards. Called by every engine but the MDaemon one, which loads its
        /// messages itself.
        /// </summary>
        private void WriteSourceMessage(Action<string> saveEml, int iSavingType, FolderInfo folderInfo_Write, string folderPath, string strTreePath, string strCurrentFolder, ExchangeFolderInfo exchangeFolderInfo, ref ImapClient clientImapTarget, Chilkat.Imap clientImapTargetChilkat, ref MailBee.ImapMail.Imap clientImapTargetX, ref int iMailCount, ref int iDone, ref int iAttachmentCount)
        {
            string strTempEml = TempEmlPath();
            try
            {
                saveEml(strTempEml);
                WriteMessageToTarget(iSavingType, MailMessage.Load(strTempEml), strTempEml, folderInfo_Write, folderPath, strTreePath, strCurrentFolder, exchangeFolderInfo, ref clientImapTarget, clientImapTargetChilkat, ref clientImapTargetX, ref iMailCount, ref iDone, ref iAttachmentCount);
            }
            finally
            {
                try
                {
                    File.Delete(strTempEml);
                }
                catch
                {
                }
            }
        }

        static string TempEmlPath() => Path.GetTempPath() + Constants.cn_Temp_Export_Prefix + Guid.NewGuid().ToString("N") + Constants.cn_EML_File_Extention;

        /// <summary>
        /// The message filter for a Chilkat source (ReadFolderStructure_Mdaemon with cb_Advanced_Filter):
        /// the same rules as MatchesImapFilters.
        /// </summary>
        private bool check_msg_rule(Chilkat.Email email)
        {
            return MatchesSavedMessage(p => email.SaveEml(p));
        }

        /// <summary>
        /// MatchesImapFilters for a source that lists no headers: the message, saved by saveEml to a
        /// temporary file, is read back as the MailBee message the filter takes.
        /// </summary>
        private bool MatchesSavedMessage(Action<string> saveEml)
        {
            string strTempEml = TempEmlPath();
            try
            {
                saveEml(strTempEml);
                MailBee.Mime.MailMessage message = new MailBee.Mime.MailMessage();
                message.LoadMessage(strTempEml);
                return MatchesImapFilters(null, message);
            }
            finally
            {
                try
                {
                    File.Delete(strTempEml);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Turns the standard folder names (neutral keys) into the chosen language's names, as
        /// TranslateFolderName does for one name; a name it does not know stays as it is.
        /// </summary>
        private void TranslateStandardFolderNames(ref string strDeletedName, ref string strInboxName, ref string strOutboxName, ref string strDraftsName, ref string strSentName, ref string strStandardName1, ref string strStandardName2)
        {
            string Translated(string strName)
            {
                string strKey = strName;
                string strResult = TranslateFolderName(ref strKey);
                return strResult.Length > 0 ? strResult : strName;
            }
            strDeletedName = Translated(strDeletedName);
            strInboxName = Translated(strInboxName);
            strOutboxName = Translated(strOutboxName);
            strDraftsName = Translated(strDraftsName);
            strSentName = Translated(strSentName);
            strStandardName1 = Translated(strStandardName1);
            strStandardName2 = Translated(strStandardName2);
        }

        /// <summary>
        /// The checked folders of the tree: their paths (node texts joined by the tree's separator)
        /// are returned, and their tags (the source folder name or URI the tree fill stored, else
        /// the text) are added to tags in the same order.
        /// </summary>
        private List<string> GetCheckedNodes(TreeNodeCollection nodes, ref List<string> tags)
        {
            List<string> paths = new List<string>();
            foreach (TreeNode node in nodes)
            {
                if (node.Checked)
                {
                    paths.Add(node.FullPath);
                    tags.Add(node.Tag != null ? node.Tag.ToString() : node.Text);
                }
                paths.AddRange(GetCheckedNodes(node.Nodes, ref tags));
            }
            return paths;
        }

        /// <summary>
        /// Runs action on the form's thread: the engines and routines run on conversionThread.
        /// </summary>
        void OnFormThread(MethodInvoker action)
        {
            if (InvokeRequired)
                Invoke(action);
            else
                action();
        }

        /// <summary>
        /// The run's progress bar (one step per selected folder, btnConvert_Click sets its maximum):
        /// -1 resets and shows it before a run, other values set it.
        /// </summary>
        private void UpdateProgress(int iValue)
        {
            OnFormThread(() =>
            {
                progressBar1.Visible = true;
                progressBar1.Style = ProgressBarStyle.Blocks;
                progressBar1.Value = Math.Max(0, Math.Min(iValue, progressBar1.Maximum));
            });
        }

        /// <summary>
        /// Opens the progress display for a routine; -1: the count is not known yet (busy bar).
        /// </summary>
        private void CounterOpen(int iCount)
        {
            OnFormThread(() =>
            {
                statusLabel.Visible = true;
                statusLabel.Text = string.Empty;
                progressBar1.Visible = true;
                progressBar1.Style = iCount < 0 ? ProgressBarStyle.Marquee : ProgressBarStyle.Blocks;
                if (iCount > 0)
                    progressBar1.Maximum = iCount;
            });
        }

        /// <summary>
        /// Phase of the archive step after a run (Wizard.FiltersAndArchive, Wizard.HtmlAndNotesExport): -1 archiving (busy bar),
        /// -2 written (full bar); other values set the bar.
        /// </summary>
        private void SetCounterFileProcessed(int iValue)
        {
            OnFormThread(() =>
            {
                progressBar1.Style = iValue == -1 ? ProgressBarStyle.Marquee : ProgressBarStyle.Blocks;
                if (iValue == -2)
                    progressBar1.Value = progressBar1.Maximum;
                else if (iValue >= 0)
                    progressBar1.Value = Math.Min(iValue, progressBar1.Maximum);
            });
        }

        /// <summary>
        /// Position in the run: 0 resets, -3 marks the start of the next folder (one step of the
        /// bar, its name in the status line), any other value is the current message's number.
        /// </summary>
        private void SetProgresss_publicvar(int iPosition)
        {
            OnFormThread(() =>
            {
                progressBar1.Style = ProgressBarStyle.Blocks;
                statusLabel.Visible = true;
                if (iPosition == 0)
                {
                    progressBar1.Value = 0;
                    statusLabel.Text = string.Empty;
                }
                else if (iPosition == -3)
                {
                    progressBar1.Value = Math.Min(progressBar1.Value + 1, progressBar1.Maximum);
                    statusLabel.Text = strCurrentFolderStatus;
                }
                else
                    statusLabel.Text = strCurrentFolderStatus + ": " + iPosition.ToString();
            });
        }

        /// <summary>
        /// The number of messages converted (attachments for type 25) in the current folder.
        /// </summary>
        private void SetProgressValue_publicvar(int iCount)
        {
            OnFormThread(() =>
            {
                doneLabel.Visible = true;
                doneLabel.Text = iCount.ToString();
            });
        }

        /// <summary>
        /// End of a run, before its result box and after an error box: the progress display closes
        /// and the controls btnConvert_Click locked, with the button's caption, come back.
        /// </summary>
        private void CounterClose()
        {
            OnFormThread(() =>
            {
                progressBar1.Visible = false;
                progressBar1.Style = ProgressBarStyle.Blocks;
                statusLabel.Text = string.Empty;
                btnConvert.Text = StringTable.Get(56672);
                foreach (Control control in new Control[] { btnBack, btnBrowse, btnClose, chkOption1, chkOption2, chkOption3, chkOption4, chkOption5, chkOption6, chkOption7, chkOption8, chkOption9, chkApplyFilter, chkFilter1, chkFilter2, chkFilter3, chkFilter4, filterOption1, filterOption2, txtFilter2, txtFilter3, txtFilter4 })
                    control.Enabled = true;
            });
        }

        /// <summary>
        /// Saves a copy of the run's log, the lines written during the run, at strPath.
        /// </summary>
        private void MessageToDisk(string strPath)
        {
            File.Copy(strLogDirectory + "\\" + SyveTra.Properties.Resources.LogFileName, strPath, true);
        }

        /// <summary>
        /// Zips the files below strSourceFolder into strZipFile (which may lie inside it; it is not
        /// taken into itself), with paths relative to the folder.
        /// </summary>
        private void ZipArchive(string strSourceFolder, string strZipFile)
        {
            // Compared with '/' throughout: the code builds paths with '\\', Mono lists them with '/'.
            string strBase = Path.GetFullPath(strSourceFolder).Replace('\\', '/').TrimEnd('/');
            string strZipFull = Path.GetFullPath(strZipFile).Replace('\\', '/');
            string[] files = Directory.GetFiles(strSourceFolder, "*", SearchOption.AllDirectories);
            using (System.IO.Compression.ZipArchive zip = new System.IO.Compression.ZipArchive(File.Create(strZipFile), System.IO.Compression.ZipArchiveMode.Create))
            {
                foreach (string strFile in files)
                {
                    string strFull = Path.GetFullPath(strFile).Replace('\\', '/');
                    if (string.Compare(strFull, strZipFull, true) == 0 || !strFull.StartsWith(strBase + "/", StringComparison.OrdinalIgnoreCase))
                        continue;
                    using (Stream entry = zip.CreateEntry(strFull.Substring(strBase.Length + 1)).Open())
                    using (Stream input = File.OpenRead(strFile))
                        input.CopyTo(entry);
                }
            }
        }
    }
}
