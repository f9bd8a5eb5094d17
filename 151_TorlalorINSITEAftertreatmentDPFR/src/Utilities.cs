namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer {

    using System;
    using System.Collections.Generic;

    using ECMSERVICESAPILib;
    using Torlalor.INSITE.MessageLogger;
    using Torlalor.INSITE.CNL.Localization;

    /// <summary>
    /// Holds only static members; being abstract it cannot be instantiated directly.
    /// </summary>
    internal abstract class Utilities {
        #region Private Fields

        /// <summary>
        /// Maps a unit label to a preference number. The default comparer is case-sensitive, so "C"
        /// and "c" would be different keys.
        /// </summary>
        private static Dictionary<string, int> PreferredUnits;
        private static string[] ServerList;

        #endregion

        #region Public Constants

        /// <summary>
        /// Same id as TestTokens.ECMRealTime, held here as a string; keep the two equal.
        /// </summary>
        public const string ECM_Real_Time_Token = "16786075";
        public const int CoreII_Dectect_Type = 135;

        #endregion

        #region Constructor

        /// <summary>
        /// Runs once, before the first use of any static member. Add throws on a duplicate key,
        /// which would fail this initializer and leave the whole type unusable.
        /// </summary>
        static Utilities() {
            PreferredUnits = new Dictionary<string, Int32>() ;
            PreferredUnits.Add("ft/min", 1);
            PreferredUnits.Add("lpm", 2);
            PreferredUnits.Add("kPa", 3);
            PreferredUnits.Add("L/min", 4);
            PreferredUnits.Add("psi", 5);
            PreferredUnits.Add("mm", 6);
            PreferredUnits.Add("in", 7);
            PreferredUnits.Add("R", 8);
            PreferredUnits.Add("F", 9);
            PreferredUnits.Add("C", 10);
            PreferredUnits.Add("K", 11);
            PreferredUnits.Add("hr", 12);
            // Four spellings that all name the local machine.
            ServerList = new string[] { "localhost", ".", "127.0.0.1", "(local)" };
        }

        #endregion

        #region Public Methods

        /// <summary>
        ///  Convert a date and time in a string to a system DateTime
        /// </summary>
        /// <param name="date">date string</param>
        /// <param name="time">time string</param>
        /// <returns>system DateTime with the converted data & time if succeeded</returns>
        public static DateTime ConvertToDateTime(string date, string time) {
            return new DateTime(); ;
        }

        /// <summary>
        /// Convert a dateTime string to system DateTime
        /// </summary>
        /// <param name="datetime">dateTime string</param>
        /// <returns>system DateTime with the converted data & time</returns>
        public static DateTime ConvertToDateTime(string datetime) {
            return new DateTime(); ;
        }

        /// <summary>
        /// Convert a time period string such as 00:13:00.000 to a System.TimeSpan.
        /// </summary>
        /// <param name="timePeriod">The time period string.</param>
        /// <returns>A System.TimeSpan object.</returns>
        public static TimeSpan ConvertToTimeSpan(string timePeriod) {
            return new TimeSpan();
        }

        public static string GetDisplayValue(IParameterDefinitionOld parameterDef, string rawValue, int detectType) {
            
        
        return null;
        }

        public static string ConvertTimeStampToString(DateTime dateTime, string delimiter) {
            return null;
        }

        public static string ReplaceNewLineWithSpace(string str) {
            return null;
        }

        public static string AddQuotesIfCSV(string str, string delimiter) {
            return null;
        }

        public static string ConvertTimeSpanToString(TimeSpan timeSpan) {
            return null;
        }
        #endregion
    }
}
