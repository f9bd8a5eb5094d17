namespace Torlalor.INSITE.AddIns.SNAPLDR.SNAPLDRAddin.Presenter
{
    using System;

    /// <summary>
    /// Module presenter interface which defines the methods and properties 
    /// required to act as a presenter for a SNAPLDR module
    /// </summary>
    public interface IPresenterEventPublisher
    {
        /// <summary>
        ///  Triggered by Read Parameter Presenter to tell the AddIn to refresh
        /// </summary>
        event EventHandler MenuBarStateRefreshRequested;
    }
}
