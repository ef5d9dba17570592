// Stand-in for Aspose.Email's Exchange Web Services client. An Exchange server is not available, so
// this is a plain replacement keeping mailboxes in the local folder QUADERIO_EWS_ROOT: one subfolder
// per mailbox address, mail folders as subfolders, items as files (mail as .eml). Folder and item
// URIs are paths relative to that folder ("alice@example.com/Inbox"); a path without a mailbox
// part is taken inside the current mailbox. An optional .password file in a mailbox folder holds its
// password; read items are listed in a folder's .read file. Contacts are vCard files (.vcf), calendar
// items and tasks iCalendar files (.ics) holding one VEVENT or VTODO.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Aspose.Email.Mapi;
using Aspose.Email.Clients.Exchange.WebService;
using Aspose.Email.PersonalInfo;

namespace Aspose.Email.Clients.Exchange
{
    public enum DeletionOptions { DeletePermanently }

    public class ExchangeFolderInfo
    {
        public string Uri { get; internal set; }
        public string DisplayName { get; internal set; }
        public int TotalCount { get; internal set; }
    }

    public class ExchangeFolderInfoCollection : List<ExchangeFolderInfo> { }

    public class ExchangeMailboxInfo
    {
        internal ExchangeMailboxInfo(string root) { RootUri = root; }
        public string RootUri { get; }
        public string InboxUri => RootUri + "/Inbox";
        public string DeletedItemsUri => RootUri + "/Deleted Items";
        public string DraftsUri => RootUri + "/Drafts";
        public string SentItemsUri => RootUri + "/Sent Items";
        public string OutboxUri => RootUri + "/Outbox";
        public string NotesUri => RootUri + "/Notes";
        public string TasksUri => RootUri + "/Tasks";
        public string JournalUri => RootUri + "/Journal";
        public string CalendarUri => RootUri + "/Calendar";
        public string ContactsUri => RootUri + "/Contacts";
        internal IEnumerable<string> Folders => new[] { InboxUri, DeletedItemsUri, DraftsUri, SentItemsUri, OutboxUri, NotesUri, TasksUri, JournalUri, CalendarUri, ContactsUri };
    }
}

namespace Aspose.Email.Clients.Exchange.WebService
{
    public enum ItemChoice { SmtpAddress, PrimarySmtpAddress }

    public interface IEWSClient : IDisposable
    {
        bool UseSlashAsFolderSeparator { get; set; }
        void ImpersonateUser(ItemChoice choice, string address);
        ExchangeMailboxInfo GetMailboxInfo();
        ExchangeMailboxInfo GetMailboxInfo(string address);
        Contact[] GetMailboxes();
        ExchangeFolderInfo GetFolderInfo(string uri);
        ExchangeFolderInfoCollection ListSubFolders(ExchangeFolderInfo folder);
        string[] ListItems(string uri);
        ExchangeFolderInfo CreateFolder(string parentUri, string name);
        bool FolderExists(string parentUri, string name, out ExchangeFolderInfo folder);
        string AppendMessage(string folderUri, MailMessage message);
        void SetReadFlag(string itemUri, bool read);
        MapiMessage FetchItem(string uri);
        void DeleteItem(string uri, DeletionOptions options);
    }

    public static class EWSClient
    {
        // The server address is not used: every client works on the local store.
        public static IEWSClient GetEWSClient(string url, NetworkCredential credentials) =>
            new LocalExchange(credentials.UserName, credentials.Password, credentials.Domain);
        public static IEWSClient GetEWSClient(string url, string user, string password) => new LocalExchange(user, password, "");
        public static IEWSClient GetEWSClient(string url, string user, string password, string domain) => new LocalExchange(user, password, domain);
    }

    internal sealed class LocalExchange : IEWSClient
    {
        readonly string root;
        string mailbox;

