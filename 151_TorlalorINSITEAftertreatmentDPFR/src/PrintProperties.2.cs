/*
 * Gathers the page settings for a printout in one mutable object. It holds header and footer text
 * for the left, center and right positions, the body font size, the header and footer font, the
 * page margins, and the paper size, paper source and orientation as plain integers. Each property
 * reads or writes one backing field with no check, so every consistency rule rests on the code
 * that fills and reads the object.
 */
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using System.Windows.Forms;

using Torlalor.INSITE.CNL.SpecialFeatures;


namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{
    internal class PrintProperties
    {
        /// <summary>
        /// This is the body text size. It is zero until assigned, and zero or negative values are
        /// not rejected.
        /// </summary>
        private int printFontSize;

        /// <summary>
        /// The six header and footer strings start as null, so a reader should allow for null as
        /// well as empty text in any slot.
        /// </summary>
        private string leftHeader;

        private string rightHeader;

        private string centerHeader;

        private string leftFooter;

        private string rightFooter;

        private string centerFooter;

        /// <summary>
        /// Paper size, paper source and orientation are raw integers rather than the printing
        /// library's own types. Any value, including an out-of-range one, is stored and passed back
        /// unchanged.
        /// </summary>
        private int paperSize;

        private int paperSource;

        private int orientation;

        /// <summary>
        /// The font is kept by reference and is not disposed here. Whoever creates it owns its
        /// lifetime and must not dispose it while it is still read through this property.
        /// </summary>
        private Font headerFooterFont;

        /// <summary>
        /// Margins is a class, so the getter returns the stored instance itself. Changing that
        /// instance's fields alters these settings without going through the setter.
        /// </summary>
        private Margins printPageMargins;

        public int PrintFontSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return printFontSize;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                printFontSize = value;
            }
        }

        public string LeftHeader
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return leftHeader;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                leftHeader = value;
            }
        }

        public string RightHeader
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return rightHeader;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                rightHeader = value;
            }
        }

        public string CenterHeader
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return centerHeader;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                centerHeader = value;
            }
        }

        public string LeftFooter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return leftFooter;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                leftFooter = value;
            }
        }

        public string RightFooter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return rightFooter;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                rightFooter = value;
            }
        }

        public string CenterFooter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return centerFooter;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                centerFooter = value;
            }
        }

        public int PaperSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return paperSize;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                paperSize = value;
            }
        }

        public int PaperSource
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return paperSource;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                paperSource = value;
            }
        }

        public int Orientation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return orientation;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                orientation = value;
            }
        }

        public Font HeaderFooterFont
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return headerFooterFont;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                headerFooterFont = value;
            }
        }

        public Margins PrintPageMargins
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return printPageMargins;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                printPageMargins = value;
            }
        }

        /// <summary>
        /// The constructor sets nothing. All integers stay at zero, and every string, the font and
        /// the margins stay null until the caller assigns them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PrintProperties()
        {
        }
    }
}
