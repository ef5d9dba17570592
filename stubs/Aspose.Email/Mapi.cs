// Stand-in for Aspose.Email's MAPI (Outlook) message types: MapiMessage is a view of a MailMessage,
// written as a Unicode .msg with MsgKit; contact, calendar and task items are plain data holders, carried
// by the MapiMessage the Exchange stand-in reads them into.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MimeKit;

namespace Aspose.Email.Mapi
{
    public enum BodyContentType { PlainText, Html }

    public class MapiConversionOptions
    {
        MapiConversionOptions() { }
        public static MapiConversionOptions UnicodeFormat { get; } = new MapiConversionOptions();
    }

    public interface IMapiMessageItem { }

    public class MapiMessage : IMapiMessageItem
    {
        readonly MailMessage mail;
        readonly IMapiMessageItem item;

        internal MapiMessage(MailMessage mail, IMapiMessageItem item = null)
        {
            this.mail = mail;
            this.item = item;
            Attachments = mail.Mime.Attachments.Concat(mail.LinkedResources.Select(r => r.Entity))
                .Select(e => new MapiAttachment(e)).ToList();
        }

        public static MapiMessage FromMailMessage(MailMessage mail) => new MapiMessage(mail);
        // Every message this stand-in writes is Unicode, which is what the options ask for.
        public static MapiMessage FromMailMessage(MailMessage mail, MapiConversionOptions options) => new MapiMessage(mail);

        // The contact, calendar item or task the message carries; a mail is its own item.
        public IMapiMessageItem ToMapiMessageItem() => item ?? this;

        public List<MapiAttachment> Attachments { get; }
        public string Subject => mail.Subject ?? "";
        public string Body => mail.Body ?? "";
        public string BodyHtml => mail.HtmlBody ?? "";
        public BodyContentType BodyType => mail.HtmlBody != null ? BodyContentType.Html : BodyContentType.PlainText;
        public string SenderEmailAddress => mail.From.FirstOrDefault()?.Address ?? "";
        public string DisplayTo => Display(mail.To);
        public string DisplayCc => Display(mail.CC);
        public string DisplayBcc => Display(mail.Bcc);
        public DateTime DeliveryTime => mail.Date;

        static string Display(MailAddressCollection list) =>
            string.Join("; ", list.Select(a => string.IsNullOrEmpty(a.DisplayName) ? a.Address : a.DisplayName));

        public void Save(string path, SaveOptions options)
        {
            if (!(options is MsgSaveOptions msg)) { mail.Save(path, options); return; }
            File.WriteAllBytes(path, ToMsg(msg.PreserveOriginalDates));
        }

        internal byte[] ToMsg(bool preserveDates)
        {
            var from = mail.From.FirstOrDefault();
            using (var email = new MsgKit.Email(new MsgKit.Sender(from?.Address ?? "", from?.DisplayName ?? ""), Subject))
            using (var stream = new MemoryStream())
            {
                foreach (var a in mail.To) email.Recipients.AddTo(a.Address, a.DisplayName ?? "");
                foreach (var a in mail.CC) email.Recipients.AddCc(a.Address, a.DisplayName ?? "");
                foreach (var a in mail.Bcc) email.Recipients.AddBcc(a.Address, a.DisplayName ?? "");
                email.BodyText = Body;
                if (mail.HtmlBody != null) email.BodyHtml = mail.HtmlBody;
                email.SentOn = email.ReceivedOn = preserveDates && mail.Date != DateTime.MinValue ? mail.Date : DateTime.Now;
                email.InternetMessageId = mail.Mime.MessageId;
                email.TransportMessageHeadersText = mail.Mime.Headers.ToString();
                var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (var a in Attachments)
                {
                    var name = a.LongFileName ?? "attachment";
                    if (a.Entity is MessagePart && !name.EndsWith(".msg", StringComparison.OrdinalIgnoreCase)) name += ".msg";
                    for (int i = 1; !names.Add(name); i++) name = i + "_" + (a.LongFileName ?? "attachment");
                    email.Attachments.Add(new MemoryStream(a.Bytes()), name, -1, a.ContentId != null, a.ContentId);
                }
                email.Save(stream);
                return stream.ToArray();
            }
        }
    }

