/*
 * Serves the test's localized texts from one embedded resource table, looked up in the culture
 * held in Culture. The named properties return log labels by fixed keys. GetText finds a page text
 * by its enum member's name, and StatusText turns an ECM status into one of those page texts by
 * matching member names, so GetText(StatusText(status)) gives a status's wording. Culture is
 * shared static state read on every lookup.
 */
using System.Globalization;
using System.Resources;

namespace Torlalor.INSITE.AftertreatmentDPFRestrictionTest
{
    /// <summary>
    /// The test's texts, read from AftertreatmentDPFRestrictionTestResources.resx: the page's texts
    /// under the names of AftertreatmentDPFRestrictionTestString, and the labels of the test's log.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceManager;

        /// <summary>
        /// Built on first read and reused after that; the base name must match the embedded
        /// resource's full name, or lookups throw MissingManifestResourceException.
        /// </summary>
        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.AftertreatmentDPFRestrictionTest.AftertreatmentDPFRestrictionTestResources", typeof(Resources).Assembly));

        /// <summary>
        /// When this is left null, lookups use the thread's current UI culture. A change takes
        /// effect at the next read, because nothing is cached per text.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// A key missing from the table gives null rather than an exception.
        /// </summary>
        public static string Log_Line => ResourceManager.GetString("Log_Line", Culture);

        public static string AFT_DPF_Threshold => ResourceManager.GetString("AFT_DPF_Threshold", Culture);

        public static string Regen_Inhibit => ResourceManager.GetString("Regen_Inhibit", Culture);

        public static string Regen_Force => ResourceManager.GetString("Regen_Force", Culture);

        public static string DPF_Soot => ResourceManager.GetString("DPF_Soot", Culture);

        public static string DPF_ASH_Load => ResourceManager.GetString("DPF_ASH_Load", Culture);

        public static string DPF_Outlet_Temp => ResourceManager.GetString("DPF_Outlet_Temp", Culture);

        public static string DPF_Inlet => ResourceManager.GetString("DPF_Inlet", Culture);

        public static string DPF_Pressure => ResourceManager.GetString("DPF_Pressure", Culture);

        public static string DPF_Outlet_Pressure => ResourceManager.GetString("DPF_Outlet_Pressure", Culture);

        public static string Soot_Load_Percentage => ResourceManager.GetString("Soot_Load_Percentage", Culture);

        public static string Filter_Aging_ASH => ResourceManager.GetString("Filter_Aging_ASH", Culture);

        public static string DPF_Inlet_Temp => ResourceManager.GetString("DPF_Inlet_Temp", Culture);

        public static string Distance => ResourceManager.GetString("Distance", Culture);

        public static string Time => ResourceManager.GetString("Time", Culture);

        public static string Time_Since_Last_Regen => ResourceManager.GetString("Time_Since_Last_Regen", Culture);

        public static string DPF_Inlet_Flow => ResourceManager.GetString("DPF_Inlet_Flow", Culture);

        public static string Exhaust_Flow_Element_Pressure => ResourceManager.GetString("Exhaust_Flow_Element_Pressure", Culture);

        public static string Delta_P => ResourceManager.GetString("Delta_P", Culture);

        public static string Previous_Delta_P => ResourceManager.GetString("Previous_Delta_P", Culture);

        public static string Engine_Hours => ResourceManager.GetString("Engine_Hours", Culture);

        public static string Engine_Distance => ResourceManager.GetString("Engine_Distance", Culture);

        public static string AFT_Engine_Serial_Number => ResourceManager.GetString("AFT_Engine_Serial_Number", Culture);

        public static string Service_Last_FilterReadingsString => ResourceManager.GetString("Service_Last_FilterReadingsString", Culture);

        public static string Filter_Condition => ResourceManager.GetString("Filter_Condition", Culture);

        public static string Packet => ResourceManager.GetString("Packet", Culture);

        /// <summary>
        /// One of the page's texts.
        /// </summary>
        public static string GetText(AftertreatmentDPFRestrictionTestString text)
        {
            // The member's name is the key, so renaming a member needs the matching resource key
            // renamed too.
            return ResourceManager.GetString(text.ToString(), Culture);
        }

        /// <summary>
        /// The text of a status the ECM reports, found by the status's name (without its leading
        /// underscore); a status with no text of its own is not recognized.
        /// </summary>
        public static AftertreatmentDPFRestrictionTestString StatusText(AftertreatmentDPFRestrictionTestStatus status)
        {
            AftertreatmentDPFRestrictionTestString text;
            // This status is mapped to InvalidArg directly instead of through the name match
            // below.
            if (status == AftertreatmentDPFRestrictionTestStatus.UnknownInvalidArguments)
            {
                return AftertreatmentDPFRestrictionTestString.InvalidArg;
            }
            // IsDefined is needed because an undefined value prints as a number, which TryParse
            // would accept: a status cast from 99 would become text 99 instead of falling through.
            // TrimStart drops every leading underscore, and the match is case-sensitive.
            if (System.Enum.IsDefined(typeof(AftertreatmentDPFRestrictionTestStatus), status)
                && System.Enum.TryParse(status.ToString().TrimStart('_'), out text))
            {
                return text;
            }
            // Reached by undefined values and by statuses whose trimmed name has no member in the
            // text enum.
            return AftertreatmentDPFRestrictionTestString.TestStatusNotRecognized;
        }
    }
}
