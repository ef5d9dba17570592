// Stand-in for Aspose.Email's MIME message types (MailMessage, attachments, addresses, save options):
// hands on to MimeKit; an Outlook .msg given to MailMessage.Load is read with MsgReader.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using MimeKit;
using Msg = MsgReader.Outlook.Storage;
using RecipientType = MsgReader.Outlook.RecipientType;

namespace Aspose.Email
{
    public class MailMessage
    {
        internal readonly MimeMessage Mime;
        Encoding bodyEncoding;

        internal MailMessage(MimeMessage mime) { Mime = mime; }

        public static MailMessage Load(string path)
        {
            var head = new byte[8];
            using (var s = File.OpenRead(path)) s.Read(head, 0, 8);
            if (!head.SequenceEqual(new byte[] { 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1 }))
                return new MailMessage(MimeMessage.Load(path));
            using (var msg = new Msg.Message(path, FileAccess.Read)) return new MailMessage(FromMsg(msg));
        }

        static MimeMessage FromMsg(Msg.Message msg)
        {
            var body = new BodyBuilder { TextBody = msg.BodyText, HtmlBody = msg.BodyHtml };
            foreach (var item in msg.Attachments)
            {
                if (item is Msg.Message inner) { body.Attachments.Add(new MessagePart { Message = FromMsg(inner) }); continue; }
                var a = (Msg.Attachment)item;
                if (a.IsInline && !string.IsNullOrEmpty(a.ContentId)) body.LinkedResources.Add(a.FileName, a.Data).ContentId = a.ContentId;
                else body.Attachments.Add(a.FileName, a.Data);
            }
            var mime = new MimeMessage { Subject = msg.Subject ?? "", Body = body.ToMessageBody() };
            if (!string.IsNullOrEmpty(msg.Sender?.Email)) mime.From.Add(new MailboxAddress(msg.Sender.DisplayName, msg.Sender.Email));
            foreach (var (list, type) in new[] { (mime.To, RecipientType.To), (mime.Cc, RecipientType.Cc), (mime.Bcc, RecipientType.Bcc) })
                if (InternetAddressList.TryParse(msg.GetEmailRecipientsRfc822Format(type) ?? "", out var parsed)) list.AddRange(parsed);
            if (msg.SentOn.HasValue) mime.Date = msg.SentOn.Value;
            return mime;
        }

        public void Save(string path, SaveOptions options)
        {
            if (options is MsgSaveOptions) Mapi.MapiMessage.FromMailMessage(this).Save(path, options);
            else if (options.Format == SaveFormat.Html) File.WriteAllText(path, HtmlOrText, new UTF8Encoding(false));
            else if (options.Format == SaveFormat.Mhtml) Mhtml().WriteTo(path);
            else Mime.WriteTo(path);
        }

        internal string HtmlOrText => HtmlBody ?? new MimeKit.Text.TextToHtml().Convert(Body ?? "");

        MimeMessage Mhtml()
        {
            var related = new MultipartRelated { Root = new TextPart("html") { Text = HtmlOrText } };
            foreach (var r in LinkedResources) related.Add(r.Entity);
            var m = new MimeMessage { Subject = Mime.Subject ?? "", Date = Mime.Date, Body = related };
            m.From.AddRange(Mime.From); m.To.AddRange(Mime.To); m.Cc.AddRange(Mime.Cc);
            return m;
        }

        public string Body { get => Mime.TextBody; set => SetBodies(value, HtmlBody); }
        public string HtmlBody { get => Mime.HtmlBody; set => SetBodies(Body, value); }

        void SetBodies(string text, string html)
        {
            var body = new BodyBuilder { TextBody = text, HtmlBody = html };
            foreach (var a in Attachments) body.Attachments.Add(a.Entity);
            foreach (var r in LinkedResources) body.LinkedResources.Add(r.Entity);
            Mime.Body = body.ToMessageBody();
        }

        public Encoding BodyEncoding
        {
            get => bodyEncoding;
            set
            {
                bodyEncoding = value;
                foreach (var part in Mime.BodyParts.OfType<TextPart>().Where(p => !p.IsAttachment)) part.SetText(value, part.Text);
            }
        }

        public DateTime Date => Mime.Date == DateTimeOffset.MinValue ? DateTime.MinValue : Mime.Date.LocalDateTime;
        public string Subject => Mime.Subject;
        public MailAddressCollection From => new MailAddressCollection(Mime.From);
        public MailAddressCollection To => new MailAddressCollection(Mime.To);
        public MailAddressCollection CC => new MailAddressCollection(Mime.Cc);
        public MailAddressCollection Bcc => new MailAddressCollection(Mime.Bcc);

