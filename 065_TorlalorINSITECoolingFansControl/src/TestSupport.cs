using System;
using System.Resources;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Help;

namespace Torlalor.INSITE.CoolingFansControlTest
{
    /// <summary>
    /// The test's error display, as the page makes it: the common layer's, bound to the page it
    /// belongs to.
    /// </summary>
    public interface IErrorDisplay : Torlalor.INSITE.CNL.Errors.IErrorDisplay
    {
        /// <summary>
        /// Binds the display to the page whose errors it shows.
        /// </summary>
        void SetManager(object manager);
    }

    /// <summary>
    /// The common layer's error display (an error dialog for each error); the dialogs still open
    /// close with the page it is bound to.
    /// </summary>
    public class ErrorDisplay : Torlalor.INSITE.CNL.Errors.ErrorDisplay, IErrorDisplay
    {
        public void SetManager(object manager)
        {
            Form page = manager as Form;
            if (page != null)
            {
                page.FormClosed += (sender, e) => this.Clear();
            }
        }
    }

    /// <summary>
    /// The page's help provider, as the page uses it.
    /// </summary>
    public interface IContextSensitiveHelpProvider : Torlalor.INSITE.CNL.Help.IContextSensitiveHelpProvider
    {
        /// <summary>
        /// Raised when the application's help button is pressed for the page.
        /// </summary>
        event EventHandler HelpButtonPressed;

        /// <summary>
        /// Shows the page's help topic.
        /// </summary>
        void Show();
    }

    /// <summary>
    /// The help of the application that shows the test's pages.
    /// </summary>
    public static class ApplicationHelpProvider
    {
        /// <summary>
        /// The application's help provider; null where the application has none (the host example).
        /// </summary>
        public static Torlalor.INSITE.CNL.Help.IContextSensitiveHelpProvider CurrentApplicationHelpProvider { get; set; }
    }

    /// <summary>
    /// The tools whose texts and help the test names.
    /// </summary>
    public static class Localizer
    {
        public enum Tool
        {
            CoolingFansControlTest
        }
    }

    /// <summary>
    /// The page's help: the application asks for the help of the page (its help button), the page
    /// is told and shows it through the application's help, or the helper's when that is a help
    /// provider.
    /// </summary>
    public class ContextSensitiveHelpProvider : IContextSensitiveHelpProvider
    {
        private readonly Torlalor.INSITE.CNL.Help.IContextSensitiveHelpProvider help;
        private IHelpInformation page;

        public ContextSensitiveHelpProvider(object helper, Torlalor.INSITE.CNL.Help.IContextSensitiveHelpProvider applicationHelp, Localizer.Tool tool)
        {
            this.help = applicationHelp ?? helper as Torlalor.INSITE.CNL.Help.IContextSensitiveHelpProvider;
        }

        public event EventHandler HelpButtonPressed;

        public void ShowHelp(IHelpInformation helpInformation)
        {
            this.page = helpInformation;
            this.HelpButtonPressed?.Invoke(this, EventArgs.Empty);
        }

        public void Show()
        {
            if (this.help != null && this.page != null)
            {
                this.help.ShowHelp(this.page);
            }
        }
    }

    /// <summary>
    /// The test's texts, read from TestResources.resx by the numbers of MessageIDs.
    /// </summary>
    internal static class TestResources
    {
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.CoolingFansControlTest.TestResources", typeof(TestResources).Assembly));
    }
}
