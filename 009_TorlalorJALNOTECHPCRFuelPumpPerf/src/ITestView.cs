/*
 * Declares the view's side of the screen: it takes the title, subtitle, status header and status
 * text, and raises events for start, stop, page load and unload, model setting, initialization,
 * and the can-exit and test-active requests.
 */
using System;

namespace Torlalor.JALNOTEC.HPCRFuelPumpPerformanceTest
{
    public interface ITestView
    {
        void UpdateStatusArea(string status);
        void InitializeUI(string statusHeader);
        void SetTitle(string title);
        void SetSubtitle(string subTitle);
        event EventHandler<FuncArgs> CanExitRequested;
        event EventHandler<FuncArgs> TestActiveRequested;
        event EventHandler OnStartTest;
        event EventHandler OnStopTest;
        event EventHandler LoadUIPage;
        event EventHandler UnloadUIPage;
        event EventHandler<SetModelArgs> SetModel;
        event EventHandler<InitArgs> Initialize;
    }
}
