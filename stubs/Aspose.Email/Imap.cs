// Stand-in for Aspose.Email's ImapClient and its folder and message listings: hands on to MailKit.
using System;
using System.Collections.Generic;
using System.Linq;
using MailKit;
using MailKit.Search;
using MK = MailKit.Net.Imap;

namespace Aspose.Email.Clients.Imap
{
    public class ImapClient : EmailClient
    {
        IMailFolder selected;

        public ImapClient(string host, int port, string user, string password) : base(host, port, user, password) { }

        MK.ImapClient Client => Service<MK.ImapClient>();
        char Separator => Client.Inbox.DirectorySeparator;
        public string Delimiter => Separator.ToString();

        public ImapFolderInfo GetFolderInfo(string name)
        {
            var folder = Client.GetFolder(name);
            folder.Status(StatusItems.Count);
            return new ImapFolderInfo(folder);
        }

        public bool ExistFolder(string name)
        {
            try { return Client.GetFolder(name).Exists; }
            catch (FolderNotFoundException) { return false; }
        }

        // Missing parent folders are created first, as most servers do for CREATE a/b/c.
        public void CreateFolder(string name) => Create(name);

        IMailFolder Create(string name)
        {
            int cut = name.LastIndexOf(Separator);
            var parent = cut < 0 ? Client.GetFolder(Client.PersonalNamespaces[0])
                : ExistFolder(name.Substring(0, cut)) ? Client.GetFolder(name.Substring(0, cut)) : Create(name.Substring(0, cut));
            return parent.Create(name.Substring(cut + 1), true);
        }

        public void DeleteFolder(string name)
        {
            var folder = Client.GetFolder(name);
            if (selected != null && folder.FullName == selected.FullName) { selected.Close(); selected = null; }
            folder.Delete();
        }

        // Lists the direct subfolders of the top level or of parent (none for an unknown parent, as
        // LIST answers); all = true lists every folder, false only subscribed ones.
        public ImapFolderInfoCollection ListFolders(bool all) => ListFolders("", all);

        public ImapFolderInfoCollection ListFolders(string parent, bool all)
        {
            var prefix = parent.TrimEnd(Separator);
            prefix = prefix.Length == 0 ? "" : prefix + Separator;
            var list = new ImapFolderInfoCollection();
            list.AddRange(Client.GetFolders(Client.PersonalNamespaces[0], StatusItems.Count, !all)
                .Where(f => f.FullName.StartsWith(prefix) && f.FullName.Length > prefix.Length && f.FullName.IndexOf(Separator, prefix.Length) < 0)
                .Select(f => new ImapFolderInfo(f)));
            return list;
        }

        public void SelectFolder(string name)
        {
            selected = Client.GetFolder(name);
            selected.Open(FolderAccess.ReadWrite);
        }

        public ImapPageInfo ListMessagesByPage(int pageSize, PageSettings settings) => Page(0, pageSize, settings);
        public ImapPageInfo ListMessagesByPage(ImapPageInfo page, PageSettings settings) => Page(page.Offset, page.Size, settings);

        ImapPageInfo Page(int offset, int size, PageSettings settings)
        {
            var uids = selected.Search(SearchQuery.All).ToList();
            if (!settings.AscendingSorting) uids.Reverse();
            var pageUids = uids.Skip(offset).Take(size).ToList();
            var page = new ImapPageInfo(offset, size);
            page.Items.AddRange(selected.Fetch(pageUids, MessageSummaryItems.UniqueId | MessageSummaryItems.Envelope | MessageSummaryItems.InternalDate)
                .OrderBy(s => pageUids.IndexOf(s.UniqueId)).Select(s => new ImapMessageInfo(s)));
            if (offset + size < uids.Count) page.NextPage = new ImapPageInfo(offset + size, size);
            return page;
        }

        public void DeleteMessage(string uniqueId) => selected.AddFlags(UniqueId.Parse(uniqueId), MessageFlags.Deleted, true);
        public void CommitDeletes() => selected.Expunge();
        public void SaveMessage(string uniqueId, string path) => selected.GetMessage(UniqueId.Parse(uniqueId)).WriteTo(path);

        public void AppendMessage(string folder, MailMessage message)
        {
            var target = Client.GetFolder(folder);
            if (message.Mime.Date == DateTimeOffset.MinValue) target.Append(message.Mime, MessageFlags.None);
            else target.Append(message.Mime, MessageFlags.None, message.Mime.Date);
        }
    }

    public class ImapFolderInfo
    {
        internal ImapFolderInfo(IMailFolder folder) { Name = folder.FullName; TotalMessageCount = folder.Count; }
        public string Name { get; }
        public int TotalMessageCount { get; }
    }

    public class ImapFolderInfoCollection : List<ImapFolderInfo> { }

    public class PageSettings
    {
        public bool AscendingSorting { get; set; }
    }

    public class ImapPageInfo
    {
        internal readonly int Offset, Size;
        internal ImapPageInfo(int offset, int size) { Offset = offset; Size = size; }
        public ImapMessageInfoCollection Items { get; } = new ImapMessageInfoCollection();
        public ImapPageInfo NextPage { get; internal set; }
    }

    public class ImapMessageInfo
    {
        internal ImapMessageInfo(IMessageSummary s)
        {
            Subject = s.Envelope.Subject;
            From = new MailAddressCollection(s.Envelope.From);
            To = new MailAddressCollection(s.Envelope.To);
            Date = s.Envelope.Date?.LocalDateTime ?? DateTime.MinValue;
            InternalDate = s.InternalDate?.LocalDateTime ?? DateTime.MinValue;
            UniqueId = s.UniqueId.ToString();
        }

        public string Subject { get; }
        public MailAddressCollection From { get; }
        public MailAddressCollection To { get; }
        public DateTime Date { get; }
        public DateTime InternalDate { get; }
        public string UniqueId { get; }
    }

    public class ImapMessageInfoCollection : List<ImapMessageInfo> { }
}
