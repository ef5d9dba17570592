// Stand-in for Chilkat's Imap, Mailboxes, Email and Zip: IMAP hands on to MailKit, e-mail to MimeKit,
// zip to System.IO.Compression. As in Chilkat, methods report failure by their result, not by exceptions.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using MailKit;
using MailKit.Net.Imap;
using MimeKit;

namespace Chilkat
{
    static class Call
    {
        public static bool Ok(Action action, Action<string> error = null)
        {
            try { action(); return true; }
            catch (Exception e) { error?.Invoke(e.Message); return false; }
        }
    }

    public class Imap
    {
        readonly ImapClient client = new ImapClient();
        IMailFolder selected;

        public bool Ssl { get; set; }
        public int Port { get; set; } = 143;
        public bool PeekMode { get; set; }
        public string LastErrorText { get; private set; } = "";
        public int NumMessages => selected?.Count ?? 0;
        public string SeparatorChar => client.IsAuthenticated ? client.PersonalNamespaces[0].DirectorySeparator.ToString() : "/";

        // Licence check: the stand-in accepts no unlock code.
        public bool UnlockComponent(string unlockCode)
        {
            LastErrorText = "Component not unlocked.";
            return false;
        }

        public bool Connect(string host) => Run(() => MailHost.Connect(client, host, Port, Ssl));
        public bool Login(string login, string password) => Run(() => client.Authenticate(login, password));
        public bool Disconnect() => Run(() => { selected = null; client.Disconnect(true); });
        public bool SelectMailbox(string mailbox) => Run(() => { selected = null; var f = client.GetFolder(mailbox); f.Open(FolderAccess.ReadWrite); selected = f; });
        public bool CreateMailbox(string mailbox) => Run(() => MailHost.Create(client, mailbox));
        public bool DeleteMailbox(string mailbox) => Run(() => client.GetFolder(mailbox).Delete());
        public bool AppendMail(string mailbox, Email email) => Run(() => client.GetFolder(mailbox).Append(email.Message));
        public Mailboxes ListMailboxes(string reference, string wildcardedMailbox) => Get(() => new Mailboxes(MailHost.List(client, reference, wildcardedMailbox, false)));

        public Email FetchSingle(int msgId, bool bUid) => Get(() =>
        {
            var uid = new UniqueId((uint)msgId);
            var message = bUid ? selected.GetMessage(uid) : selected.GetMessage(msgId - 1);
            if (!PeekMode)
            {
                if (bUid) selected.AddFlags(uid, MessageFlags.Seen, true);
                else selected.AddFlags(msgId - 1, MessageFlags.Seen, true);
            }
            return new Email(message);
        });

        bool Run(Action action)
        {
            LastErrorText = "";
            return Call.Ok(action, e => LastErrorText = e);
        }

        T Get<T>(Func<T> f) where T : class
        {
            T result = null;
            Run(() => result = f());
            return result;
        }
    }

    public class Mailboxes
    {
        readonly List<IMailFolder> folders;
        internal Mailboxes(List<IMailFolder> folders) { this.folders = folders; }
        public int Count => folders.Count;
        public string GetName(int index) => folders[index].FullName;
    }

    public class Email
    {
        internal MimeMessage Message = new MimeMessage();
        public Email() { }
        internal Email(MimeMessage message) { Message = message; }

        public string Subject => Message.Subject;
        public string From => Message.From.ToString();
        public DateTime EmailDate => Message.Date.LocalDateTime;
        public bool SaveEml(string path) => Call.Ok(() => Message.WriteTo(path));
        public bool LoadEml(string path) => Call.Ok(() => Message = MimeMessage.Load(path));
    }

    public class Zip
    {
        string zipPath;
        readonly List<KeyValuePair<string, string>> files = new List<KeyValuePair<string, string>>();

        // Licence check: the stand-in accepts no unlock code.
        public bool UnlockComponent(string unlockCode) => false;

        public bool NewZip(string path)
        {
            zipPath = path.Replace('\\', '/');
            files.Clear();
            return true;
        }

        // Entries are named by their path below the pattern's folder.
        public bool AppendFiles(string filePattern, bool recurse) => Call.Ok(() =>
        {
            string pattern = filePattern.Replace('\\', '/'), dir = Path.GetDirectoryName(pattern);
            foreach (var file in Directory.GetFiles(dir, Path.GetFileName(pattern), recurse ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
                files.Add(new KeyValuePair<string, string>(file, file.Substring(dir.Length + 1).Replace('\\', '/')));
        });

        public bool WriteZipAndClose() => Call.Ok(() =>
        {
            using (var zip = new ZipArchive(File.Create(zipPath), ZipArchiveMode.Create))
                foreach (var file in files) zip.CreateEntryFromFile(file.Key, file.Value);
        });
    }
}