    public class MapiAttachment
    {
        internal readonly MimeEntity Entity;

        internal MapiAttachment(MimeEntity entity)
        {
            Entity = entity;
            LongFileName = DisplayName = FileName = AttachmentBase.NameOf(entity);
            int dot = LongFileName?.LastIndexOf('.') ?? -1;
            if (dot >= 0) Extension = LongFileName.Substring(dot);
            if (entity.ContentId != null) Properties[MapiPropertyTag.PR_ATTACH_CONTENT_ID_W] = new MapiProperty(entity.ContentId);
        }

        internal string ContentId => Entity.ContentId;
        public string LongFileName { get; }
        public string DisplayName { get; }
        public string FileName { get; }
        public string Extension { get; }
        public string MimeTag => Entity.ContentType.MimeType;
        public Dictionary<long, MapiProperty> Properties { get; } = new Dictionary<long, MapiProperty>();

        // An attached message is saved as a .msg of its own.
        internal byte[] Bytes()
        {
            if (Entity is MessagePart mp) return MapiMessage.FromMailMessage(new MailMessage(mp.Message)).ToMsg(true);
            using (var s = new MemoryStream()) { ((MimePart)Entity).Content.DecodeTo(s); return s.ToArray(); }
        }

        public void Save(string path) => File.WriteAllBytes(path, Bytes());
    }

    public class MapiProperty
    {
        readonly string value;
        internal MapiProperty(string value) { this.value = value; }
        public string GetString() => value;
    }

    // MAPI property tags (property id and type) as the MAPI specification numbers them.
    public static class MapiPropertyTag
    {
        public const long PR_ATTACH_CONTENT_ID = 0x3712001E;
        public const long PR_ATTACH_CONTENT_ID_W = 0x3712001F;
    }

    public class MapiTask : IMapiMessageItem
    {
        public DateTime StartDate { get; set; }
        public DateTime DueDate { get; set; }
    }

    public class MapiCalendar : IMapiMessageItem
    {
        public string Subject { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public bool IsAllDay { get; set; }
        public bool ReminderSet { get; set; }
        public string ReminderFileParameter { get; set; }
        public string Billing { get; set; }
        public string[] Categories { get; set; }
        public string Location { get; set; }
        public string Mileage { get; set; }
    }

    public class MapiContact : IMapiMessageItem
    {
        public ContactName NameInfo { get; } = new ContactName();
        public ContactWork ProfessionalInfo { get; } = new ContactWork();
        public ContactAddresses PhysicalAddresses { get; } = new ContactAddresses();
        public ContactElectronic ElectronicAddresses { get; } = new ContactElectronic();
        public ContactPhones Telephones { get; } = new ContactPhones();
        public ContactPersonal PersonalInfo { get; } = new ContactPersonal();
    }

    public class ContactName
    {
        public string DisplayNamePrefix { get; set; }
        public string GivenName { get; set; }
        public string MiddleName { get; set; }
        public string Surname { get; set; }
        public string Generation { get; set; }
    }

    public class ContactWork
    {
        public string CompanyName { get; set; }
        public string DepartmentName { get; set; }
        public string Title { get; set; }
    }

    public class ContactAddresses
    {
        public ContactAddress WorkAddress { get; } = new ContactAddress();
        public ContactAddress HomeAddress { get; } = new ContactAddress();
    }

    public class ContactAddress
    {
        public string Street { get; set; }
        public string City { get; set; }
        public string StateOrProvince { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
    }

    public class ContactElectronic
    {
        public ContactFax BusinessFax { get; } = new ContactFax();
        public ContactEmail Email1 { get; } = new ContactEmail();
    }

    public class ContactFax { public string FaxNumber { get; set; } }
    public class ContactEmail { public string EmailAddress { get; set; } }

    public class ContactPhones
    {
        public string BusinessTelephoneNumber { get; set; }
        public string HomeTelephoneNumber { get; set; }
        public string MobileTelephoneNumber { get; set; }
    }

    public class ContactPersonal
    {
        public string Gender { get; set; }
        public string Notes { get; set; }
    }
}
