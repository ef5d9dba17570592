// Stand-in for the Lotus Notes (Domino) COM classes. A database is a folder at its path holding
// database.txt (template, access) and one <id>.txt per saved document: its items as "name: value"
// lines, "$Folder: name" per folder it was put in, then the MIME body after a blank line; the files
// embedded in its rich-text items are in the folder <id> beside it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Domino
{
    public enum ACLLEVEL { ACLLEVEL_READER }
    public enum EOL_TYPE { EOL_NONE }
    public enum MIME_ENCODING { ENC_IDENTITY_8BIT }
    public enum EMBED_TYPE { EMBED_ATTACHMENT }

    public class NotesSession
    {
        public string NotesVersion => "Release " + typeof(NotesSession).Assembly.GetName().Version.ToString(2);
        public void Initialize(string password) { }
        public NotesDatabase GetDatabase(string server, string dbFile, bool createOnFail) =>
            createOnFail || Directory.Exists(dbFile) ? new NotesDatabase(dbFile) : null;
        public NotesStream CreateStream() => new NotesStream();
    }

    public class NotesSessionClass : NotesSession { }

    public class NotesDatabase
    {
        readonly string path;
        internal NotesDatabase(string path) => this.path = path;

        // The stand-in has no design to inherit: a missing template gives an empty database too.
        public NotesDatabase CreateFromTemplate(string server, string dbFile, bool inherit, int maxSize)
        {
            var db = new NotesDatabase(dbFile);
            Directory.CreateDirectory(dbFile);
            db.Note("Template: " + path);
            return db;
        }

        public void GrantAccess(string name, ACLLEVEL level) => Note("Access: " + name + " " + level);
        public NotesDocument CreateDocument() => new NotesDocument(path);
        void Note(string line) => File.AppendAllText(Path.Combine(path, "database.txt"), line + "\n");
    }

    public class NotesStream
    {
        internal readonly StringBuilder Text = new StringBuilder();
        public void WriteText(string text, EOL_TYPE eol) => Text.Append(text);
    }

    public class NotesMIMEEntity
    {
        internal readonly string Name;
        internal string ContentType, Text;
        internal NotesMIMEEntity(string name) => Name = name;
        public void SetContentFromText(NotesStream stream, string contentType, MIME_ENCODING encoding)
        {
            ContentType = contentType;
            Text = stream.Text.ToString();
        }
    }

    public class NotesRichTextItem
    {
        internal readonly string Name;
        internal readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
        internal NotesRichTextItem(string name) => Name = name;
        public void EmbedObject(EMBED_TYPE type, string className, string source, string name) =>
            Files[Path.GetFileName(source)] = File.ReadAllBytes(source);
    }

    public class NotesDocument
    {
        readonly string dbPath;
        string id;
        NotesMIMEEntity mime;
        readonly Dictionary<string, string> items = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        readonly List<NotesRichTextItem> richText = new List<NotesRichTextItem>();
        readonly List<string> folders = new List<string>();
        internal NotesDocument(string dbPath) => this.dbPath = dbPath;

        public void ReplaceItemValue(string name, object value) => items[name] = Convert.ToString(value, CultureInfo.InvariantCulture);

        public NotesMIMEEntity CreateMIMEEntity(string name) => mime = new NotesMIMEEntity(name);

        public NotesRichTextItem CreateRichTextItem(string name)
        {
            var item = new NotesRichTextItem(name);
            richText.Add(item);
            return item;
        }

        public bool Save(bool force, bool createResponse, bool markRead)
        {
            id = id ?? Guid.NewGuid().ToString("N").ToUpperInvariant();
            var text = new StringBuilder();
            foreach (var item in items) text.Append(item.Key + ": " + item.Value + "\n");
            foreach (var item in richText)
            {
                text.Append(item.Name + ": " + string.Join("; ", item.Files.Keys) + "\n");
                foreach (var file in item.Files)
                {
                    Directory.CreateDirectory(Path.Combine(dbPath, id));
                    File.WriteAllBytes(Path.Combine(dbPath, id, file.Key), file.Value);
                }
            }
            foreach (var folder in folders) text.Append("$Folder: " + folder + "\n");
            if (mime != null) text.Append(mime.Name + ": " + mime.ContentType + "\n\n" + mime.Text);
            File.WriteAllText(Path.Combine(dbPath, id + ".txt"), text.ToString());
            return true;
        }

        public void PutInFolder(string name, bool createOnFail)
        {
            folders.Add(name);
            if (id != null) Save(false, false, false);
        }
    }
}
