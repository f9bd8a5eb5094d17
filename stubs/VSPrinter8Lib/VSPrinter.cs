// Stand-in for the VSPrinter print and print-preview control (VSPrinter8Lib, ComponentOne VSPrinter 8),
// a third-party ActiveX control that cannot be had. It keeps a document's paragraphs as text between
// StartDoc and EndDoc. As there is no printer, a printed document goes to the text file
// <temp>/VSPrinter/<DocName>.txt: at EndDoc when Preview is off, or by PrintDoc; with Preview on the
// document is shown on the control's own surface. Only the members the add-ins call.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace VSPrinter8Lib
{
    /// <summary>A document of paragraphs, previewed on the control and printed to a file.</summary>
    public class VSPrinter : Control
    {
        private readonly List<string> paragraphs = new List<string>();
        private bool open;

        public VSPrinter()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = SystemColors.Window;
            ForeColor = SystemColors.WindowText;
            Font = new Font(FontFamily.GenericMonospace, 9F);
        }

        public string DocName { get; set; }

        /// <summary>When set, EndDoc keeps the document as a preview, shown on the control, instead of printing it.</summary>
        public bool Preview { get; set; }

        /// <summary>The file the document was last printed to; null before.</summary>
        public string OutputFile { get; private set; }

        /// <summary>The document's text: its paragraphs, a line each.</summary>
        public override string Text
        {
            get
            {
                StringBuilder text = new StringBuilder();
                foreach (string paragraph in paragraphs)
                {
                    text.AppendLine(paragraph);
                }
                return text.ToString();
            }
            set { }
        }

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

        /// <summary>Font settings of what follows; the text file keeps none of them.</summary>
        public bool FontBold { get; set; }

        public float FontSize { get; set; }

        /// <summary>The columns of the table that follows.</summary>
        public int Columns { get; set; }

        /// <summary>Adds a table given as its format and cells: a paragraph of that text.</summary>
        public string Table
        {
            set { Paragraph = value; }
        }

        /// <summary>Adds a row of the table being built: a paragraph of its text.</summary>
        public void TableCell(object setting, string text)
        {
            Paragraph = text;
        }

        /// <summary>Ends the table being built.</summary>
        public void TableEnd()
        {
        }

        public void StartDoc()
        {
            paragraphs.Clear();
            open = true;
            Invalidate();
        }

        /// <summary>Ends the document: printed to its file, or kept as a preview.</summary>
        public void EndDoc()
        {
            open = false;
            if (Preview)
            {
                if (AutoSize)
                {
                    Size = GetPreferredSize(Size.Empty);
                }
                Invalidate();
                return;
            }
            PrintDoc();
        }

        /// <summary>Prints the document: written as text to the printer's file.</summary>
        public void PrintDoc(bool showDialog = false)
        {
            string name = string.IsNullOrEmpty(DocName) ? "Document" : DocName;
            foreach (char invalid in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(invalid, '_');
            }
            string folder = Path.Combine(Path.GetTempPath(), "VSPrinter");
            Directory.CreateDirectory(folder);
            OutputFile = Path.Combine(folder, name + ".txt");
            File.WriteAllLines(OutputFile, paragraphs, Encoding.UTF8);
        }

        /// <summary>The size of the whole document, for a preview that scrolls.</summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            Size text = TextRenderer.MeasureText(Text, Font, Size.Empty, TextFormatFlags.Left | TextFormatFlags.Top | TextFormatFlags.NoPrefix);
            return new Size(text.Width + 8, text.Height + 8);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Preview)
            {
                TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(4, 4, Math.Max(0, Width - 8), Math.Max(0, Height - 8)),
                    ForeColor, TextFormatFlags.Left | TextFormatFlags.Top | TextFormatFlags.NoPrefix);
            }
        }
    }
}
