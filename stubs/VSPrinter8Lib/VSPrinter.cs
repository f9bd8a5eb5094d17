// Stand-in for the VSPrinter print control (VSPrinter8Lib), a third-party ActiveX control that
// cannot be had. It keeps a document's paragraphs as text: a printed document (Preview off) goes
// to the text file <temp>/VSPrinter/<DocName>.txt, as there is no printer; a preview (Preview on)
// is shown nowhere. Only the members the add-ins call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace VSPrinter8Lib
{
    public class VSPrinter
    {
        private readonly List<string> paragraphs = new List<string>();
        private bool open;

        public string DocName { get; set; }

        /// <summary>When set, EndDoc keeps the document as a preview instead of printing it.</summary>
        public bool Preview { get; set; }

        /// <summary>Adds a paragraph (a line) to the open document.</summary>
        public string Paragraph
        {
            set
            {
                if (!open)
                {
                    throw new InvalidOperationException("No document is open: call StartDoc first.");
                }
                paragraphs.Add(value ?? string.Empty);
            }
        }

        public void StartDoc()
        {
            paragraphs.Clear();
            open = true;
        }

        /// <summary>Ends the document: printed to its file, or kept as a preview.</summary>
        public void EndDoc()
        {
            open = false;
            if (Preview)
            {
                return;
            }
            string name = string.IsNullOrEmpty(DocName) ? "Document" : DocName;
            foreach (char invalid in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(invalid, '_');
            }
            string folder = Path.Combine(Path.GetTempPath(), "VSPrinter");
            Directory.CreateDirectory(folder);
            File.WriteAllLines(Path.Combine(folder, name + ".txt"), paragraphs, Encoding.UTF8);
        }
    }
}
