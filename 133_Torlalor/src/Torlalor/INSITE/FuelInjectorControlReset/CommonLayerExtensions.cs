using System;
using System.Globalization;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.Localization;

namespace Torlalor.INSITE.FuelInjectorControlReset
{
	/// <summary>
	/// The common layer's calls as this feature makes them: its string provider, help provider and
	/// error display set up for the page, its texts by their FuelInjectorControlResetString number
	/// and its errors shown.
	/// </summary>
	internal static class CommonLayerExtensions
	{
		/// <summary>
		/// Binds the provider to the feature's texts (the resources of this page, whose GUID the
		/// caller gives).
		/// </summary>
		public static void Initialize(this ILocalizedStringProvider stringProvider, string regKeyPath, Guid owner)
		{
			stringProvider.StringTable = Properties.Resources.ResourceManager;
		}

		/// <summary>
		/// The feature's text with this number ("#" and the number when there is none).
		/// </summary>
		public static string GetLocalizedString(this ILocalizedStringProvider stringProvider, FuelInjectorControlResetString id)
		{
			return stringProvider.GetLocalizedString(((int)id).ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Gives the help provider the page's kernel and shell.
		/// </summary>
		public static void Initialize(this IContextSensitiveHelpProvider helpProvider, object kernel, object shell)
		{
			ContextSensitiveHelpProvider provider = helpProvider as ContextSensitiveHelpProvider;
			if (provider != null)
			{
				provider.Initialize(kernel, shell);
			}
		}

		/// <summary>
		/// The common layer's error display opens its own dialogs and names an error by its code,
		/// so it takes nothing from the shell or the string provider.
		/// </summary>
		public static void Initialize(this IErrorDisplay errorDisplay, object shell, ILocalizedStringProvider stringProvider)
		{
		}

		/// <summary>
		/// Shows the feature's error.
		/// </summary>
		public static void DisplayError(this IErrorDisplay errorDisplay, FeatureError error)
		{
			errorDisplay.ShowError(error);
		}
	}
}
