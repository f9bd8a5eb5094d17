using System;
using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;

namespace Torlalor.INSITE.ThermalManagementSystemManualDeaeration
{
    /// <summary>
    /// The test's error display: the host's, which also keeps the error shown last until it is
    /// cleared.
    /// </summary>
    public interface IErrorDisplay : Torlalor.INSITE.CNL.Errors.IErrorDisplay
    {
        /// <summary>
        /// The error shown last and not cleared yet; null for none.
        /// </summary>
        ErrorObject PeekError();

        /// <summary>
        /// Clears the errors shown.
        /// </summary>
        void ClearError();
    }

    /// <summary>
    /// The error display the page hands its presenter: it shows on the host's display.
    /// </summary>
    public class ErrorDisplay : IErrorDisplay
    {
        private readonly Torlalor.INSITE.CNL.Errors.IErrorDisplay display;
        private ErrorObject pending;

        public ErrorDisplay(Torlalor.INSITE.CNL.Errors.IErrorDisplay display)
        {
            this.display = display;
        }

        public void Show(string message, string title)
        {
            this.display.Show(message, title);
        }

        public void ShowError(object error)
        {
            this.pending = error as ErrorObject;
            this.display.ShowError(error);
        }

        public void Clear()
        {
            this.pending = null;
            this.display.Clear();
        }

        public ErrorObject PeekError()
        {
            return this.pending;
        }

        public void ClearError()
        {
            this.Clear();
        }
    }

    /// <summary>
    /// An error as the error display shows it: its id and number (its code where it has one), and
    /// the support text if any.
    /// </summary>
    public class ErrorObject
    {
        private readonly Enum eventId;
        private readonly int code;
        private readonly string supportText;

        public ErrorObject(Enum eventId, int code, string supportText)
        {
            this.eventId = eventId;
            this.code = code;
            this.supportText = supportText;
        }

        public override string ToString()
        {
            string text = string.Format("{0} ({1})", this.eventId, this.code != 0 ? this.code : Convert.ToInt64(this.eventId));
            return string.IsNullOrEmpty(this.supportText) ? text : text + ": " + this.supportText;
        }
    }

    /// <summary>
    /// An error of the common layer, with its event id and support text.
    /// </summary>
    public class CNLException : Exception
    {
        public CNLException(EventIDs eventId, string supportText)
            : base(supportText)
        {
            this.EventID = eventId;
            this.SupportText = supportText;
        }

        public EventIDs EventID { get; private set; }

        public string SupportText { get; private set; }
    }

    /// <summary>
    /// The id and support text of a test error, as the presenter reports it: the error is its own
    /// id and carries no support text.
    /// </summary>
    public static class TestErrorExtensions
    {
        extension(TestError error)
        {
            public TestError EventID
            {
                get { return error; }
            }

            public string SupportText
            {
                get { return string.Empty; }
            }
        }
    }

    /// <summary>
    /// Gives the presenter its texts: the test's, read from TestResources.resx by message number.
    /// </summary>
    public static class LocalizationProviderFactory
    {
        public static ILocalizedStringProvider Get(string product)
        {
            ILocalizedStringProvider provider = (ILocalizedStringProvider)CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0));
            provider.StringTable = new System.Resources.ResourceManager("Torlalor.INSITE.ThermalManagementSystemManualDeaeration.TestResources", typeof(LocalizationProviderFactory).Assembly);
            return provider;
        }
    }
}
