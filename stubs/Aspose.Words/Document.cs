// Stand-in for Aspose.Words' Document: reads an HTML file's text and saves it as RTF, one paragraph per
// block (SaveFormat.Doc also writes RTF, which word processors open as a document).
using System.IO;
using System.Text;

namespace Aspose.Words
{
    public enum SaveFormat { Doc, Rtf }

    public class Document
    {
        readonly string[] blocks;

        public Document(string fileName) => blocks = HtmlText.Blocks(File.ReadAllText(fileName));

        public void Save(string fileName, SaveFormat saveFormat)
        {
            var rtf = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\f0\fs22" + "\n");
            foreach (var block in blocks)
            {
                foreach (var c in block)
                    rtf.Append(c == '\\' || c == '{' || c == '}' ? "\\" + c : c < 128 ? c.ToString() : "\\u" + (short)c + "?");
                rtf.Append("\\par\n");
            }
            File.WriteAllText(fileName, rtf.Append('}').ToString(), Encoding.ASCII);
        }
    }
}

// Namespaces the program imports without using anything from them.
namespace Aspose.Words.Drawing { class Unused { } }
namespace Aspose.Words.Rendering { class Unused { } }
namespace Aspose.Words.Tables { class Unused { } }
