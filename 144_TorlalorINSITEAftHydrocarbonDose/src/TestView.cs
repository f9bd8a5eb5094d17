using System;
using System.Windows.Forms;
using Torlalor.INSITE.CNL;

namespace Torlalor.INSITE.AftHydrocarbonDoserSysTest
{
    public interface ITestView
    {
        /// <summary>
        /// FuncArgs lets the presenter answer whether the view may exit or whether a test is
        /// active.
        /// </summary>
        event EventHandler<FuncArgs> CanExitRequested;
        event EventHandler<FuncArgs> TestActiveRequested;

        void UpdateStatusArea(string status);
        void InitializeUI(string statusHeader);
        void SetTitle(string title);
        void SetSubtitle(string subTitle);
        event EventHandler OnStartTest;
        event EventHandler OnStopTest;
        event EventHandler LoadUIPage;
        event EventHandler UnloadUIPage;
        event EventHandler<SetModelArgs> SetModel;
        event EventHandler<InitArgs> Initialize;
    }

    /// <summary>
    /// Numbers are message identifiers for localized text lookup; the MsgIdNNNN names do not match
    /// their values, so go by the value.
    /// </summary>
    internal enum MessageIDs
    {
        Title = 681,
        Subtitle = 682,
        Instructions = 683,
        StatusHeader = 351,
        InstructionsHeader = 5,
        ShowButton = 6,
        MsgId3187 = 684,
        MsgId3188 = 685,
        MsgId3189 = 686,
        MsgId3190 = 687,
        MsgId3191 = 688,
        MsgId3192 = 689,
        MsgId3193 = 690,
        MsgId3195 = 691,
        MsgId3196 = 692,
        ParameterMissing = 315,
    }
}
