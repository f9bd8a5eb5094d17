namespace Torlalor.INSITE.ChargeSessionHistory {
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The charge session history page, as the presenter drives it: its texts, the log grid (a
    /// header row and a row a charge session) and the page's kernel and helper.
    /// </summary>
    public interface IFeaturesView {
        /// <summary>
        /// The kernel the host gave the page (the page base keeps it).
        /// </summary>
        object Kernel { get; }

        /// <summary>
        /// The helper the host gave the page: the feature's model.
        /// </summary>
        object Helper { get; }

        void SetTitle(string title);

        void SetSubtitle(string subTitle);

        void SetButtonText(string helpButtonText);

        /// <summary>
        /// One header row and one leading column come on top of the counts given.
        /// </summary>
        void SetLogGridRowColCount(int rowCount, int colCount);

        void SetLogGridHeader(int col, string headerName);

        /// <summary>
        /// Data rows start at 1, under the header row; the occurrence goes in the leading column.
        /// </summary>
        void UpdateLogGridValues(int row, string occurance, List<string> valueList);

        void DisableUI();

        event EventHandler OnLoadUIPage;

        event EventHandler<InitArgs> OnInit;

        event EventHandler<ModelArgs> SetModel;

        event EventHandler OnUnload;
    }
}