        // The user name is the mailbox address; a name without "@" gets "@domain" when the domain
        // looks like a mail domain.
        internal LocalExchange(string user, string password, string domain)
        {
            root = Environment.GetEnvironmentVariable("QUADERIO_EWS_ROOT");
            if (string.IsNullOrEmpty(root) || !Directory.Exists(root)) throw new WebException("The Exchange store (QUADERIO_EWS_ROOT) is not available.");
            mailbox = !user.Contains("@") && !string.IsNullOrEmpty(domain) && domain.Contains(".") ? user + "@" + domain : user;
            var passwordFile = Path.Combine(MailboxPath(mailbox), ".password");
            if (File.Exists(passwordFile) && File.ReadAllText(passwordFile).Trim() != password)
                throw new WebException("The password for " + mailbox + " is wrong.");
        }

        public bool UseSlashAsFolderSeparator { get; set; }

        string MailboxPath(string address)
        {
            var path = Path.Combine(root, address);
            if (address.Length == 0 || address.IndexOfAny(new[] { '/', '\\' }) >= 0 || !Directory.Exists(path))
                throw new WebException("The mailbox " + address + " does not exist.");
            return path;
        }

        // A URI whose first part names a mailbox is taken from the store root, any other inside the
        // current mailbox.
        string Resolve(string uri)
        {
            uri = (uri ?? "").Trim('/');
            var first = uri.Split('/')[0];
            var inStore = first.Length > 0 && Directory.Exists(Path.Combine(root, first));
            return inStore ? uri : uri.Length == 0 ? mailbox : mailbox + "/" + uri;
        }

        string Existing(string uri)
        {
            var path = Path.Combine(root, Resolve(uri));
            if (!Directory.Exists(path)) throw new WebException("The folder " + uri + " does not exist.");
            return path;
        }

        ExchangeFolderInfo Info(string uri)
        {
            var path = Existing(uri);
            return new ExchangeFolderInfo { Uri = Resolve(uri), DisplayName = Path.GetFileName(path), TotalCount = Items(path).Length };
        }

        static string[] Items(string path) => Directory.GetFiles(path).Where(f => !Path.GetFileName(f).StartsWith(".")).OrderBy(f => f).ToArray();

        public void ImpersonateUser(ItemChoice choice, string address) => mailbox = address;

        public ExchangeMailboxInfo GetMailboxInfo() => GetMailboxInfo(mailbox);

        // A mailbox always has its well-known folders, as on Exchange.
        public ExchangeMailboxInfo GetMailboxInfo(string address)
        {
            MailboxPath(address);
            var info = new ExchangeMailboxInfo(address);
            foreach (var uri in info.Folders) Directory.CreateDirectory(Path.Combine(root, uri));
            return info;
        }

        public Contact[] GetMailboxes() =>
            Directory.GetDirectories(root).Select(Path.GetFileName).OrderBy(n => n).Select(n => new Contact(n)).ToArray();

        public ExchangeFolderInfo GetFolderInfo(string uri) => Info(uri);

        public ExchangeFolderInfoCollection ListSubFolders(ExchangeFolderInfo folder)
        {
            var list = new ExchangeFolderInfoCollection();
            list.AddRange(Directory.GetDirectories(Existing(folder.Uri)).OrderBy(d => d).Select(d => Info(folder.Uri + "/" + Path.GetFileName(d))));
            return list;
        }

        public string[] ListItems(string uri) => Items(Existing(uri)).Select(f => Resolve(uri) + "/" + Path.GetFileName(f)).ToArray();

        // A name with "/" makes nested folders.
        public ExchangeFolderInfo CreateFolder(string parentUri, string name)
        {
            var uri = Resolve(parentUri) + "/" + name.Trim('/');
            var path = Path.Combine(Existing(parentUri), name.Trim('/'));
            if (Directory.Exists(path)) throw new WebException("The folder " + uri + " already exists.");
            Directory.CreateDirectory(path);
            return Info(uri);
        }

        public bool FolderExists(string parentUri, string name, out ExchangeFolderInfo folder)
        {
            var uri = Resolve(parentUri) + "/" + name.Trim('/');
            folder = Directory.Exists(Path.Combine(root, uri)) ? Info(uri) : null;
            return folder != null;
        }

        public string AppendMessage(string folderUri, MailMessage message)
        {
            var uri = Resolve(folderUri) + "/" + Guid.NewGuid().ToString("N") + ".eml";
            Existing(folderUri);
            message.Mime.WriteTo(Path.Combine(root, uri));
            return uri;
        }

