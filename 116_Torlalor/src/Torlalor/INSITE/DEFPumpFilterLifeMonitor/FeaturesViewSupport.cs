using System;
using System.Resources;
using System.Windows.Forms;

namespace Torlalor.INSITE.DEFPumpFilterLifeMonitor
{
    /// <summary>
    /// The page's pieces its own file calls and does not hold: the texts (loc), the context help
    /// request and the reset button's click.
    /// </summary>
    public sealed partial class FeaturesView
    {
        private readonly FeatureTexts loc = new FeatureTexts();

        /// <summary>
        /// Raised when the shell asks for the page's help.
        /// </summary>
        public event EventHandler OnContextHelpNeeded;

        protected override void DisplayHelp()
        {
            OnContextHelpNeeded?.Invoke(this, EventArgs.Empty);
        }

        private void OnLogResetButtonClicked(object sender, EventArgs e)
        {
            resetButtonClicked?.Invoke();
        }
    }

    /// <summary>
    /// The feature's texts (FeaturesResources.resx beside it), looked up by key; a key the texts
    /// do not hold shows as "#key".
    /// </summary>
    internal sealed class FeatureTexts : IDisposable
    {
        private static readonly ResourceManager Resources =
            new ResourceManager("Torlalor.INSITE.DEFPumpFilterLifeMonitor.FeaturesResources", typeof(FeatureTexts).Assembly);

        public FeatureTexts Strings
        {
            get { return this; }
        }

        public string this[string key]
        {
            get { return Resources.GetString(key) ?? "#" + key; }
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Where the feature's files are: beside the program.
    /// </summary>
    internal static class Config
    {
        public static string LocalPath
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }
    }

    /// <summary>
    /// The feature's fixed file names.
    /// </summary>
    internal static class RuntimeValues
    {
        public const string StrHelpFileName = "DEFPumpFilterLifeMonitor.chm";
    }

    /// <summary>
    /// The page's help as it calls it: a topic of the feature's help file.
    /// </summary>
    public interface IContextSensitiveHelpProvider
    {
        void ShowHelp(string topic, object helper);
    }

    /// <summary>
    /// Shows the topics of one help file.
    /// </summary>
    public sealed class ContextSensitiveHelpProvider : IContextSensitiveHelpProvider
    {
        private readonly string helpFile;

        private ContextSensitiveHelpProvider(string helpFile)
        {
            this.helpFile = helpFile;
        }

        public static IContextSensitiveHelpProvider Create(string helpFile)
        {
            return new ContextSensitiveHelpProvider(helpFile);
        }

        public void ShowHelp(string topic, object helper)
        {
            Help.ShowHelp(helper as Control, helpFile, HelpNavigator.Topic, topic);
        }
    }

    /// <summary>
    /// The instructions window: the instructions text, shown beside the page.
    /// </summary>
    public sealed class ShowInstructionDlg : Form
    {
        private readonly RichTextBox instructions = new RichTextBox { Dock = DockStyle.Fill, ReadOnly = true };

        public ShowInstructionDlg()
        {
            AutoScroll = true;
            Controls.Add(instructions);
        }

        public void LoadInstructions(string text)
        {
            instructions.Text = text;
        }

        public void ShowDlg(IWin32Window owner)
        {
            Show(owner);
        }
    }
}
