/*
 * Grid view contract: setup, adding DisplayParameterInformation entries, resizing, row height
 * adjustment and clearing, plus read access to the window handle.
 */
using System;
using System.Windows.Forms;
using Torlalor.Insite.AddIns.J1939DatalinkMessages.Helper;

namespace ViewContracts
{
    internal interface IGridView
    {
        /// <summary>
        /// Cursor uses the WPF System.Windows.Input type, while Anchor uses Windows Forms
        /// AnchorStyles.
        /// </summary>
        System.Windows.Input.Cursor Cursor { set; }
        AnchorStyles Anchor { set; }
        fFlNMTRTlxlyByhrfN.GridLayout GridProperties { get; set; }
        IntPtr Handle { get; }

        void SetupView();
        void AddParameterInDataGrid(DisplayParameterInformation paramList);
        void ResizeView();

        bool IsViewLoadedAndVisible { get; }

        void AdjustRowHeight();
        void ClearItemSource();
    }
}
