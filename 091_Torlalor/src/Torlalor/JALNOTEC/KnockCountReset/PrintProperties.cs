using System.Drawing;
using System.Drawing.Printing;

namespace Torlalor.JALNOTEC.KnockCountReset
{
	/// <summary>
	/// Setting All The Printing Properties
	/// </summary>
	public class PrintProperties
	{
		/// <summary>
		/// Sets And Gets PrintFontSize.
		/// </summary>
		public int PrintFontSize { get; set; }

		/// <summary>
		/// Sets And Gets LeftHeader.
		/// </summary>
		public string LeftHeader { get; set; }

		/// <summary>
		/// Sets And Gets RightHeader.
		/// </summary>
		public string RightHeader { get; set; }

		/// <summary>
		/// Sets And Gets CenterHeader.
		/// </summary>
		public string CenterHeader { get; set; }

		/// <summary>
		/// Sets And Gets LeftFooter.
		/// </summary>
		public string LeftFooter { get; set; }

		/// <summary>
		/// Sets And Gets RightFooter.
		/// </summary>
		public string RightFooter { get; set; }

		/// <summary>
		/// Sets And Gets CenterFooter.
		/// </summary>
		public string CenterFooter { get; set; }

		/// <summary>
		/// Sets And Gets PaperSize.
		/// </summary>
		public int PaperSize { get; set; }

		/// <summary>
		/// Sets And Gets PaperSource.
		/// </summary>
		public int PaperSource { get; set; }

		/// <summary>
		/// Sets And Gets Orientation.
		/// </summary>
		public int Orientation { get; set; }

		/// <summary>
		/// Sets And Gets HeaderFooterFont.
		/// </summary>
		public Font HeaderFooterFont { get; set; }

		/// <summary>
		/// Sets And Gets PrintPageMargins.
		/// </summary>
		public Margins PrintPageMargins { get; set; }
	}
}
