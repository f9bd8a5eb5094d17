using System.Drawing;
using System.Drawing.Printing;

#nullable enable

namespace Torlalor.INSITE.InjectorPerformanceTest;

/// <summary>
/// Provides an object to save the properties of the PrintPreviewDialog for the InjectorPerfomanceTest and
/// verify that any previous properties are valid on the current printer
/// </summary>
public class PrintProperties
{
    /// <summary>
    /// The font size used when printing
    /// </summary>
    public int PrintFontSize { get; set; }

    /// <summary>
    /// The left header string used when printing
    /// </summary>
    public string? LeftHeader { get; set; }

    /// <summary>
    /// The right header string used when printing
    /// </summary>
    public string? RightHeader { get; set; }

    /// <summary>
    /// The center header string used when printing
    /// </summary>
    public string? CenterHeader { get; set; }

    /// <summary>
    /// The left footer string used when printing
    /// </summary>
    public string? LeftFooter { get; set; }

    /// <summary>
    /// The right footer string used when printing
    /// </summary>
    public string? RightFooter { get; set; }

    /// <summary>
    /// The center footer string used when printing
    /// </summary>
    public string? CenterFooter { get; set; }

    /// <summary>
    /// The page size used when printing
    /// </summary>
    public int PaperSize { get; set; }

    /// <summary>
    /// The page source(i.e. back feed tray) used when printing
    /// </summary>
    public int PaperSource { get; set; }

    /// <summary>
    /// The page orientation (i.e. potrait, landscape) used when printing
    /// </summary>
    public int Orientation { get; set; }
        
    /// <summary>
    /// The font used for the header and footers
    /// </summary>
    public Font? HeaderFooterFont { get; set; }
        
    /// <summary>
    /// The page margins used when printing
    /// </summary>
    public Margins? PrintPageMargins { get; set; }
}
