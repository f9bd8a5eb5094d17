/*
 * Shared string defaults: DefaultText starts as the empty string and NullText as null.
 */
using System;

namespace EcuModuleAccess
{
    internal struct ConstantText
    {
		public static String DefaultText = ConstantText.Defaults.Empty;

		public static String NullText = null;

		public struct Defaults
		{
			public static readonly String Empty = "";
		}
    }
}
