using System;

namespace Torlalor.INSITE.CNL.SpecialFeatures.ViewModels
{
    /// <summary>
    /// A question the page asks its presenter (may the test be left, is it active): the handler
    /// sets the answer. Only this part's contract uses this namespace, so it is written here.
    /// </summary>
    public class FuncArgs : EventArgs
    {
        public bool RequestStatus { get; set; }
    }
}
