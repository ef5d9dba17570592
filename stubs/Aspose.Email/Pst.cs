// Stand-in for Aspose.Email's PersonalStorage (PST). No served package writes PST, so this is a plain
// replacement: the file at the given path is a zip archive with one folder per PST folder and one
// Unicode .msg (MsgKit) per message; DisplayName.txt at the top holds the store's display name.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using Aspose.Email.Mapi;

namespace Aspose.Email.Storage.Pst
{
    public enum FileFormatVersion { Unicode }

    public enum StandardIpmFolder { Inbox, DeletedItems, Drafts, SentItems, Outbox, Journal }

    public class PersonalStorage : IDisposable
    {
        static readonly string[] DefaultNames = { "Inbox", "Deleted Items", "Drafts", "Sent Items", "Outbox", "Journal" };
        readonly Dictionary<StandardIpmFolder, FolderInfo> predefined = new Dictionary<StandardIpmFolder, FolderInfo>();
        readonly FileStream file;
        internal readonly ZipArchive Zip;
        string displayName;

        PersonalStorage(string path)
        {
            file = File.Create(path);
            Zip = new ZipArchive(file, ZipArchiveMode.Create);
            RootFolder = new FolderInfo(this, "");
        }

        public static PersonalStorage Create(string path, FileFormatVersion version) => new PersonalStorage(path);

        public PersonalStorage Store => this;
        public void ChangeDisplayName(string name) => displayName = name;
        public FolderInfo RootFolder { get; }

        public FolderInfo CreatePredefinedFolder(string name, StandardIpmFolder type)
        {
            if (predefined.ContainsKey(type)) throw new InvalidOperationException("The store already has a " + type + " folder.");
            return predefined[type] = RootFolder.AddSubFolder(name);
        }

        public FolderInfo GetPredefinedFolder(StandardIpmFolder type) =>
            predefined.TryGetValue(type, out var folder) ? folder : CreatePredefinedFolder(DefaultNames[(int)type], type);

        public void Dispose()
        {
            if (displayName != null)
                using (var w = new StreamWriter(Zip.CreateEntry("DisplayName.txt").Open())) w.Write(displayName);
            displayName = null;
            Zip.Dispose();
            file.Dispose();
        }
    }

    public class FolderInfo
    {
        readonly PersonalStorage store;
        readonly string path, name;
        readonly List<FolderInfo> subFolders = new List<FolderInfo>();
        int messages;

        internal FolderInfo(PersonalStorage store, string path, string name = "")
        {
            this.store = store; this.path = path; this.name = name;
        }

        public FolderInfo GetSubFolder(string name, bool ignoreCase) =>
            subFolders.Find(f => string.Equals(f.name, name, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal));

        public FolderInfo AddSubFolder(string name) => AddSubFolder(name, "IPF.Note");

        // The container class (IPF.Note, IPF.Contact, ...) is not kept: the archive holds messages only.
        public FolderInfo AddSubFolder(string name, string containerClass)
        {
            if (GetSubFolder(name, false) != null) throw new InvalidOperationException("Folder " + name + " already exists.");
            var folder = new FolderInfo(store, path + name.Replace('/', '_').Replace('\\', '_') + "/", name);
            store.Zip.CreateEntry(folder.path);
            subFolders.Add(folder);
            return folder;
        }

        public string AddMessage(MapiMessage message)
        {
            var entry = path + ++messages + ".msg";
            var bytes = message.ToMsg(true);
            using (var s = store.Zip.CreateEntry(entry).Open()) s.Write(bytes, 0, bytes.Length);
            return entry;
        }
    }
}
