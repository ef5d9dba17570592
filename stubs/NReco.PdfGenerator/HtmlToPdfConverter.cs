// Stand-in for NReco.PdfGenerator's HtmlToPdfConverter: writes the HTML file's text to a PDF through
// iTextSharp.LGPLv2.Core, one paragraph per block (no layout, images or cover page).
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace NReco.PdfGenerator
{
    public class HtmlToPdfConverter
    {
        public void GeneratePdfFromFile(string htmlFile, string coverHtml, string pdfFile)
        {
            var blocks = HtmlText.Blocks(File.ReadAllText(htmlFile));
            var font = new Font(BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false), 11);
            var document = new Document(PageSize.A4);
            using (var stream = new FileStream(pdfFile, FileMode.Create))
            {
                PdfWriter.GetInstance(document, stream);
                document.Open();
                foreach (var block in blocks.Length == 0 ? new[] { " " } : blocks)
                    document.Add(new Paragraph(block, font));
                document.Close();
            }
        }
    }
}
