// Stand-in for MailBee.NET's Imap, Pop3, MailMessage and proxy settings: IMAP and POP3 hand on to MailKit
// (plain connections, SSL from the start on IMAP's SSL port 993 as MailBee does), messages to MimeKit. As in MailBee, failures throw; no licence key is asked for.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Net.Pop3;
using MimeKit;
using MailBee.Mime;
using MailBee.Proxy;

namespace MailBee.Proxy
{
    public enum ProxyProtocol { Socks5 }

    // Used when Name is set.
    public class ProxySettings
    {
        public string Name { get; set; }
        public int Port { get; set; }
        public ProxyProtocol Protocol { get; set; }
    }
}

namespace MailBee.Pop3Mail
{
    public class Pop3
    {
        readonly Pop3Client client = new Pop3Client();
        public ProxySettings Proxy { get; } = new ProxySettings();
        public int InboxMessageCount => client.Count;

        public bool Connect(string serverName, int port) { MailHost.Connect(client, serverName, port, false, Proxy.Name, Proxy.Port); return true; }
        public bool Login(string accountName, string password) { client.Authenticate(accountName, password); return true; }
        public bool Disconnect() { client.Disconnect(true); return true; }
    }
}

namespace MailBee.ImapMail
{
    public class Imap : IDisposable
    {
        readonly ImapClient client = new ImapClient();
        IMailFolder folder;

        public ProxySettings Proxy { get; } = new ProxySettings();
        public bool IsConnected => client.IsConnected;
        public int MessageCount => folder.Count;

        public bool Connect(string serverName, int port) { MailHost.Connect(client, serverName, port, port == 993, Proxy.Name, Proxy.Port); return true; }
        public bool Login(string accountName, string password) { client.Authenticate(accountName, password); return true; }
        public bool Disconnect() { folder = null; client.Disconnect(true); return true; }
        public void Dispose() => client.Dispose();

        public bool SelectFolder(string folderName)
        {
            folder = null;
            var f = client.GetFolder(folderName);
            f.Open(FolderAccess.ReadWrite);
            folder = f;
            return true;
        }

        public FolderCollection DownloadFolders() => DownloadFolders(false, null, "*");
        public FolderCollection DownloadFolders(bool subscribedOnly, string parentFolderName, string folderName) =>
            new FolderCollection(MailHost.List(client, parentFolderName, folderName, subscribedOnly).Select(f => new Folder(f)).ToList());
        public bool CreateFolder(string folderName) { MailHost.Create(client, folderName); return true; }
        public bool DeleteFolder(string folderName) { client.GetFolder(folderName).Delete(); return true; }

        // Raw IMAP search criteria; the numbers are sequence numbers unless indexIsUid.
        public MessageNumberCollection Search(bool indexIsUid, string searchCondition, string charset)
        {
            var uids = ((ImapFolder)folder).Search((charset == null ? "" : "CHARSET " + charset + " ") + searchCondition).UniqueIds;
            return new MessageNumberCollection(indexIsUid ? uids.Select(u => (int)u.Id).ToList()
                : folder.Fetch(uids, MessageSummaryItems.UniqueId).Select(s => s.Index + 1).OrderBy(n => n).ToList());
        }

        public MailMessage DownloadEntireMessage(int index, bool indexIsUid) =>
            new MailMessage(indexIsUid ? folder.GetMessage(new UniqueId((uint)index)) : folder.GetMessage(index - 1));

        // Message sets such as "3", "1:4" or "2,5".
        public bool SetMessageFlags(string messageIndexSet, bool indexIsUid, SystemMessageFlags flags, MessageFlagAction action)
        {
            var numbers = messageIndexSet.Split(',').Select(p => p.Split(':')).SelectMany(r =>
            {
                int a = int.Parse(r[0]), b = int.Parse(r[r.Length - 1]);
                return Enumerable.Range(Math.Min(a, b), Math.Abs(b - a) + 1);
            });
            if (indexIsUid) folder.AddFlags(numbers.Select(n => new UniqueId((uint)n)).ToList(), (MessageFlags)flags, true);
            else folder.AddFlags(numbers.Select(n => n - 1).ToList(), (MessageFlags)flags, true);
            return true;
        }

        public bool DeleteMessages(string messageIndexSet, bool indexIsUid) => SetMessageFlags(messageIndexSet, indexIsUid, SystemMessageFlags.Deleted, MessageFlagAction.Add);
        public bool Expunge() { folder.Expunge(); return true; }

        public bool UploadMessage(MailMessage message, string folderName, string flags, DateTime dateTimeString)
        {
            var f = string.IsNullOrWhiteSpace(flags) ? MessageFlags.None
                : (MessageFlags)Enum.Parse(typeof(MessageFlags), flags.Replace("\\", "").Trim().Replace(' ', ','), true);
            client.GetFolder(folderName).Append(message.Message, f, dateTimeString);
            return true;
        }
    }

    public class Folder
    {
        internal Folder(IMailFolder f) { Name = f.FullName; Delimiter = f.DirectorySeparator.ToString(); }
        public string Name { get; }
        public string Delimiter { get; }
    }

    public class FolderCollection : ReadOnlyCollection<Folder>
    {
        internal FolderCollection(IList<Folder> list) : base(list) { }
    }

    public class MessageNumberCollection : ReadOnlyCollection<int>
    {
        internal MessageNumberCollection(IList<int> list) : base(list) { }
    }

    // Values as MailKit's MessageFlags.
    [Flags]
    public enum SystemMessageFlags { Seen = 1, Deleted = 8 }

    public enum MessageFlagAction { Add }

    public static class MessageFlagSet
    {
        public static string SystemFlagsToString(SystemMessageFlags flags) => flags == 0 ? "" : "\\" + flags.ToString().Replace(", ", " \\");
    }

    public static class ImapUtils
    {
        public static string GetImapDateString(DateTime date) => date.ToString("d-MMM-yyyy", CultureInfo.InvariantCulture);
    }
}

namespace MailBee.Mime
{
    public class MailMessage
    {
        internal MimeMessage Message = new MimeMessage();
        public MailMessage() { }
        internal MailMessage(MimeMessage message) { Message = message; }

        public bool LoadMessage(string filename) { Message = MimeMessage.Load(filename); return true; }
        public bool SaveMessage(string filename) { Message.WriteTo(filename); return true; }
        public string Subject => Message.Subject;
        public DateTime Date => Message.Date.LocalDateTime;
        public EmailAddress From => new EmailAddress(Message.From.Mailboxes.FirstOrDefault());
        public EmailAddressCollection To => new EmailAddressCollection(Message.To.Mailboxes.Select(m => new EmailAddress(m)).ToList());
    }

    public class EmailAddress
    {
        internal EmailAddress(MailboxAddress m) { DisplayName = m?.Name ?? ""; Email = m?.Address ?? ""; }
        public string DisplayName { get; }
        public string Email { get; }
    }

    public class EmailAddressCollection : ReadOnlyCollection<EmailAddress>
    {
        internal EmailAddressCollection(IList<EmailAddress> list) : base(list) { }
    }
}

// Namespaces the files import without using a type from them.
namespace MailBee.Imap { static class Anchor { } }
namespace MailBee.SmtpMail { static class Anchor { } }
