// HTML to plain-text blocks (tags stripped, entities decoded), shared by the NReco.PdfGenerator and
// Aspose.Words stand-ins.
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

static class HtmlText
{
    public static string[] Blocks(string html)
    {
        const RegexOptions o = RegexOptions.IgnoreCase | RegexOptions.Singleline;
        html = Regex.Replace(html, @"<(head|script|style)\b.*?</\1\s*>|<!--.*?-->", "", o);
        html = Regex.Replace(html, @"<(br|/?(p|div|h[1-6]|li|ul|ol|tr|table|blockquote|pre|hr))\b[^>]*>", "\n", o);
        html = Regex.Replace(Regex.Replace(html, @"</t[dh]\s*>", " ", o), "<[^>]*>", "");
        return html.Split('\n').Select(s => WebUtility.HtmlDecode(Regex.Replace(s, @"\s+", " ")).Trim()).Where(s => s.Length > 0).ToArray();
    }
}
