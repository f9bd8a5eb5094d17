// Stand-in for ComponentOne VSPrinter 8 (VSPrinter8Lib), the print and print-preview control
// that cannot be had: it collects a document's paragraphs between StartDoc and EndDoc, shows the
// document's text on its own surface when Preview is set, and, as no printer is reached here,
// PrintDoc renders the document as text to a file (<temp folder>/VSPrinter/<DocName>.txt).
// Only the members the add-in views call.
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace VSPrinter8Lib
{
    /// <summary>A document of paragraphs, previewed on the control and printed to a file.</summary>
    public class VSPrinter : Control
    {
        private readonly StringBuilder _document = new StringBuilder();
        private bool _inDoc;

        public VSPrinter()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = SystemColors.Window;
            ForeColor = SystemColors.WindowText;
            Font = new Font(FontFamily.GenericMonospace, 9F);
            Preview = true;
            DocName = "Document";
        }

        /// <summary>Whether the document is shown on the control.</summary>
        public bool Preview { get; set; }

        /// <summary>The document's name; the printed file is named after it.</summary>
        public string DocName { get; set; }

        /// <summary>The file the last PrintDoc wrote; null before.</summary>
        public string OutputFile { get; private set; }

        /// <summary>The document's text.</summary>
        public override string Text
        {
            get { return _document.ToString(); }
            set { }
        }

        /// <summary>Starts a new document; the previous one is dropped.</summary>
        public void StartDoc()
        {
            _document.Clear();
            _inDoc = true;
            Invalidate();
        }

        /// <summary>Appends a paragraph to the document being made.</summary>
        public string Paragraph
        {
            set
            {
                if (!_inDoc)
                {
                    StartDoc();
                }
                _document.AppendLine(value);
            }
        }

        /// <summary>Ends the document and shows it.</summary>
        public void EndDoc()
        {
            _inDoc = false;
            if (AutoSize)
            {
                Size = GetPreferredSize(Size.Empty);
            }
            Invalidate();
        }

        /// <summary>Prints the document: written as text to the printer's file.</summary>
        public void PrintDoc(bool showDialog = false)
        {
            string folder = Path.Combine(Path.GetTempPath(), "VSPrinter");
            Directory.CreateDirectory(folder);
            string name = DocName ?? "Document";
            foreach (char invalid in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(invalid, '_');
            }
            OutputFile = Path.Combine(folder, name + ".txt");
            File.WriteAllText(OutputFile, _document.ToString());
        }

        /// <summary>The size of the whole document, for a preview that scrolls.</summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            Size text = TextRenderer.MeasureText(_document.ToString(), Font, Size.Empty, TextFormatFlags.Left | TextFormatFlags.Top | TextFormatFlags.NoPrefix);
            return new Size(text.Width + 8, text.Height + 8);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Preview)
            {
                TextRenderer.DrawText(e.Graphics, _document.ToString(), Font, new Rectangle(4, 4, Math.Max(0, Width - 8), Math.Max(0, Height - 8)),
                    ForeColor, TextFormatFlags.Left | TextFormatFlags.Top | TextFormatFlags.NoPrefix);
            }
        }
    }
}
