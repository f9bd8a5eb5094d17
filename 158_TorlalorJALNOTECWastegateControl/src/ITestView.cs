using System;

namespace Torlalor.JALNOTEC.WastegateControlValveOverrideTest
{    
    /// <summary>
    /// MVP view to hold controls with data.
    /// </summary>
    public interface ITestView
    {
        /// <summary>
        /// The view gets answers back through FuncArgs instead of holding the test state itself.
        /// </summary>
        event EventHandler<FuncArgs> CanExitRequested;
        event EventHandler<FuncArgs> TestActiveRequested;
        event EventHandler OnStartTest;
        event EventHandler OnStopTest;

        /// <summary>
        /// These four events match the presenter's LoadUIPage, Unload, SetModel and Init, so the
        /// view drives the presenter's lifecycle.
        /// </summary>
        event EventHandler LoadUIPage;
        event EventHandler UnloadUIPage;
        event EventHandler<SetModelArgs> SetModel;
        event EventHandler<InitArgs> Initialize;

        void UpdateStatusArea(string status);
        void InitializeUI(string statusHeader);

        /// <summary>
        /// Sets Title text.
        /// </summary>
        /// <param name="title">Title</param>
        void SetTitle(string title);

        /// <summary>
        /// Sets Subtitle text.
        /// </summary>
        /// <param name="subTitle">Subtitle</param>
        void SetSubtitle(string subTitle);
    }
}
