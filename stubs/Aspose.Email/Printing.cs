// Stand-in for Aspose.Email's MailPrinter: writes a PDF of the message's headers and text with
// iTextSharp.LGPLv2.Core (an HTML body is reduced to its text).
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Aspose.Email.Printing
{
    public enum MessageFormattingFlags { None }

    public enum PrintFormat { Pdf }

    public class MailPrinter
    {
        // No formatting flag besides None exists here: headers and text are always printed.
        public MessageFormattingFlags FormattingFlags { get; set; }

        public void Print(MailMessage message, string path, PrintFormat format)
        {
            var text = message.HtmlBody != null ? HtmlText(message.HtmlBody) : message.Body ?? "";
            var document = new Document(PageSize.A4);
            using (var file = File.Create(path))
            {
                PdfWriter.GetInstance(document, file);
                document.Open();
                var bold = FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 10);
                var plain = FontFactory.GetFont(FontFactory.HELVETICA, 10);
                foreach (var (label, value) in new[] { ("From", message.From.ToString()), ("To", message.To.ToString()),
                    ("Cc", message.CC.ToString()), ("Date", message.Date == System.DateTime.MinValue ? null : message.Date.ToString()), ("Subject", message.Subject) })
                    if (!string.IsNullOrEmpty(value))
                        document.Add(new Paragraph { new Chunk(label + ": ", bold), new Chunk(value, plain) });
                document.Add(new Paragraph(" ", plain));
                document.Add(new Paragraph(text, plain));
                document.Close();
            }
        }

        static string HtmlText(string html)
        {
            html = Regex.Replace(html, @"(?is)<(script|style)\b.*?</\1\s*>", "");
            html = Regex.Replace(html, @"(?i)<br\s*/?>|</p>|</div>|</tr>|</h\d>", "\n");
            return WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]+>", ""));
        }
    }
}
