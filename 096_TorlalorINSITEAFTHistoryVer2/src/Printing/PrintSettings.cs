using System;
using C1.Win.C1FlexGrid;
using VSPrinter8Lib;

namespace Printing
{
    /// <summary>
    /// A print job of a grid on the printer (the VSPrinter stand-in): Print raises BeginPrint,
    /// PrintPage while rows remain, then EndPrint.
    /// </summary>
    public class PrintSettings
    {
        public event Action<PrintSettings> BeginPrint;
        public event Action<PrintSettings> PrintPage;
        public event Action<PrintSettings> EndPrint;

        public VSPrinter Printer { get; } = new VSPrinter();
        public C1FlexGrid Grid { get; set; }
        public int CurrentRow { get; set; }
        public bool HasMorePages { get; set; }

        public void Print()
        {
            BeginPrint?.Invoke(this);
            do
            {
                HasMorePages = false;
                PrintPage?.Invoke(this);
            }
            while (HasMorePages);
            EndPrint?.Invoke(this);
        }
    }
}
