using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Interfaces;

namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Delegates
{
    /// <summary>
    /// Called with the element whose data was updated or refreshed.
    /// </summary>
    public delegate void UpdateDataCallback(IFnPElement element);
}
