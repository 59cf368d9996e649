// Stand-in for iTextSharp.tool.xml (itextsharp.xmlworker), which is not served here: only the call the
// project makes, XMLWorkerHelper.GetInstance().ParseXHtml(writer, document, reader). It hands the HTML on
// to iTextSharp.LGPLv2.Core's simple HTML parser (HtmlWorker), which writes into the open document.
using System.IO;
using iTextSharp.text;
using iTextSharp.text.html.simpleparser;
using iTextSharp.text.pdf;

namespace iTextSharp.tool.xml
{
    public class XMLWorkerHelper
    {
        private static readonly XMLWorkerHelper _instance = new XMLWorkerHelper();

        public static XMLWorkerHelper GetInstance()
        {
            return _instance;
        }

        /// <summary>Parses the HTML from the reader into the document (already opened on the writer).</summary>
        public void ParseXHtml(PdfWriter writer, Document doc, TextReader inp)
        {
            var worker = new HtmlWorker(doc);
            worker.Parse(inp);
        }
    }
}
