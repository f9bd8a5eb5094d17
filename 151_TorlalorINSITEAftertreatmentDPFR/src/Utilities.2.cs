using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.DataServicesPreGTIS45;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{
    internal abstract partial class Utilities
    {
        /// <summary>
        /// Controller parameter id kept as text, with the same digits as TestTokens.ECMRealTime;
        /// the two must be changed together.
        /// </summary>
        public const string ECM_Real_Time_Token = "16786075";
        /// <summary>
        /// This is the Type 135 Detect type literal
        /// </summary>
        public const int CoreII_Dectect_Type = 135;

        /// <summary>
        /// Maps a detect type string to a small index, starting at 1. The indexes do not follow the
        /// order of the keys, so a new entry needs its own number that is not already used. Keys
        /// are matched exactly and are case sensitive.
        /// </summary>
        private static Dictionary<string, int> DetectTypeMapping=
            new Dictionary<string, int>()
            {
                {"2010",1},
                {"2013",2},
                {"2015A",3},
                {"2015B",4},
                {"2016",5},
                {"2017",6},
                {"2019",7},
                {"2010.2",8},
                {"2012",9},
                {"2012.2",10},
                {"2014",11},
                {"2014.2",12}
            }; 

        /// <summary>
        /// Names compared against engine identifiers. Entries are kept as they stand, including the
        /// one that is not plain text, because any change stops that identifier from matching.
        /// </summary>
        private static readonly string[] SupportedEngines = { "EBs", "CM2350J110", "eBZW3czc56K6IPwC+rkgIg==", "CM2350J120" };

        /// <summary>
        /// Converts date string and the time string passed and returns the DateTime
        /// </summary>
        /// <returns>the DateTime representation of the date and the time</returns>
        /// <exception cref="System.NotSupportedException">Thrown if the conversion cannot be completed
        /// because of a datatype consistency problem between the calling and the callee method
        ///</exception>
        public static DateTime ConvertToDateTime(string date, string time)
        {
            // This default is only returned when the parse succeeds, since every failure throws.
            DateTime result = new DateTime();
            // Joins the two parts with one space, so the combined text must parse as a whole. For
            // example "3/21/2012" and "1:00:00 PM" give "3/21/2012 1:00:00 PM".
            String datetime = date + " " + time;
            try
            {
                result = ConvertToDateTime(datetime);

            }
            catch (Exception e)
            {
                // A failure from the inner overload is wrapped again, so callers see a
                // NotSupportedException whose inner exception is also a NotSupportedException.
                throw new NotSupportedException("ConvertDateTime method of the Utilities class threw an exception.", e);
            }

            return result;
        }



        /// <summary>
        /// Converts the datetimeString and returns the datetime
        /// </summary>
        /// <param name="datetime">Ex: "3/21/2012 1:00:0 PM"</param>
        /// <returns>DateTime Converts the input date time to date time</returns>
        /// <exception cref="System.NotSupportedException">Thrown if the conversion cannot be completed
        /// because of a datatype consistency problem between the calling and the callee method
        ///</exception>
        public static DateTime ConvertToDateTime(string datetime)
        {
            DateTime result = new DateTime();
            try
            {
                // Parses with the invariant culture so the result does not depend on the machine
                // locale. Month comes before day, as in "3/21/2012 1:00:00 PM". A null or
                // unparsable string ends up in the catch block.
                result = DateTime.Parse(datetime,CultureInfo.InvariantCulture.DateTimeFormat);
            }
            catch (Exception e)
            {
                throw new NotSupportedException("ConvertDateTime method of the Utilities class threw an exception.", e);
            }
            return result;
        }

        /// <summary>
        /// ConvertTimeSpan function
        /// </summary>
        /// <param name="timePeriod">Time period string</param>
        /// <returns>TimeSpan timespan</returns>
        /// <exception cref="System.NotSupportedException">Thrown if the conversion cannot be completed
        /// because of a datatype consistency problem between the calling and the callee method
        ///</exception>
        public static TimeSpan ConvertToTimeSpan(string timePeriod)
        {
            // Returned only on success. An empty or malformed string throws rather than giving
            // zero.
            TimeSpan result = new TimeSpan();
            try
            {
                // Uses the invariant format so the separators do not change with the culture.
                // "1:30:00" gives 1 hour 30 minutes, and "1.02:00:00" gives 1 day 2 hours.
                result = TimeSpan.Parse(timePeriod, CultureInfo.InvariantCulture.DateTimeFormat);

            }
            catch (Exception e)
            {
                throw new NotSupportedException("ConvertToTimeSpan of the Utilities class threw an exception.", e);
            }

            return result;
        }

        /// <summary>
        /// Converts the parameter into a string that's suitible for display. 
        /// This function returns unitless enums in resource format, if it exists. It also strips 
        /// out any prefix that is attached to an enum. Use GetEnumPrefix to use the stripped out 
        /// prefix before the enum is returned.
        /// </summary>
        /// <param name="parameterDef">The parameterDef</param>
        /// <param name="rawValue">The rawvalue</param>
        /// <returns>The string that corresponds to the enum text</returns>
        /// <exception cref="System.NotSupportedException">Thrown if the conversion cannot be completed
        /// because of a datatype consistency problem between the calling and the callee method
        ///</exception>
        public static string GetDisplayValue(ECMSERVICESAPILib.IParameterDefinitionOld parameterDef, string rawValue, int detectType)
        {
            string result = null;
         

            // Declared outside the try block, but they are only used inside it.
            int token = 0;
            int bitMask = 0;

            try
            {
                token = parameterDef.ParameterID.Token;
                bitMask = parameterDef.ParameterID.BitMask;
                // Convert.ToDecimal uses the current culture, so a raw value with a decimal
                // separator is read according to the machine locale. A null raw value becomes 0
                // rather than throwing. The final false argument is passed through to
                // GetDisplayableValue unchanged.
                result = DisplayableValue.GetDisplayableValue(token, detectType, bitMask, parameterDef.ERadixConversionFunction, Convert.ToDecimal(rawValue), false);
                // Unit text is removed after formatting, so the result holds only the value.
                result = GetUnitLessString(result);
            }
            catch (Exception e)
            {
                throw new NotSupportedException("GetDisplayValue method of the Utilities class threw an exception.", e);
            }

            return result;
        }

        /// <summary>
        /// Converts time stamp to string
        /// </summary>
        /// <param name="dateTime">The date time</param>
        /// <returns>string The time stamp in string</returns>
        /// <exception cref="System.NotSupportedException">Thrown if the conversion cannot be completed
        /// because of a datatype consistency problem between the calling and the callee method
        ///</exception>
        public static string ConvertTimeStampToString(DateTime dateTime, string delimiter)
        {
            string dateTimeString = String.Empty;
            try
            {
                // ToString uses the invariant culture and a date-only format here, so no time part
                // is printed in the date field on any machine.
                dateTimeString = dateTime.Date.Date.ToString("M/d/yyyy", CultureInfo.InvariantCulture);
                // TimeOfDay prints as hh:mm:ss, with fractional seconds added when they are not
                // zero. For example 2:05:09 PM gives "14:05:09".
                dateTimeString = dateTimeString + delimiter + dateTime.TimeOfDay.ToString();
            }
            catch (Exception e)
            {
                throw new NotSupportedException("DateTimeStampToString method of the Utilities class threw an exception.", e);
            }

            return dateTimeString;
        }

        /// <summary>
        /// Strips new line characters with single empty characters
        /// </summary>
        /// <param name="str">the string to be stripped</param>
        /// <returns>str the given string with new line characters stripped</returns>
        /// <exception cref="System.NotSupportedException">Thrown if the conversion cannot be completed
        /// because of a datatype consistency problem between the calling and the callee method
        ///</exception>
        public static string ReplaceNewLineWithSpace(string str)
        {
            try
            {
                // Replacing \n and \r separately turns a "\r\n" pair into two spaces, not one.
                str = str.Replace("\n"," ");
                // A null string fails on the first Replace and is rethrown as
                // NotSupportedException.
                str = str.Replace("\r", " ");
            }
            catch (Exception e)
            {
                throw new NotSupportedException("ReplaceNewLineWithSpace method of the Utilities class threw an exception.", e);
            }

            return str;
        }

        /// <summary>
        /// Adds quotes to the string if delimiter is , and has (,)
        /// </summary>
        /// <param name="str">The string</param>
        /// <param name="delimiter">The delimiter</param>
        /// <returns>str if there is a , else str with other extra quotes</returns>
        /// <exception cref="System.NotSupportedException">Thrown if the conversion cannot be completed
        /// because of a datatype consistency problem between the calling and the callee method
        ///</exception>
        public static string AddQuotesIfCSV(string str, string delimiter)
        {
            try
            {
                // Quotes are added only when the delimiter is a comma and the text contains one.
                // Quote characters already inside the text are doubled.
                if (str.Contains(",")&& delimiter==",")
                    return "\"" + str.Replace("\"", "\"\"") + "\"";
                else
                    return str;

            }
            catch (Exception e)
            {
                throw new NotSupportedException("AddQuotesIfCSV method of the Utilities class threw an exception.", e);
            }         
        }

        public static string ConvertTimeSpanToString(TimeSpan timeSpan)
        {
            try
            {
                // Uses total hours, so durations over a day are not wrapped. For example 1 day 2 h
                // 3 min 4 s gives "26:03:04". A negative span gives a minus sign on each part.
                return String.Format("{0:00}:{1:00}:{2:00}", (int)timeSpan.TotalHours, timeSpan.Minutes, timeSpan.Seconds);
            }
            catch (Exception e)
            {
                throw new NotSupportedException("ConvertTimeSpanToString method of the Utilities class threw an exception.", e);
            }
        }

    }
}
