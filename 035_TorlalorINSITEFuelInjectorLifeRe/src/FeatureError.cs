using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.FuelInjectorLifeReset
{
    /// <summary>
    /// The errors of the feature; the codes start at 48000 as the features' errors do.
    /// </summary>
    public enum FeatureErrorCode
    {
        None = 0,
        FailedToReadParameterData = 48000,
        FailedToWriteParameterData = 48001,
        FailedToRunOperation = 48002
    }

    /// <summary>
    /// An error of the feature as the error display shows it: its text from the feature's texts.
    /// </summary>
    public class FeatureError
    {
        public FeatureError(FeatureErrorCode code)
        {
            Code = code;
        }

        public FeatureErrorCode Code { get; private set; }

        public override string ToString()
        {
            return string.Format("{0} ({1})", FeaturesResources.ResourceManager.GetString(Code.ToString()) ?? "#" + Code, (int)Code);
        }
    }

    /// <summary>
    /// The feature posts its errors to the host's error display, which shows each.
    /// </summary>
    internal static class ErrorDisplayExtensions
    {
        public static void PostEvent(this IErrorDisplay errorDisplay, FeatureError error)
        {
            errorDisplay.ShowError(error);
        }
    }
}
