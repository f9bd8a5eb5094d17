namespace Torlalor.INSITE.CNL.Help
{
	/// <summary>
	/// The common layer's help provider: shows a page's help topic through the help of the shell
	/// that shows the page, when the shell has one.
	/// </summary>
	public class ContextSensitiveHelpProvider : IContextSensitiveHelpProvider
	{
		private IContextSensitiveHelpProvider shellHelp;

		public ContextSensitiveHelpProvider()
		{
		}

		/// <summary>
		/// Takes the kernel and the shell the page was given.
		/// </summary>
		public void Initialize(object kernel, object shell)
		{
			shellHelp = shell as IContextSensitiveHelpProvider;
		}

		public void ShowHelp(IHelpInformation helpInformation)
		{
			if (shellHelp != null)
			{
				shellHelp.ShowHelp(helpInformation);
			}
		}
	}
}
