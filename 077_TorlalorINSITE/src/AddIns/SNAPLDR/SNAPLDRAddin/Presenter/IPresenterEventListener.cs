namespace Torlalor.INSITE.AddIns.SNAPLDR.SNAPLDRAddin.Presenter
{
    using System;

    /// <summary>
    /// Module presenter interface which defines the methods and properties 
    /// required to act as a presenter for a SNAPLDR module
    /// </summary>
    public interface IPresenterEventListener
    {
        /// <param name="sender">object that caused this event</param>
        /// <param name="e">arguments</param>
        void IPresenterEventPublisher_MenuBarStateRefreshRequested(object sender, EventArgs e);
    }
}
