using System;
using System.Globalization;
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

		/// <summary>
		/// The translatable string a value names: the string itself, its name or its number.
		/// </summary>
		private static TranslatableStrings ToTranslatableString(object value)
		{
			string name = value as string;
			return name != null
				? (TranslatableStrings)Enum.Parse(typeof(TranslatableStrings), name)
				: (TranslatableStrings)Convert.ToInt32(value, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Translates a translatable string.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static string TranslateString(this TranslatableStrings value)
		{
			return ((int)value).TranslateId();
		}
		/// <summary>
		/// Translates a string identifier: the provider's text under the number, "#" and the number
		/// while there is no provider.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static string TranslateId(this int value)
		{
			string id = value.ToString(CultureInfo.InvariantCulture);
			return s_provider == null ? "#" + id : s_provider.GetString(id);
		}
		/// <summary>
		/// Translates an object.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static string TranslateObject(this object value)
		{
			return ToTranslatableString(value).TranslateString();
		}
		/// <summary>
		/// Appends the translation of the key, formatted with the arguments, to the value (a
		/// StringBuilder, or the text of any other value).
		/// </summary>
		/// <param name="value"></param>
		/// <param name="key"></param>
		/// <param name="args"></param>
		/// <returns></returns>
		public static StringBuilder TranslateWithArguments(this object value, object key, params object[] args)
		{
			return ToBuilder(value).AppendFormat(CultureInfo.CurrentCulture, key.TranslateObject(), args);
		}
		/// <summary>
		/// Appends the translation of the string identifier to the value (a StringBuilder, or the
		/// text of any other value).
		/// </summary>
		/// <param name="value"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		public static StringBuilder TranslateWithId(this object value, int id)
		{
			return ToBuilder(value).Append(id.TranslateId());
		}
		/// <summary>
		/// Returns the localized text of an object: a translatable string translated, any other
		/// value in the current culture's format.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static string ToLocalizedText(this object value)
		{
			return value is TranslatableStrings ? ((TranslatableStrings)value).TranslateString() : Convert.ToString(value, CultureInfo.CurrentCulture);
		}

		private static StringBuilder ToBuilder(object value)
		{
			return value as StringBuilder ?? new StringBuilder(Convert.ToString(value, CultureInfo.CurrentCulture));
		}
	}
}
