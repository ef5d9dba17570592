/*
 * Decides which tasks, calendar items and POP3 or IMAP messages pass the user's filters, then
 * packs the output into .emailr archives with Chilkat Zip and tells the user where the results
 * are. Each filter method reads the state of checked controls on the form. Every checked filter
 * adds one to a filter count and every satisfied filter adds one to a match count. An item passes
 * only when no filter is checked or every checked filter matches. Date checks compare calendar
 * days only, from the From day inclusive to the To day exclusive. ArchiveResultsAndNotify runs
 * after conversion: it archives the output folder or each of its subfolders, passes the archive
 * paths and a derived pdf or html entry to WriteToLogFile, shows a summary,
 * then opens the report spreadsheet and the output folder in Explorer.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

using Chilkat;

namespace QuadeRio
{
    public partial class Wizard
    {
        /// <summary>
        /// Applies the date-range filter to a task by testing both its start date and its due date.
        /// When the filter is on, the filter count becomes 2 and the task passes only if both days
        /// fall in range, so a task that starts inside the range but is due after the To day is
        /// rejected.
        /// </summary>
        private bool IsTaskInDateRange(Aspose.Email.Mapi.MapiTask task)
        {
            // Both dates are read outside the try blocks, so an exception from these properties
            // reaches the caller instead of being ignored.
            DateTime startDate = task.StartDate;
            DateTime dueDate = task.DueDate;
            // filterCount counts the checks applied and matchCount the checks passed; whether they
            // are equal at the end decides the result.
            int filterCount = 0;
            int matchCount = 0;
            try
            {
                // When chkDateFilter is unchecked, neither block counts
                // anything and the method falls through to return true.
                if (chkDateFilter.Checked == true)   //User want to process "Filter by date range"
                {
                    filterCount++;

                    DateTime dateFrom = dtp_MsgStartDate.Value;
                    DateTime dateTo = dtp_MsgEndDate.Value;

                    // Rebuilding each value from year, month and day drops the time of day, so an
                    // item late on the From day still compares equal to that day.
                    DateTime fromDay = new DateTime(dateFrom.Year, dateFrom.Month, dateFrom.Day);
                    DateTime itemDay = new DateTime(startDate.Year, startDate.Month, startDate.Day);

                    // The range is From inclusive and To exclusive: with From on day 10 and To on
                    // day 12, items on days 10 and 11 match while an item on day 12 does not.
                    int compareResult = DateTime.Compare(itemDay, fromDay);
                    if (compareResult >= 0)
                    {
                        DateTime toDay = new DateTime(dateTo.Year, dateTo.Month, dateTo.Day);

                        compareResult = DateTime.Compare(itemDay, toDay);
                        if (compareResult < 0)
                            matchCount++;
                    }
                }
            }
            catch
            {
                // ignored
            }

            // The second block repeats the test on the due day and increments filterCount again,
            // so one passing and one failing check leave counts of 2 and 1 and the task is
            // rejected.
            try
            {
                if (chkDateFilter.Checked == true)   //User want to process "Filter by date range"
                {
                    filterCount++;

                    DateTime dateFrom = dtp_MsgStartDate.Value;
                    DateTime dateTo = dtp_MsgEndDate.Value;

                    DateTime fromDay = new DateTime(dateFrom.Year, dateFrom.Month, dateFrom.Day);
                    DateTime itemDay = new DateTime(dueDate.Year, dueDate.Month, dueDate.Day);

                    int compareResult = DateTime.Compare(itemDay, fromDay);
                    if (compareResult >= 0)
                    {
                        DateTime toDay = new DateTime(dateTo.Year, dateTo.Month, dateTo.Day);

                        compareResult = DateTime.Compare(itemDay, toDay);
                        if (compareResult < 0)
                            matchCount++;
                    }
                }
            }
            catch
            {
                // ignored
            }
            // No checked filter means no restriction, so every item passes.
            if (filterCount == 0)
                return true;

            // Equal counts mean every applied check passed; anything less rejects the item.
            if (matchCount > 0 && filterCount == matchCount)
                return true;
            return false;
        }

        /// <summary>
        /// Calendar items get the same two-check date test as tasks, using the start and end dates,
        /// so an appointment passes only when both its first and last days lie in the
        /// From-inclusive, To-exclusive range.
        /// </summary>
        private bool IsCalendarInDateRange(Aspose.Email.Mapi.MapiCalendar calendar)
        {
            DateTime startDate = calendar.StartDate;
            DateTime endDate = calendar.EndDate;
            int filterCount = 0;
            int matchCount = 0;

            try
            {
                if (chkDateFilter.Checked == true)   //User want to process "Filter by date range"
                {
                    filterCount++;

                    DateTime dateFrom = dtp_MsgStartDate.Value;
                    DateTime dateTo = dtp_MsgEndDate.Value;

                    DateTime fromDay = new DateTime(dateFrom.Year, dateFrom.Month, dateFrom.Day);
                    DateTime itemDay = new DateTime(startDate.Year, startDate.Month, startDate.Day);

                    int compareResult = DateTime.Compare(itemDay, fromDay);

                    if (compareResult >= 0)
                    {
                        DateTime toDay = new DateTime(dateTo.Year, dateTo.Month, dateTo.Day);

                        compareResult = DateTime.Compare(itemDay, toDay);

                        if (compareResult < 0)
                            matchCount++;
                    }
                }
            }
            catch
            {
                // ignored
            }

            // Second block tests the end day, so an event running past the To day is rejected even
            // if it started inside the range.
            try
            {
                if (chkDateFilter.Checked == true)   //User want to process "Filter by date range"
                {
                    filterCount++;

                    DateTime dateFrom = dtp_MsgStartDate.Value;
                    DateTime dateTo = dtp_MsgEndDate.Value;

                    DateTime fromDay = new DateTime(dateFrom.Year, dateFrom.Month, dateFrom.Day);
                    DateTime itemDay = new DateTime(endDate.Year, endDate.Month, endDate.Day);

                    int compareResult = DateTime.Compare(itemDay, fromDay);
                    if (compareResult >= 0)
                    {
                        DateTime toDay = new DateTime(dateTo.Year, dateTo.Month, dateTo.Day);

                        compareResult = DateTime.Compare(itemDay, toDay);

                        if (compareResult < 0)
                            matchCount++;
                    }
                }
            }
            catch
            {
                // ignored
            }

            // Same decision as for tasks: all applied checks must pass.
            if (filterCount == 0)
                return true;

            if (matchCount > 0 && filterCount == matchCount)
                return true;
            return false;
        }

        /// <summary>
        /// Tests a POP3 message against the subject, sender, recipient and date filters. Fields
        /// come from the parsed MailBee message when one is given, otherwise from the POP3 header
        /// info. A field that cannot be read stays empty, so a checked filter on it cannot match.
        /// </summary>
        private bool MatchesPop3Filters(Aspose.Email.Clients.Pop3.Pop3MessageInfo messageInfo, MailBee.Mime.MailMessage mailMessage)
        {
            string subject = string.Empty;
            try
            {
                if (mailMessage != null)
                {
                    subject = mailMessage.Subject;
                }
                else
                    subject = messageInfo.Subject;
            }
            catch
            {
                // ignored
            }

            // The MailBee sender text is the display name, then " [mailto:", then the address,
            // with no closing bracket. On the header-info path each loop pass overwrites sender,
            // so it ends as the last From entry followed by ", ".
            string sender = string.Empty;
            try
            {
                if (mailMessage != null)
                    sender = mailMessage.From.DisplayName + " [mailto:" + mailMessage.From.Email;
                else
                {
                    try
                    {
                        for (var index = 0; index < messageInfo.From.Count; index++)
                        {
                            sender = messageInfo.From[index].ToString();
                            sender += ", ";
                        }
                    }
                    catch
                    {
                        // ignored
                    }
                }
            }
            catch
            {
                // ignored
            }

            // Recipients are joined in To order with ", " after each one, including the last, so
            // two recipients give "A [mailto:a, B [mailto:b, ".
            string recipients = string.Empty;
            if (mailMessage != null)
            {
                try
                {
                    for (var index = 0; index < mailMessage.To.Count; index++)
                    {
                        string displayName = mailMessage.To[index].DisplayName;
                        string email = mailMessage.To[index].Email;
                        recipients = recipients + displayName + " [mailto:" + email;
                        recipients += ", ";
                    }
                }
                catch
                {
                    // ignored
                }
            }
            else
            {
                try
                {
                    for (var index = 0; index < messageInfo.To.Count; index++)
                    {
                        recipients += messageInfo.To[index].ToString();
                        recipients += ", ";
                    }
                }
                catch
                {
                    // ignored
                }
            }

            // messageDate starts as DateTime.MinValue and keeps that value if neither source can
            // be read, which then fails any date range whose From day is later.
            DateTime messageDate = new DateTime();
            try
            {
                if (mailMessage != null)
                    messageDate = mailMessage.Date;
                else
                    messageDate = messageInfo.Date;
            }
            catch
            {
                // ignored
            }
            int filterCount = 0;
            int matchCount = 0;

            try
            {
                // When chkSubjectFilter is checked, the subject filter counts as
                // applied even if the text in txtSubjectFilter is empty. An empty
                // filter text or an empty subject then leaves it unmatched and rejects the
                // message.
                if (chkSubjectFilter.Checked == true)
                {
                    filterCount++;
                    if (subject.Length > 0)
                    {
                        subject.Trim();
                        // Characters not allowed in file names, plus tab, newline and carriage
                        // return, become '_' before the search, in the filter text too, so a
                        // filter such as "Re:" still finds "Re: plan".
                        subject = subject.Replace(':', '_');
                        subject = subject.Replace('*', '_');
                        subject = subject.Replace('?', '_');
                        subject = subject.Replace('>', '_');
                        subject = subject.Replace('<', '_');
                        subject = subject.Replace('|', '_');
                        subject = subject.Replace('"', '_');
                        subject = subject.Replace('\\', '_');
                        subject = subject.Replace('/', '_');
                        subject = subject.Replace('\t', '_');
                        subject = subject.Replace('\n', '_');
                        subject = subject.Replace('\r', '_');
                    }
                    string subjectFilter = txtSubjectFilter.Text.ToString();
                    foreach (char c in ":*?><|\"\\/\t\n\r") subjectFilter = subjectFilter.Replace(c, '_');
                    // Matching is a case-insensitive substring search: filter "invoice" matches
                    // the subject "Re_ Invoice 42".
                    if (subject.Length > 0)
                        if (subjectFilter.Length > 0)
                            if (subject.ToLower().IndexOf(subjectFilter.ToLower(), 0) != -1)
                                matchCount++;
                }
            }
            catch
            {
                // ignored
            }

            try
            {
                // Sender filter, following the same rules with its text taken from
                // txtSenderFilter; carriage returns are not replaced in this
                // field.
                if (chkSenderFilter.Checked == true)
                {
                    filterCount++;

                    if (sender.Length > 0)
                    {
                        sender.Trim();
                        // After replacement, "Name [mailto:addr" becomes "Name [mailto_addr", so a
                        // filter typed as the bare name or address still matches.
                        sender = sender.Replace(':', '_');
                        sender = sender.Replace('*', '_');
                        sender = sender.Replace('?', '_');
                        sender = sender.Replace('>', '_');
                        sender = sender.Replace('<', '_');
                        sender = sender.Replace('|', '_');
                        sender = sender.Replace('"', '_');
                        sender = sender.Replace('\\', '_');
                        sender = sender.Replace('/', '_');
                        sender = sender.Replace('\t', '_');
                        sender = sender.Replace('\n', '_');
                    }
                    string senderFilter = txtSenderFilter.Text.ToString();
                    foreach (char c in ":*?><|\"\\/\t\n") senderFilter = senderFilter.Replace(c, '_');
                    if (sender.Length > 0 && senderFilter.Length > 0)
                        if (sender.ToLower().IndexOf(senderFilter.ToLower(), 0) != -1)
                            matchCount++;
                }
            }
            catch
            {
                // ignored
            }

            try
            {
                // Recipient filter, with its text taken from txtRecipientFilter.
                // The search runs over the whole joined To string, so a hit on any one recipient
                // counts as a match.
                if (chkRecipientFilter.Checked == true)
                {
                    filterCount++;

                    if (recipients.Length > 0)
                    {
                        recipients.Trim();
                        recipients = recipients.Replace(':', '_');
                        recipients = recipients.Replace('*', '_');
                        recipients = recipients.Replace('?', '_');
                        recipients = recipients.Replace('>', '_');
                        recipients = recipients.Replace('<', '_');
                        recipients = recipients.Replace('|', '_');
                        recipients = recipients.Replace('"', '_');
                        recipients = recipients.Replace('\\', '_');
                        recipients = recipients.Replace('/', '_');
                        recipients = recipients.Replace('\t', '_');
                        recipients = recipients.Replace('\n', '_');
                    }
                    string recipientFilter = txtRecipientFilter.Text.ToString();
                    foreach (char c in ":*?><|\"\\/\t\n") recipientFilter = recipientFilter.Replace(c, '_');
                    if (recipients.Length > 0)
                        if (recipientFilter.Length > 0)
                            if (recipients.ToLower().IndexOf(recipientFilter.ToLower(), 0) != -1)
                                matchCount++;
                }
            }
            catch
            {
                // ignored
            }

            try
            {
                // Unlike tasks and calendar items, a message is tested once, on its single date,
                // so the date filter adds only one to filterCount.
                if (chkDateFilter.Checked == true)   //User want to process "Filter by date range"
                {
                    filterCount++;

                    DateTime dateFrom = dtp_MsgStartDate.Value;
                    DateTime dateTo = dtp_MsgEndDate.Value;

                    DateTime fromDay = new DateTime(dateFrom.Year, dateFrom.Month, dateFrom.Day);
                    DateTime messageDay = new DateTime(messageDate.Year, messageDate.Month, messageDate.Day);

                    int compareResult = DateTime.Compare(messageDay, fromDay);

                    if (compareResult >= 0)
                    {
                        DateTime toDay = new DateTime(dateTo.Year, dateTo.Month, dateTo.Day);

                        compareResult = DateTime.Compare(messageDay, toDay);

                        if (compareResult < 0)
                            matchCount++;
                    }
                }
            }
            catch
            {
                // ignored
            }

            // With subject and date both checked, a subject hit but a date miss gives counts of 2
            // and 1 and rejects the message.
            if (filterCount == 0)
                return true;

            if (matchCount > 0 && filterCount == matchCount)
                return true;
            return false;
        }
        /// <summary>
        /// Same filter logic as the POP3 variant, applied to IMAP messages. The header-info date is
        /// InternalDate, and the whole body sits in a try whose catch returns true, so an exception
        /// escaping the inner blocks lets the message through instead of rejecting it.
        /// </summary>
        private bool MatchesImapFilters(Aspose.Email.Clients.Imap.ImapMessageInfo messageInfo, MailBee.Mime.MailMessage mailMessage)
        {
            try
            {
                string subject = string.Empty;
                try
                {
                    if (mailMessage != null)
                    {
                        subject = mailMessage.Subject;
                    }
                    else
                        subject = messageInfo.Subject;
                }
                catch
                {
                    // ignored
                }

                string sender = string.Empty;
                try
                {
                    if (mailMessage != null)
                        sender = mailMessage.From.DisplayName + " [mailto:" + mailMessage.From.Email;
                    else
                    {
                        try
                        {
                            for (var index = 0; index < messageInfo.From.Count; index++)
                            {
                                sender = messageInfo.From[index].ToString();
                                sender += ", ";
                            }
                        }
                        catch
                        {
                            // ignored
                        }
                    }
                }
                catch
                {
                    // ignored
                }

                string recipients = string.Empty;
                if (mailMessage != null)
                {
                    try
                    {
                        for (var index = 0; index < mailMessage.To.Count; index++)
                        {
                            var displayName = mailMessage.To[index].DisplayName;
                            var email = mailMessage.To[index].Email;
                            recipients = recipients + displayName + " [mailto:" + email;
                            recipients += ", ";
                        }
                    }
                    catch
                    {
                        // ignored
                    }
                }
                else
                {
                    try
                    {
                        for (var index = 0; index < messageInfo.To.Count; index++)
                        {
                            recipients += messageInfo.To[index].ToString();
                            recipients += ", ";
                        }
                    }
                    catch
                    {
                        // ignored
                    }
                }

                // Without a MailBee message the date is the IMAP InternalDate; if reading fails,
                // the date stays DateTime.MinValue.
                DateTime messageDate = new DateTime();
                try
                {
                    if (mailMessage != null)
                        messageDate = mailMessage.Date;
                    else
                        messageDate = messageInfo.InternalDate;
                }
                catch
                {
                    // ignored
                }

                int filterCount = 0;
                int matchCount = 0;

                try
                {
                    if (chkSubjectFilter.Checked == true)
                    {
                        filterCount++;
                        if (subject.Length > 0)
                        {
                            subject.Trim();
                            subject = subject.Replace(':', '_');
                            subject = subject.Replace('*', '_');
                            subject = subject.Replace('?', '_');
                            subject = subject.Replace('>', '_');
                            subject = subject.Replace('<', '_');
                            subject = subject.Replace('|', '_');
                            subject = subject.Replace('"', '_');
                            subject = subject.Replace('\\', '_');
                            subject = subject.Replace('/', '_');
                            subject = subject.Replace('\t', '_');
                            subject = subject.Replace('\n', '_');
                            subject = subject.Replace('\r', '_');
                        }
                        string subjectFilter = txtSubjectFilter.Text.ToString();
                        foreach (char c in ":*?><|\"\\/\t\n\r") subjectFilter = subjectFilter.Replace(c, '_');
                        if (subject.Length > 0)
                            if (subjectFilter.Length > 0)
                                if (subject.ToLower().IndexOf(subjectFilter.ToLower(), 0) != -1)
                                    matchCount++;
                    }
                }
                catch
                {
                    // ignored
                }

                try
                {
                    if (chkSenderFilter.Checked == true)   //User wants to process "Filter by FROM"
                    {
                        filterCount++;

                        if (sender.Length > 0)
                        {
                            sender.Trim();
                            sender = sender.Replace(':', '_');
                            sender = sender.Replace('*', '_');
                            sender = sender.Replace('?', '_');
                            sender = sender.Replace('>', '_');
                            sender = sender.Replace('<', '_');
                            sender = sender.Replace('|', '_');
                            sender = sender.Replace('"', '_');
                            sender = sender.Replace('\\', '_');
                            sender = sender.Replace('/', '_');
                            sender = sender.Replace('\t', '_');
                            sender = sender.Replace('\n', '_');
                        }
                        string senderFilter = txtSenderFilter.Text.ToString();
                        foreach (char c in ":*?><|\"\\/\t\n") senderFilter = senderFilter.Replace(c, '_');
                        if (sender.Length > 0)
                            if (senderFilter.Length > 0)
                                if (sender.ToLower().IndexOf(senderFilter.ToLower(), 0) != -1)
                                    matchCount++;
                    }
                }
                catch
                {
                    // ignored
                }

                try
                {
                    if (chkRecipientFilter.Checked == true)
                    {
                        filterCount++;
                        if (recipients.Length > 0)
                        {
                            recipients.Trim();
                            recipients = recipients.Replace(':', '_');
                            recipients = recipients.Replace('*', '_');
                            recipients = recipients.Replace('?', '_');
                            recipients = recipients.Replace('>', '_');
                            recipients = recipients.Replace('<', '_');
                            recipients = recipients.Replace('|', '_');
                            recipients = recipients.Replace('"', '_');
                            recipients = recipients.Replace('\\', '_');
                            recipients = recipients.Replace('/', '_');
                            recipients = recipients.Replace('\t', '_');
                            recipients = recipients.Replace('\n', '_');
                        }
                        string recipientFilter = txtRecipientFilter.Text.ToString();
                        foreach (char c in ":*?><|\"\\/\t\n") recipientFilter = recipientFilter.Replace(c, '_');
                        if (recipients.Length > 0)
                            if (recipientFilter.Length > 0)
                                if (recipients.ToLower().IndexOf(recipientFilter.ToLower(), 0) != -1)
                                    matchCount++;
                    }
                }
                catch
                {
                    // ignored
                }

                try
                {
                    if (chkDateFilter.Checked == true)   //User want to process "Filter by date range"
                    {
                        filterCount++;
                        DateTime dateFrom = dtp_MsgStartDate.Value;
                        DateTime dateTo = dtp_MsgEndDate.Value;

                        DateTime fromDay = new DateTime(dateFrom.Year, dateFrom.Month, dateFrom.Day);
                        DateTime messageDay = new DateTime(messageDate.Year, messageDate.Month, messageDate.Day);

                        int compareResult = DateTime.Compare(messageDay, fromDay);

                        if (compareResult >= 0)
                        {
                            DateTime toDay = new DateTime(dateTo.Year, dateTo.Month, dateTo.Day);

                            compareResult = DateTime.Compare(messageDay, toDay);

                            if (compareResult < 0)
                                matchCount++;
                        }
                    }
                }
                catch
                {
                    // ignored
                }

                // A message passes when no filter is checked or every checked filter matched.
                if (filterCount == 0)
                    return true;

                if (matchCount > 0 && filterCount == matchCount)
                    return true;
                return false;
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// Runs after conversion to archive the output and report where it is. It calls
        /// ReadFolderStructure with 9 on the folder in destinationTextBox. It then
        /// archives either each top-level subfolder or the whole folder, shows the summary and
        /// opens results. Any exception escaping the inner steps shows its message in a plain
        /// MessageBox.
        /// </summary>
        private void ArchiveResultsAndNotify()
        {
            try
            {
                ReadFolderStructure(9, null, null, destinationTextBox.Text, "", "", null, null, null);

                // archivePath ends as the last archive path produced and stays empty when no
                // subfolder exists. The later removal of six characters then throws and is
                // caught, so no pdf or html entry is passed on.
                string archivePath = string.Empty;
                try
                {
                    var sourceFolder = destinationTextBox.Text;
                    string parentFolder = destinationTextBox.Text;
                    // Per-subfolder archives need all three conditions:
                    // bPerSubfolderMode must be true, and
                    // chkPerSubfolderOutput must be both checked and visible.
                    if (bPerSubfolderMode == true && chkPerSubfolderOutput.Checked == true && chkPerSubfolderOutput.Visible == true)
                    {
                        // Only direct subfolders are archived; files lying directly in the output
                        // folder go into no archive in this branch.
                        var subFolders = Directory.GetDirectories(parentFolder, "*",
                            SearchOption.TopDirectoryOnly);
                        for (var i = 0; i < subFolders.Length; i++)
                        {
                            var zipPath = string.Empty;
                            parentFolder = subFolders[i];
                            sourceFolder = parentFolder;
                            var folderName = string.Empty;
                            // Splits the path at its last backslash, so "Out\Inbox" gives parent
                            // "Out" and name "Inbox". The archive is written beside the folder
                            // rather than inside it, which lets the folder be deleted afterwards.
                            var separatorIndex = sourceFolder.LastIndexOf('\\');
                            if (separatorIndex != -1)
                            {
                                parentFolder =
                                    parentFolder.Substring(0, separatorIndex);
                                folderName = sourceFolder.Substring(separatorIndex + 1);
                            }
                            // SetCounterFileProcessed is called with -1 before each
                            // archive and with -2 after it is written.
                            SetCounterFileProcessed(-1);
                            var zip = new Zip();
                            // Nothing is archived or deleted unless UnlockComponent returns true;
                            // otherwise zipPath stays empty for this subfolder.
                            var UnlockZip = zip.UnlockComponent(
                                "CHILKAT_UNLOCK_CODE");
                            if (UnlockZip == true)
                            {
                                // Text from the last dot onward is cut from the folder name, so
                                // "Inbox.2" yields "Inbox.emailr".
                                var index = folderName.LastIndexOf('.');
                                if (index != -1)
                                    folderName = folderName.Remove(index,
                                        folderName.Length - index);
                                zipPath = parentFolder + "\\" + folderName + ".emailr";

                                // NewZip starts an archive at zipPath, and AppendFiles with the
                                // wildcard and true adds the folder's contents recursively. The
                                // archive is written only if both calls succeed.
                                var ZipNewStatus = zip.NewZip(zipPath);
                                if (ZipNewStatus == true)
                                {
                                    var success = zip.AppendFiles(sourceFolder + "\\*",
                                        true);
                                    if (success == true)
                                    {
                                        success = zip.WriteZipAndClose();
                                        SetCounterFileProcessed(-2);
                                        try
                                        {
                                            // Once WriteZipAndClose has written the archive, the
                                            // source folder is deleted recursively, so the
                                            // converted files then exist only inside the .emailr
                                            // archive; a failed write keeps the folder, and a
                                            // failed delete is ignored.
                                            if (success == true)
                                                Directory.Delete(sourceFolder, true);
                                        }
                                        catch
                                        {
                                            // ignored
                                        }
                                    }
                                }
                            }

                            // Each subfolder's archive path, prefixed with a quote, is handed to
                            // WriteToLogFile; the path is empty when unlocking
                            // failed.
                            archivePath = zipPath;
                            try
                            {
                                var archiveEntry = "\"" +
                                                   archivePath;
                                WriteToLogFile(archiveEntry);
                            }
                            catch
                            {
                            }
                        }
                    }
                    else
                    {
                        // Single-archive branch: the whole output folder is packed into one
                        // archive named after it and placed in its parent folder.
                        var folderName = string.Empty;
                        var separatorIndex = sourceFolder.LastIndexOf('\\');
                        if (separatorIndex != -1)
                        {
                            parentFolder = parentFolder.Substring(0, separatorIndex);
                            folderName = sourceFolder.Substring(separatorIndex + 1);
                        }
                        SetCounterFileProcessed(-1);
                        var Zip = new Zip();
                        var UnlockingZip = Zip.UnlockComponent(
                            "CHILKAT_UNLOCK_CODE");
                        // zipPath is built here, before the text after the last dot is removed
                        // from folderName, so in this branch the archive name keeps the folder's
                        // full name.
                        var zipPath = parentFolder + "\\" + folderName +
                                      ".emailr";

                        if (UnlockingZip == true)
                        {
                            var index = folderName.LastIndexOf('.');
                            if (index != -1)
                                folderName = folderName.Remove(index,
                                    folderName.Length - index);

                            var ZipNewSuccess = Zip.NewZip(zipPath);
                            if (ZipNewSuccess == true)
                            {
                                var success = Zip.AppendFiles(sourceFolder + "\\*", true);
                                if (success == true)
                                {
                                    success = Zip.WriteZipAndClose();
                                    SetCounterFileProcessed(-2);
                                    try
                                    {
                                        if (success == true)
                                            Directory.Delete(sourceFolder, true);
                                    }
                                    catch
                                    {
                                        // ignored
                                    }
                                }
                            }
                        }

                        archivePath = zipPath;
                        try
                        {
                            // Besides the archive path, a second entry is derived by dropping the
                            // last six characters ("emailr", keeping the dot) and appending pdf or
                            // html with a closing quote. Which suffix is used depends on
                            // bConversionWording.
                            var archiveEntry = "\"" + archivePath;
                            WriteToLogFile(archiveEntry);
                            if (bConversionWording)
                            {
                                var pdfEntry = "\"" + archivePath.Remove(archivePath.Length - 6) + "pdf\"";
                                WriteToLogFile(pdfEntry);
                            }
                            else
                            {
                                var htmlEntry = "\"" + archivePath.Remove(archivePath.Length - 6) + "html\"";
                                WriteToLogFile(htmlEntry);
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

                // The summary text depends only on bConversionWording: true reports
                // PDF output, false reports HTML.
                string message = string.Empty;
                if (bConversionWording)
                    message = "You have processed & successfully converted selected email(s) to PDF file(s) at : \r";
                else
                    message = "You have processed & successfully converted selected email(s) to HTML file(s) at : \r";
                string folderToOpen = string.Empty;
                // Uses the same three-part condition as the archiving step, so the message and the
                // folder to open follow the branch taken above.
                if (bPerSubfolderMode == true && chkPerSubfolderOutput.Checked == true && chkPerSubfolderOutput.Visible == true)
                {
                    // In per-subfolder mode the message names the output folder itself, which is
                    // also the folder opened later. The derived pdf or html entry is passed on
                    // here, built from the last archive's path.
                    message += "\"" + destinationTextBox.Text.ToString();
                    folderToOpen = destinationTextBox.Text.ToString();
                    try
                    {
                        if (bConversionWording)
                        {
                            var pdfEntry = "\"" + archivePath.Remove(archivePath.Length - 6) + "pdf\"";
                            WriteToLogFile(pdfEntry);
                        }
                        else
                        {

                            var htmlEntry = "\"" + archivePath.Remove(archivePath.Length - 6) + "html\"";
                            WriteToLogFile(htmlEntry);
                        }
                    }
                    catch
                    {
                        // ignored
                    }
                }
                else
                {
                    // In single-archive mode the message names the archive. The folder to open is
                    // destinationTextBox.Text cut just after the position of the
                    // last backslash in strTargetFilePath. If that field has no
                    // backslash, folderToOpen stays empty and no folder is opened.
                    message += "\"" + archivePath;
                    var p = strTargetFilePath.LastIndexOf('\\');
                    if (p != -1)
                    {
                        folderToOpen = destinationTextBox.Text.Substring(0);
                        folderToOpen = folderToOpen.Remove(p + 1);
                    }
                }
                // ResetAfterSignInOrCopy is called before the summary box on success,
                // and after the error box on failure.
                ResetAfterSignInOrCopy();
                TopMostMessageBox.Show(message, strProductName);

                // A second box is shown only when bShowFollowUpMessage is true. Its
                // text comes from strClientProductName when
                // bClientMode is set; a No keeps the folder below from
                // being opened.
                if (bShowFollowUpMessage == true)
                {
                    string question;
                    if (bClientMode)
                        question = strClientProductName + "\r\rDo you want to open folder ?";
                    else
                        question = "You have successfully created archive report.\r\rDo you want to open folder ?";
                    DialogResult questionResult = TopMostMessageBox.Show(question, strProductName, MessageBoxButtons.YesNo);
                    if (questionResult == DialogResult.No)
                        folderToOpen = string.Empty;
                }

                // The spreadsheet is looked for in the Reports subfolder of
                // strLogDirectory and opened through Explorer only if it exists.
                string reportPath = strLogDirectory + "\\Reports\\All Emails.xlsx";
                if (File.Exists(reportPath))
                {
                    Process.Start("explorer.exe", reportPath);
                }
                // The output folder opens only when folderToOpen names an existing directory; an
                // empty value fails this check.
                if (System.IO.Directory.Exists(folderToOpen))
                {
                    Process.Start("explorer.exe", folderToOpen);
                }
            }
            catch (Exception Ex)
            {
                DialogResult errorResult = MessageBox.Show(Ex.Message);
                ResetAfterSignInOrCopy();
            }
        }
    }
}
