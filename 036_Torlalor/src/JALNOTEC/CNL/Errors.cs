using System.Resources;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.JALNOTEC.CNL.Communications;
using Torlalor.JALNOTEC.CNL.Localization;

namespace Torlalor.JALNOTEC.CNL.Errors
{
    /// <summary>
    /// Where a feature's errors come from: the device the console is on, and the texts of its
    /// errors.
    /// </summary>
    public sealed class ErrorSource
    {
        private ErrorSource(ConsoleDevice device)
        {
            Device = device;
        }

        public static ErrorSource Create(ConsoleDevice device)
        {
            return new ErrorSource(device);
        }

        public ConsoleDevice Device { get; private set; }

        /// <summary>
        /// The texts of the source's errors, by name; null until they are extended.
        /// </summary>
        public ResourceManager ErrorStrings { get; internal set; }
    }

    /// <summary>
    /// Gives an error source the error texts of a feature's resources.
    /// </summary>
    public static class DiagnosticsErrorStringProvider
    {
        public static void ExtendErrorStrings(ErrorSource errorSource, AssemblyResourceManager resources, string baseName)
        {
            errorSource.ErrorStrings = resources.GetResourceManager(baseName);
        }
    }

    /// <summary>
    /// Makes the error display of a feature.
    /// </summary>
    public static class ErrorDisplayFactory
    {
        public static ErrorDisplayBuilder Create(ErrorSource errorSource, ILocalizedStringProvider stringProvider, ushort productId)
        {
            return new ErrorDisplayBuilder(errorSource, stringProvider, productId);
        }
    }

    /// <summary>
    /// An error display being made, for a source, the feature's texts and a product.
    /// </summary>
    public sealed class ErrorDisplayBuilder
    {
        internal ErrorDisplayBuilder(ErrorSource errorSource, ILocalizedStringProvider stringProvider, ushort productId)
        {
            ErrorSource = errorSource;
            StringProvider = stringProvider;
            ProductId = productId;
        }

        public ErrorSource ErrorSource { get; private set; }

        public ILocalizedStringProvider StringProvider { get; private set; }

        public ushort ProductId { get; private set; }

        /// <summary>
        /// The display with the default view: the common layer's error dialogs.
        /// </summary>
        public IErrorDisplay WithDefaultView()
        {
            return new ErrorDisplay();
        }
    }

    /// <summary>
    /// The JALNOTEC name of the error display's Clear.
    /// </summary>
    public static class ErrorDisplayExtensions
    {
        public static void ClearErrorDisplay(this IErrorDisplay errorDisplay)
        {
            errorDisplay.Clear();
        }
    }
}
