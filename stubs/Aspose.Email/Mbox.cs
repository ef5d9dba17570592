// Stand-in for Aspose.Email's mbox storage: MboxrdStorageWriter writes mboxrd (From_ lines, ">From "
// quoting of lines matching ^>*From ) from MimeKit's rendering of each message.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using MimeKit;

namespace Aspose.Email.Storage.Mbox
{
    public class MboxrdStorageReader { MboxrdStorageReader() { } }

    public class MboxrdStorageWriter : IDisposable
    {
        readonly FileStream stream;

        public MboxrdStorageWriter(string path, bool append)
        {
            stream = new FileStream(path, append ? FileMode.Append : FileMode.Create);
        }

        public void WriteMessage(MailMessage message)
        {
            var mime = message.Mime;
            var sender = (mime.Sender ?? mime.From.Mailboxes.FirstOrDefault())?.Address;
            var date = (mime.Date == DateTimeOffset.MinValue ? DateTimeOffset.Now : mime.Date).UtcDateTime;
            var fromLine = string.Format(CultureInfo.InvariantCulture, "From {0} {1:ddd MMM} {2,2} {1:HH:mm:ss yyyy}\n",
                string.IsNullOrEmpty(sender) ? "MAILER-DAEMON" : sender, date, date.Day);
            Write(Encoding.ASCII.GetBytes(fromLine));

            byte[] text;
            using (var m = new MemoryStream())
            {
                mime.WriteTo(new FormatOptions { NewLineFormat = NewLineFormat.Unix }, m);
                text = m.ToArray();
            }
            for (int start = 0; start < text.Length;)
            {
                int end = Array.IndexOf(text, (byte)'\n', start);
                if (end < 0) end = text.Length;
                int i = start;
                while (i < end && text[i] == '>') i++;
                if (end - i >= 5 && Encoding.ASCII.GetString(text, i, 5) == "From ") stream.WriteByte((byte)'>');
                stream.Write(text, start, end - start);
                stream.WriteByte((byte)'\n');
                start = end + 1;
            }
            stream.WriteByte((byte)'\n');
        }

        void Write(byte[] bytes) => stream.Write(bytes, 0, bytes.Length);

        public void Dispose() => stream.Dispose();
    }
}