        string ItemPath(string uri)
        {
            var item = Path.Combine(root, Resolve(uri));
            if (!File.Exists(item)) throw new WebException("The item " + uri + " does not exist.");
            return item;
        }

        public void SetReadFlag(string itemUri, bool read)
        {
            var item = ItemPath(itemUri);
            var readList = Path.Combine(Path.GetDirectoryName(item), ".read");
            var names = File.Exists(readList) ? File.ReadAllLines(readList).ToList() : new List<string>();
            names.Remove(Path.GetFileName(item));
            if (read) names.Add(Path.GetFileName(item));
            File.WriteAllLines(readList, names);
        }

        // A contact, calendar item or task comes in a message whose body is the item's file.
        public MapiMessage FetchItem(string uri)
        {
            var path = ItemPath(uri);
            var ext = Path.GetExtension(path).ToLowerInvariant();
            if (ext != ".vcf" && ext != ".ics") return MapiMessage.FromMailMessage(MailMessage.Load(path));
            var text = File.ReadAllText(path);
            var lines = ItemFile.Read(text);
            var mime = new MimeKit.MimeMessage { Body = new MimeKit.TextPart(ext == ".vcf" ? "vcard" : "calendar") { Text = text } };
            mime.Subject = lines.FirstOrDefault(l => l.Name == (ext == ".vcf" ? "FN" : "SUMMARY") && l.Component != "VALARM")?.Text ?? "";
            return new MapiMessage(new MailMessage(mime), ext == ".vcf" ? ItemFile.Contact(lines) : ItemFile.Event(lines));
        }

        public void DeleteItem(string uri, DeletionOptions options) => File.Delete(ItemPath(uri));

        public void Dispose() { }
    }

    // The content lines (NAME;PARAMS:VALUE, unfolded) of a vCard or iCalendar file, each with the
    // component it stands in (VEVENT, VTODO, VALARM, ...), read into the fields the items hold.
    internal class ItemFile
    {
        internal string Component, Name, Params, Value;

        internal static List<ItemFile> Read(string text)
        {
            var open = new Stack<string>();
            var lines = new List<ItemFile>();
            foreach (var raw in Regex.Replace(text, @"\r?\n[ \t]", "").Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var m = Regex.Match(raw, @"^(?:[\w-]+\.)?([\w-]+)((?:[^:""]|""[^""]*"")*):(.*)$");
                if (!m.Success) continue;
                var line = new ItemFile { Component = open.Count > 0 ? open.Peek() : "", Name = m.Groups[1].Value.ToUpperInvariant(), Params = m.Groups[2].Value, Value = m.Groups[3].Value };
                if (line.Name == "BEGIN") open.Push(line.Value.Trim().ToUpperInvariant());
                else if (line.Name == "END") { if (open.Count > 0) open.Pop(); }
                else lines.Add(line);
            }
            return lines;
        }

        static string Unescape(string s) => Regex.Replace(s, @"\\([\\;,nN])", m => m.Groups[1].Value.ToLower() == "n" ? "\n" : m.Groups[1].Value);
        string[] Split(char c) => Regex.Split(Value, @"(?<!\\)" + c).Select(Unescape).ToArray();
        string Part(int i) { var parts = Split(';'); return i < parts.Length ? parts[i] : ""; }
        internal string Text => Unescape(Value);
        bool Is(string type) => Params.ToUpperInvariant().Split(';', ',', '=').Contains(type);

        // UTC (…Z) and TZID times become local time; a TZID this system does not know is taken as local.
        DateTime Date()
        {
            var d = DateTime.ParseExact(Value.Trim().TrimEnd('Z'), new[] { "yyyyMMdd", "yyyyMMdd'T'HHmmss" }, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None);
            if (Value.Trim().EndsWith("Z")) return DateTime.SpecifyKind(d, DateTimeKind.Utc).ToLocalTime();
            var zone = Regex.Match(Params, @"TZID=""?([^"";]+)", RegexOptions.IgnoreCase);
            try { return zone.Success ? TimeZoneInfo.ConvertTime(d, TimeZoneInfo.FindSystemTimeZoneById(zone.Groups[1].Value), TimeZoneInfo.Local) : d; }
            catch (TimeZoneNotFoundException) { return d; }
        }

