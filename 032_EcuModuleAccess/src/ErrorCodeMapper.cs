/*
 * Converts native ModuleStatus values to ECMServicesErrorCodes, and replaces disallowed characters
 * in text with '?'. Both methods are static; the blocked-character list is built on the first
 * SanitizeText call and reused afterwards.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace EcuModuleAccess
{
    internal class ErrorCodeMapper
    {
        private static List<int> blockedCharacters;

        private ErrorCodeMapper()
        {
        }

        static ErrorCodeMapper()
        {
        }

        /// <summary>
        /// NotWriteable has no code of its own: it shares the fallback returned for every status
        /// not listed here, such as ConfigurationNeeded.
        /// </summary>
        public static ECMServicesErrorCodes ToErrorCode(ModuleStatus status)
        {
			switch (status)
			{
				case ModuleStatus.NoError:
					return (ECMServicesErrorCodes)0;

				case ModuleStatus.InterfaceNotConnected:
					return (ECMServicesErrorCodes)35;

				case ModuleStatus.ResponseInvalid:
					return (ECMServicesErrorCodes)9;

				case ModuleStatus.NoResponse:
					return (ECMServicesErrorCodes)8;

				case ModuleStatus.ProtocolSpecific:
					return (ECMServicesErrorCodes)36;

				case ModuleStatus.Busy:
					return (ECMServicesErrorCodes)20;

				case ModuleStatus.Generic:
					return (ECMServicesErrorCodes)37;

				case ModuleStatus.NotWriteable:
                    return (ECMServicesErrorCodes)1048575;
			}

            // default value
            return (ECMServicesErrorCodes)1048575;
        }

		public static String SanitizeText(String text)
		{
			if (blockedCharacters == null)
			{
				blockedCharacters = new List<int>();
				blockedCharacters.Add(127);
				blockedCharacters.Add(176);
				blockedCharacters.Add(8212);
				blockedCharacters.Add(402);
				blockedCharacters.Add(255);
				blockedCharacters.Add(339);
				blockedCharacters.Add(8218);
				blockedCharacters.Add(172);
				blockedCharacters.Add(178);
				blockedCharacters.Add(3839);
				blockedCharacters.Add(0);
			}
			StringBuilder builder = new StringBuilder();
			for (int index = 0; index < text.Length; index++)
			{
				char c = text[index];
				// A character is kept only when it is at least a space, lies either at or below
				// '~' or at U+0100 and above, and is not in the blocked list. So 'A' is kept while
				// U+007F through U+00FF always become '?'. Text must not be null, and the output
				// has the same length as the input.
				if (c >= ' ' && (c <= '~' || c >= '\u0100') && !blockedCharacters.Contains((int)c))
				{
					builder.Append(c);
				}
				else
				{
					builder.Append("?");
				}
			}
			return builder.ToString();
		}
	}
}