        public MimeEntityCollection<Attachment> Attachments =>
            new MimeEntityCollection<Attachment>(Mime, Mime.Attachments.Select(e => new Attachment(e)));

        public LinkedResourceCollection LinkedResources =>
            new LinkedResourceCollection(Mime, Mime.BodyParts.OfType<MimePart>().Where(p => !p.IsAttachment && !(p is TextPart)).Select(p => new LinkedResource(p)));
    }

    public abstract class AttachmentBase
    {
        internal readonly MimeEntity Entity;
        internal AttachmentBase(MimeEntity entity) { Entity = entity; }

        // The file name, else the content-type name, else an attached message's subject.
        internal static string NameOf(MimeEntity e) =>
            e.ContentDisposition?.FileName ?? e.ContentType.Name ?? (e as MessagePart)?.Message?.Subject;

        public System.Net.Mime.ContentType ContentType =>
            new System.Net.Mime.ContentType(Entity.ContentType.MimeType) { Name = Entity.ContentType.Name };

        public void Save(string path)
        {
            if (Entity is MessagePart mp) { mp.Message.WriteTo(path); return; }
            using (var s = File.Create(path)) ((MimePart)Entity).Content.DecodeTo(s);
        }
    }

    public class Attachment : AttachmentBase
    {
        internal Attachment(MimeEntity entity) : base(entity) { }
        public string Name => NameOf(Entity);
    }

    public class LinkedResource : AttachmentBase
    {
        internal LinkedResource(MimeEntity entity) : base(entity) { }
    }

    public class MimeEntityCollection<T> : List<T> where T : AttachmentBase
    {
        readonly MimeMessage mime;
        internal MimeEntityCollection(MimeMessage mime, IEnumerable<T> items) : base(items) { this.mime = mime; }

        public new void Clear()
        {
            var gone = new HashSet<MimeEntity>(this.Select(a => a.Entity));
            Detach(mime.Body, gone);
            base.Clear();
        }

        static void Detach(MimeEntity entity, HashSet<MimeEntity> gone)
        {
            if (!(entity is Multipart multipart)) return;
            for (int i = multipart.Count - 1; i >= 0; i--)
                if (gone.Contains(multipart[i])) multipart.RemoveAt(i);
                else Detach(multipart[i], gone);
        }
    }

    public class LinkedResourceCollection : MimeEntityCollection<LinkedResource>
    {
        internal LinkedResourceCollection(MimeMessage mime, IEnumerable<LinkedResource> items) : base(mime, items) { }
    }

    public class MailAddress
    {
        internal MailAddress(string displayName, string address) { DisplayName = displayName; Address = address; }
        public string DisplayName { get; }
        public string Address { get; }
        public string User => Address.Contains("@") ? Address.Substring(0, Address.LastIndexOf('@')) : Address;
        public override string ToString() => string.IsNullOrEmpty(DisplayName) ? Address : "\"" + DisplayName + "\" <" + Address + ">";
    }

    public class MailAddressCollection : List<MailAddress>
    {
        internal MailAddressCollection(InternetAddressList list)
            : base(list.Mailboxes.Select(m => new MailAddress(m.Name, m.Address))) { }
        public override string ToString() => string.Join(", ", this);
    }

    internal enum SaveFormat { Eml, Html, Mhtml, Msg }

    public class SaveOptions
    {
        internal readonly SaveFormat Format;
        internal SaveOptions(SaveFormat format) { Format = format; }
        public static readonly SaveOptions DefaultEml = new SaveOptions(SaveFormat.Eml);
        public static readonly SaveOptions DefaultHtml = new SaveOptions(SaveFormat.Html);
        public static readonly SaveOptions DefaultMhtml = new SaveOptions(SaveFormat.Mhtml);
    }

    public enum MailMessageSaveType { OutlookMessageFormatUnicode }

    public class MsgSaveOptions : SaveOptions
    {
        public MsgSaveOptions(MailMessageSaveType type) : base(SaveFormat.Msg) { }
        public bool PreserveOriginalDates { get; set; }
    }
}

// Namespaces the code imports without using anything from them.
namespace Aspose.Email.Mail { internal static class Unused { } }
namespace Aspose.Email.Mime { internal static class Unused { } }
