using System.Text;
using Torlalor.INSITE.CNL.AutoConfigure;
using Torlalor.INSITE.CNL.Localization;

namespace Helpers
{
	/// <summary>
	/// Translation helpers bound to the localized string provider.
	/// </summary>
	internal static class LocalizationHelpers
	{
		/// <summary>
		/// This provider is shared by every caller in the process. It stays null until SetProvider
		/// receives an object that implements ILocalizedStringProvider.
		/// </summary>
		private static ILocalizedStringProvider s_provider;

		/// <summary>
		/// Returns the localized string provider.
		/// </summary>
		/// <returns></returns>
		public static ILocalizedStringProvider GetProvider()
		{
			return s_provider;
		}
		/// <summary>
		/// Sets the localized string provider.
		/// </summary>
		/// <param name="provider"></param>
		public static void SetProvider(object provider)
		{
			// The as cast gives null for any other object, including null. Such a call clears an
			// earlier provider rather than throwing.
			s_provider = provider as ILocalizedStringProvider;
		}

		private static TranslatableStrings ToTranslatableString(object value)
		{
			return default(TranslatableStrings);
		}

		/// <summary>
		/// Translates a translatable string.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static string TranslateString(this TranslatableStrings value)
		{
			return default(string);
		}
		/// <summary>
		/// Translates a string identifier.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static string TranslateId(this int value)
		{
			return default(string);
		}
		/// <summary>
		/// Translates an object.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static string TranslateObject(this object value)
		{
			return default(string);
		}
		/// <summary>
		/// Translates an object with format arguments.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="key"></param>
		/// <param name="args"></param>
		/// <returns></returns>
		public static StringBuilder TranslateWithArguments(this object value, object key, params object[] args)
		{
			return default(StringBuilder);
		}
		/// <summary>
		/// Translates an object with a string identifier.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		public static StringBuilder TranslateWithId(this object value, int id)
		{
			return default(StringBuilder);
		}
		/// <summary>
		/// Returns the localized text of an object.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static string ToLocalizedText(this object value)
		{
			return default(string);
		}
	}
}
