// Stand-in for Xceed's DocX (Xceed.Words.NET), which no package registry here serves.
// It holds only the members that CompareLocalisation calls, and writes a real .docx through
// DocumentFormat.OpenXml: one paragraph per inserted line.
using System.Collections.Generic;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Xceed.Document.NET
{
    public enum DocumentTypes
    {
        Document
    }
}

namespace Xceed.Words.NET
{
    public class DocX
    {
        private readonly string path;
        private readonly List<string> lines = new List<string>();

        private DocX(string path)
        {
            this.path = path;
        }

        public static DocX Create(string filename, Xceed.Document.NET.DocumentTypes documentType)
        {
            return new DocX(filename);
        }

        public void InsertParagraph(string text)
        {
            lines.Add(text);
        }

        public void Save()
        {
            using (WordprocessingDocument doc = WordprocessingDocument.Create(path, WordprocessingDocumentType.Document))
            {
                Body body = new Body();
                foreach (string line in lines)
                {
                    body.AppendChild(new Paragraph(new Run(new Text(line) { Space = SpaceProcessingModeValues.Preserve })));
                }
                doc.AddMainDocumentPart().Document = new DocumentFormat.OpenXml.Wordprocessing.Document(body);
            }
        }
    }
}