        // vCard N, ORG, TITLE, ADR (TYPE=HOME, else work), TEL (FAX, CELL, HOME, else business), the
        // first EMAIL, NOTE, GENDER.
        internal static MapiContact Contact(List<ItemFile> lines)
        {
            var c = new MapiContact();
            foreach (var l in lines)
                switch (l.Name)
                {
                    case "N": (c.NameInfo.Surname, c.NameInfo.GivenName, c.NameInfo.MiddleName, c.NameInfo.DisplayNamePrefix, c.NameInfo.Generation) = (l.Part(0), l.Part(1), l.Part(2), l.Part(3), l.Part(4)); break;
                    case "ORG": (c.ProfessionalInfo.CompanyName, c.ProfessionalInfo.DepartmentName) = (l.Part(0), l.Part(1)); break;
                    case "TITLE": c.ProfessionalInfo.Title = l.Text; break;
                    case "ADR":
                        var a = l.Is("HOME") ? c.PhysicalAddresses.HomeAddress : c.PhysicalAddresses.WorkAddress;
                        (a.Street, a.City, a.StateOrProvince, a.PostalCode, a.Country) = (l.Part(2), l.Part(3), l.Part(4), l.Part(5), l.Part(6));
                        break;
                    case "TEL":
                        if (l.Is("FAX")) c.ElectronicAddresses.BusinessFax.FaxNumber ??= l.Text;
                        else if (l.Is("CELL")) c.Telephones.MobileTelephoneNumber ??= l.Text;
                        else if (l.Is("HOME")) c.Telephones.HomeTelephoneNumber ??= l.Text;
                        else c.Telephones.BusinessTelephoneNumber ??= l.Text;
                        break;
                    case "EMAIL": c.ElectronicAddresses.Email1.EmailAddress ??= l.Text; break;
                    case "NOTE": c.PersonalInfo.Notes = l.Text; break;
                    case "GENDER": c.PersonalInfo.Gender = l.Part(0) == "M" ? "Male" : l.Part(0) == "F" ? "Female" : l.Part(0); break;
                }
            return c;
        }

        // The VTODO (DTSTART, DUE) or VEVENT (SUMMARY, DTSTART, DTEND, LOCATION, CATEGORIES; a date
        // without time is all day, ending a day later unless DTEND says otherwise; a VALARM sets the
        // reminder).
        internal static IMapiMessageItem Event(List<ItemFile> lines)
        {
            var own = lines.Where(l => l.Component == "VEVENT" || l.Component == "VTODO").ToLookup(l => l.Name);
            DateTime Date(string name) => own[name].Select(l => l.Date()).FirstOrDefault();
            if (lines.Any(l => l.Component == "VTODO")) return new MapiTask { StartDate = Date("DTSTART"), DueDate = Date("DUE") };
            var allDay = own["DTSTART"].FirstOrDefault()?.Value.Trim().Length == 8;
            return new MapiCalendar
            {
                Subject = own["SUMMARY"].FirstOrDefault()?.Text,
                StartDate = Date("DTSTART"),
                EndDate = own["DTEND"].Any() ? Date("DTEND") : allDay ? Date("DTSTART").AddDays(1) : Date("DTSTART"),
                IsAllDay = allDay,
                ReminderSet = lines.Any(l => l.Component == "VALARM"),
                Location = own["LOCATION"].FirstOrDefault()?.Text,
                Categories = own["CATEGORIES"].SelectMany(l => l.Split(',')).ToArray(),
            };
        }
    }
}

namespace Aspose.Email.PersonalInfo
{
    // A mailbox of the store as GetMailboxes lists it.
    public class Contact
    {
        internal Contact(string address)
        {
            DisplayName = address;
            EmailAddresses = new List<MailAddress> { new MailAddress(null, address) };
        }

        public string DisplayName { get; }
        public List<MailAddress> EmailAddresses { get; }
    }
}

// Namespaces the code imports without using anything from them.
namespace Aspose.Email.Clients.Office365 { internal static class Unused { } }
namespace Aspose.Email.Clients.Exchange.WebService.Meeting { internal static class Unused { } }
