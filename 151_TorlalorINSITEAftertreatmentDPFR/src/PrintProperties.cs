/*
 * Holds page settings for printing: left, center and right header and footer text, paper size,
 * source and orientation as integers, a header and footer font, page margins and a print font
 * size. It is a plain property bag with no constructor and no validation. Each field keeps its
 * default until assigned, so readers see null text, a null font, null margins and zero numbers.
 */
using System.Drawing;
using System.Drawing.Printing;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{
	internal class PrintProperties
	{
		private int intPageCount;

		private string strLeftHeader;

		private string strRightHeader;

		private string strLeftFooter;

		private string strRightFooter;

		private string strCenterHeader;

		private string strCenterFooter;

		/// <summary>
		/// Paper size, source and orientation are plain integers that are never converted to
		/// printing types here, so their meaning depends entirely on the code that sets and reads
		/// them.
		/// </summary>
		private int intPaperSize;

		private int intPaperSource;

		private int intOrientation;

		private int intPrintFontSize;

		/// <summary>
		/// The property returns the stored Font reference itself, so disposing or replacing it
		/// through one holder affects every reader.
		/// </summary>
		private Font objHeaderFooterFont;

		/// <summary>
		/// Margins is a reference type, so changing the values of the object returned by the
		/// property changes the stored margins too.
		/// </summary>
		private Margins objPrintPageMargins;

		public int PrintFontSize
		{
			get
			{
				return intPrintFontSize;
			}
			set
			{
				intPrintFontSize = value;
			}
		}

		public string LeftHeader
		{
			get
			{
				return strLeftHeader;
			}
			set
			{
				strLeftHeader = value;
			}
		}

		public string RightHeader
		{
			get
			{
				return strRightHeader;
			}
			set
			{
				strRightHeader = value;
			}
		}

		public string CenterHeader
		{
			get
			{
				return strCenterHeader;
			}
			set
			{
				strCenterHeader = value;
			}
		}

		public string LeftFooter
		{
			get
			{
				return strLeftFooter;
			}
			set
			{
				strLeftFooter = value;
			}
		}

		public string RightFooter
		{
			get
			{
				return strRightFooter;
			}
			set
			{
				strRightFooter = value;
			}
		}

		public string CenterFooter
		{
			get
			{
				return strCenterFooter;
			}
			set
			{
				strCenterFooter = value;
			}
		}

		public int PaperSize
		{
			get
			{
				return intPaperSize;
			}
			set
			{
				intPaperSize = value;
			}
		}

		public int PaperSource
		{
			get
			{
				return intPaperSource;
			}
			set
			{
				intPaperSource = value;
			}
		}

		public int Orientation
		{
			get
			{
				return intOrientation;
			}
			set
			{
				intOrientation = value;
			}
		}

		public Font HeaderFooterFont
		{
			get
			{
				return objHeaderFooterFont;
			}
			set
			{
				objHeaderFooterFont = value;
			}
		}

		public Margins PrintPageMargins
		{
			get
			{
				return objPrintPageMargins;
			}
			set
			{
				objPrintPageMargins = value;
			}
		}
	}
}
