using C1.Win.C1FlexGrid;
#if DPFRESTRICTION_LEFT_OUT // the parameter controls' namespace exists in no part (see GetElementlist)
using Torlalor.INSITE.Controls;
#endif
using Torlalor.INSITE.CNL;
using ECMSERVICESAPILib;
using System.Collections.Generic;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Torlalor.INSITE.AftertreatmentDPFRestrictionTest
{
    /// <summary>
    /// Plain holder of one restriction test's readings and display names, all kept as text exactly
    /// as set; nothing is validated or converted in the properties. The methods below build
    /// semicolon-separated log text whose shape is fixed by label arrays, not by the values passed
    /// in.
    /// </summary>
    public class AftertreatmentDPFRestrictionTestOutputFileData
    {
        private string m_ECMCode;
        private string m_strEngineHrsValue;
        private string m_strEngineHrsUnit;
        private string m_strEngineDistanceValue;
        private string m_strEngineDistanceUnit;
        private string m_strEngineSerialNumber;
        private string m_strDPFTestLogExhaustFlowElementValue;
        private string m_strDPFTestLogExhaustFlowElementUnit;
        private string m_strDPFTestLogExhaustFlowElementDispName;
        private string m_strDPFRestrictionTestLogDeltapPressureValue;
        private string m_strDPFRestrictionTestLogDeltapPressureDispName;
        private string m_strDPFRestrictionTestLogDeltapPressureUnit;
        private string m_strFilterConditionDispName;
        private string m_strFilterConditionValue;
        private string m_FileContent;
        private string m_strDPFRestrictionTestBeforeFlowThresholdLog;
        private string m_strDPFRestrictionTestBeforeFlowThresholdUnit;
        private string m_strDPFRestrictionTestBeforeFlowThresholdDispName;
        private string m_strDPFRestrictionTestBeforeDeltaPThresholdLog;
        private string m_strDPFRestrictionTestBeforeDeltaPThresholdDispName;
        private string m_strDPFRestrictionTestBeforeDeltaPThresholdUnit;
        private string m_strDPFBeforeCleaningLog;
        private string m_strDPFRestrictionTestAfterFlowThresholdUnit;
        private string m_strDPFRestrictionTestAfterFlowThresholdDispName;
        private string m_strDPFRestrictionTestAfterDeltaPThresholdDispName;
        private string m_strDPFRestrictionTestAfterDeltaPThresholdDispUnit;
        private string m_strDPFAfterCleaningLog;
        private string m_strDPFRestrictionTestAfterFlowThresholdLog;
        private string m_strDPFRestrictionTestAfterDeltaPThresholdLog;

        /// <summary>
        /// The columns of the monitor log: the monitored parameters, in the model's order.
        /// </summary>
        private static string[] s_ParameterIDList = new string[0];

        private readonly string m_FileNameFormat;
        private string m_TestName;
        private string m_DeviceName;
        private string m_ToolVersion;
        private int m_FirstPacketNumber;

        /// <summary>
        /// The file name of the test's log: the format's {0} is the date and time of the test.
        /// </summary>
        public AftertreatmentDPFRestrictionTestOutputFileData(string fileNameFormat)
        {
            m_FileNameFormat = fileNameFormat;
        }

        public string FileNameFormat
        {
            get { return m_FileNameFormat; }
        }

        /// <summary>
        /// The path of the log file, as the presenter builds it (a Windows path).
        /// </summary>
        public string FilePath { get; set; }

        public string ECMCode
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_ECMCode; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_ECMCode = value; }
        }

        public string EngineHoursValue
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_strEngineHrsValue; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_strEngineHrsValue = value; }
        }

        public string EnginHoursUnit
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_strEngineHrsUnit; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_strEngineHrsUnit = value; }
        }

        public string EngineDistanceValue
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_strEngineDistanceValue; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_strEngineDistanceValue = value; }
        }

        public string EngineDistanceUnit
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_strEngineDistanceUnit; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_strEngineDistanceUnit = value; }
        }

        public string EngineSerialNumber
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_strEngineSerialNumber; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_strEngineSerialNumber = value; }
        }

        public string DPFTestLogExhaustFlowElementValue
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_strDPFTestLogExhaustFlowElementValue; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_strDPFTestLogExhaustFlowElementValue = value; }
        }

        public string DPFTestLogExhaustFlowElementUnit
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_strDPFTestLogExhaustFlowElementUnit; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_strDPFTestLogExhaustFlowElementUnit = value; }
        }

        public string DPFTestLogExhaustFlowElementDispName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_strDPFTestLogExhaustFlowElementDispName; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_strDPFTestLogExhaustFlowElementDispName = value; }
        }

        public string DPFRestrictionTestLogDeltapPressureValue
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_strDPFRestrictionTestLogDeltapPressureValue; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_strDPFRestrictionTestLogDeltapPressureValue = value; }
        }

        public string DPFRestrictionTestLogDeltapPressureDispName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_strDPFRestrictionTestLogDeltapPressureDispName; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_strDPFRestrictionTestLogDeltapPressureDispName = value; }
        }

        public string DPFRestrictionTestLogDeltapPressureUnit
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_strDPFRestrictionTestLogDeltapPressureUnit; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_strDPFRestrictionTestLogDeltapPressureUnit = value; }
        }

        public string FilterConditionDispName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_strFilterConditionDispName; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_strFilterConditionDispName = value; }
        }

        public string FilterConditionValue
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_strFilterConditionValue; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_strFilterConditionValue = value; }
        }

        public string AFTDPFRestrictionTestLog
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_FileContent; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_FileContent = value; }
        }

        public string DPFRestrictionTestBeforeFlowThresholdLog
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_strDPFRestrictionTestBeforeFlowThresholdLog; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_strDPFRestrictionTestBeforeFlowThresholdLog = value; }
        }

        public string DPFRestrictionTestBeforeFlowThresholdUnit
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_strDPFRestrictionTestBeforeFlowThresholdUnit; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_strDPFRestrictionTestBeforeFlowThresholdUnit = value; }
        }

        public string DPFRestrictionTestBeforeFlowThresholdDispName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_strDPFRestrictionTestBeforeFlowThresholdDispName; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_strDPFRestrictionTestBeforeFlowThresholdDispName = value; }
        }

        public string DPFRestrictionTestBeforeDeltaPThresholdLog
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_strDPFRestrictionTestBeforeDeltaPThresholdLog; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_strDPFRestrictionTestBeforeDeltaPThresholdLog = value; }
        }

        public string DPFRestrictionTestBeforeDeltaPThresholdDispName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_strDPFRestrictionTestBeforeDeltaPThresholdDispName; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_strDPFRestrictionTestBeforeDeltaPThresholdDispName = value; }
        }

        public string DPFRestrictionTestBeforeDeltaPThresholdUnit
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_strDPFRestrictionTestBeforeDeltaPThresholdUnit; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_strDPFRestrictionTestBeforeDeltaPThresholdUnit = value; }
        }

        public string DPFBeforeCleaningLog
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_strDPFBeforeCleaningLog; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_strDPFBeforeCleaningLog = value; }
        }

        public string DPFRestrictionTestAfterFlowThresholdDispName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_strDPFRestrictionTestAfterFlowThresholdDispName; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_strDPFRestrictionTestAfterFlowThresholdDispName = value; }
        }

        public string DPFRestrictionTestAfterFlowThresholdUnit
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_strDPFRestrictionTestAfterFlowThresholdUnit; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_strDPFRestrictionTestAfterFlowThresholdUnit = value; }
        }

        public string DPFRestrictionTestAfterDeltaPThresholdDispName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_strDPFRestrictionTestAfterDeltaPThresholdDispName; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_strDPFRestrictionTestAfterDeltaPThresholdDispName = value; }
        }

        public string DPFRestrictionTestAfterDeltaPThresholdDispUnit
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_strDPFRestrictionTestAfterDeltaPThresholdDispUnit; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_strDPFRestrictionTestAfterDeltaPThresholdDispUnit = value; }
        }

        public string DPFAfterCleaningLog
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_strDPFAfterCleaningLog; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_strDPFAfterCleaningLog = value; }
        }

        public string DPFRestrictionTestAfterFlowThresholdLog
        {
            get { return m_strDPFRestrictionTestAfterFlowThresholdLog; }
            set { m_strDPFRestrictionTestAfterFlowThresholdLog = value; }
        }

        public string DPFRestrictionTestAfterDeltaPThresholdLog
        {
            get { return m_strDPFRestrictionTestAfterDeltaPThresholdLog; }
            set { m_strDPFRestrictionTestAfterDeltaPThresholdLog = value; }
        }

        /// <summary>
        /// Names the log's origin for its first line: the test, the ECM it runs on and the version
        /// of the tool (the assembly at toolPath).
        /// </summary>
        public void ConfigFile(string toolPath, string testName, string deviceName)
        {
            m_TestName = testName;
            m_DeviceName = deviceName;
            m_ToolVersion = AssemblyName.GetAssemblyName(toolPath).Version.ToString();
        }

        /// <summary>
        /// The monitored parameters, the columns of the monitor log.
        /// </summary>
        public static void SetParameterIDList(string[] parameterIDList)
        {
            s_ParameterIDList = parameterIDList;
        }

        /// <summary>
        /// Creates the log file (and its folder): the ECM's information, the test condition and
        /// the restriction thresholds, then the monitor log's header; the monitor log numbers its
        /// packets from the one after packetNumber.
        /// </summary>
        public void WriteHeader(int packetNumber)
        {
            m_FirstPacketNumber = packetNumber;
            StringBuilder text = new StringBuilder();
            text.Append(AftertreatmentDPFRestrictionTestConstants.CommonSep).Append(AftertreatmentDPFRestrictionTestConstants.NewLine);
            AppendLine(text, m_TestName, m_DeviceName, m_ToolVersion);
            AppendLine(text, GetText(AftertreatmentDPFRestrictionTestString.headerInfoECMInformation));
            AppendLine(text, GetText(AftertreatmentDPFRestrictionTestString.headerInfoECMCode), ECMCode);
            AppendLine(text, GetText(AftertreatmentDPFRestrictionTestString.headerInfoEngineHours), EngineHoursValue, EnginHoursUnit);
            AppendLine(text, GetText(AftertreatmentDPFRestrictionTestString.headerInfoEngineSerialNumber), EngineSerialNumber);
            AppendLine(text, GetText(AftertreatmentDPFRestrictionTestString.headerInfoEngineDistance), EngineDistanceValue, EngineDistanceUnit);
            AppendLine(text, GetText(AftertreatmentDPFRestrictionTestString.headerTestCondition));
            AppendLine(text, FilterConditionDispName, FilterConditionValue);
            AppendLine(text, DPFRestrictionTestBeforeFlowThresholdDispName, DPFRestrictionTestBeforeFlowThresholdLog, DPFRestrictionTestBeforeFlowThresholdUnit);
            AppendLine(text, DPFRestrictionTestBeforeDeltaPThresholdDispName, DPFRestrictionTestBeforeDeltaPThresholdLog, DPFRestrictionTestBeforeDeltaPThresholdUnit);
            AppendLine(text, DPFRestrictionTestAfterFlowThresholdDispName, DPFRestrictionTestAfterFlowThresholdLog, DPFRestrictionTestAfterFlowThresholdUnit);
            AppendLine(text, DPFRestrictionTestAfterDeltaPThresholdDispName, DPFRestrictionTestAfterDeltaPThresholdLog, DPFRestrictionTestAfterDeltaPThresholdDispUnit);
            AppendLine(text, GetText(AftertreatmentDPFRestrictionTestString.headerDPFLog));
            AppendLine(text, new[] { Resources.Packet, Resources.Time }.Concat(s_ParameterIDList).ToArray());

            string folder = FilePath.Substring(0, FilePath.LastIndexOf(AftertreatmentDPFRestrictionTestConstants.DoubleSlash, StringComparison.Ordinal));
            Directory.CreateDirectory(folder);
            File.WriteAllText(FilePath, text.ToString());
        }

        /// <summary>
        /// Adds a packet to the monitor log: its number, the time and the parameters' values, a
        /// column each.
        /// </summary>
        public void WritePacket(int packetNumber, IDictionary<string, string> values)
        {
            string value;
            StringBuilder text = new StringBuilder();
            AppendLine(text, new[] { (packetNumber - m_FirstPacketNumber).ToString(CultureInfo.InvariantCulture), DateTime.Now.ToString("HH:mm:ss", CultureInfo.InvariantCulture) }
                .Concat(s_ParameterIDList.Select(id => values.TryGetValue(id, out value) ? value : string.Empty)).ToArray());
            File.AppendAllText(FilePath, text.ToString());
        }

        /// <summary>
        /// Adds the test's results to the log: the result under each filter condition tested, the
        /// exhaust flow element and differential pressure, and the ECM's restriction test log.
        /// </summary>
        public void WriteTestLog()
        {
            StringBuilder text = new StringBuilder();
            AppendLine(text, GetText(AftertreatmentDPFRestrictionTestString.HeaderTestStatus));
            AppendLine(text, GetText(AftertreatmentDPFRestrictionTestString.DPFBeforeCleaning), DPFBeforeCleaningLog);
            AppendLine(text, GetText(AftertreatmentDPFRestrictionTestString.DPFAfterCleaning), DPFAfterCleaningLog);
            AppendLine(text, DPFTestLogExhaustFlowElementDispName, DPFTestLogExhaustFlowElementValue, DPFTestLogExhaustFlowElementUnit);
            AppendLine(text, DPFRestrictionTestLogDeltapPressureDispName, DPFRestrictionTestLogDeltapPressureValue, DPFRestrictionTestLogDeltapPressureUnit);
            AppendLine(text, GetText(AftertreatmentDPFRestrictionTestString.headerDPFLog), AFTDPFRestrictionTestLog);
            File.AppendAllText(FilePath, text.ToString());
        }

        private static string GetText(AftertreatmentDPFRestrictionTestString text)
        {
            return Resources.GetText(text);
        }

        /// <summary>
        /// A line of comma-separated fields; a field holding a comma, quote or line break is
        /// quoted, its quotes doubled.
        /// </summary>
        private static void AppendLine(StringBuilder text, params string[] fields)
        {
            text.Append(string.Join(AftertreatmentDPFRestrictionTestConstants.Comma, fields.Select(field =>
            {
                field = field ?? string.Empty;
                if (field.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0)
                {
                    return field;
                }
                return AftertreatmentDPFRestrictionTestConstants.DoubleQuotes
                    + field.Replace(AftertreatmentDPFRestrictionTestConstants.DoubleQuotes, AftertreatmentDPFRestrictionTestConstants.DoubleQuotes + AftertreatmentDPFRestrictionTestConstants.DoubleQuotes)
                    + AftertreatmentDPFRestrictionTestConstants.DoubleQuotes;
            })));
            text.Append(AftertreatmentDPFRestrictionTestConstants.NewLine);
        }

        /// <summary>
        /// Builds the thresholds block as label;value; pairs from eighteen labels. The first
        /// listFirstCol.Count labels take their values from listFirstCol in order, and the
        /// remaining labels take values from listSecondCol starting at its index 0. Together the
        /// two lists must cover all eighteen labels, or indexing listSecondCol throws
        /// ArgumentOutOfRangeException. Example: with 5 items in listFirstCol, labels 5 to 17 read
        /// listSecondCol[0] to listSecondCol[12], so it needs at least 13 items. Items beyond the
        /// eighteenth label are never read.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetFormattedStringAFTDPFThresholds(List<string> listFirstCol, List<string> listSecondCol)
        {
            string strAFTDPF_Thresholds = "";
            // Line breaks are embedded in the labels, so the rows of the saved log follow from
            // where "\n" sits in this array. Reordering or adding labels shifts which value lands
            // after which label.
            string[] subStr =
            {
                Resources.Log_Line + "\n" + Resources.AFT_DPF_Threshold + ";",Resources.Regen_Inhibit + ";",Resources.Regen_Force + "\n" + ";",Resources.DPF_Soot + ";",
                Resources.DPF_ASH_Load + "\n" + ";",Resources.DPF_Outlet_Temp + ";",Resources.DPF_Inlet + "\n" + Resources.DPF_Pressure + ";",Resources.DPF_Outlet_Pressure + "\n" +
                ";",Resources.Soot_Load_Percentage + "\n" + ";",Resources.Filter_Aging_ASH + "\n" + ";",Resources.DPF_Inlet_Temp + ";",Resources.Distance + ";",
                Resources.Time + ";",Resources.Time_Since_Last_Regen + ";",Resources.DPF_Inlet_Flow + "\n" + ";",Resources.Exhaust_Flow_Element_Pressure + "\n" + ";",
                Resources.Delta_P + ";",Resources.Previous_Delta_P + "\n" +";"
            };

            for (int i = 0; i < subStr.Length; i++)
            {
                if (i == listFirstCol.Count + 18)
                    break;

                strAFTDPF_Thresholds = strAFTDPF_Thresholds + subStr[i];
                if (i < listFirstCol.Count)
                {
                    strAFTDPF_Thresholds = strAFTDPF_Thresholds + listFirstCol[i] + ";";
                }
                else
                {
                    // True only when listFirstCol is empty and the last label is reached. That
                    // label is then written with no value after it, so in that case listSecondCol
                    // needs only 17 items.
                    if (!(i == listFirstCol.Count + 17))
                    {
                        // Indexing into the second list restarts at 0, offset by the number of
                        // values already taken from the first list.
                        strAFTDPF_Thresholds = strAFTDPF_Thresholds + listSecondCol[i - listFirstCol.Count] + ";";
                    }
                }
            }
            return strAFTDPF_Thresholds;
        }

        /// <summary>
        /// Builds the restriction test log by writing the four labels first, in order, and then
        /// every item of list, each ending in ";". Values are not placed between the labels, so
        /// their order in list is the only thing that fixes where each one lands in the text. An
        /// empty list yields only the labels.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetFormattedString_AFT_DPF_Restriction_Test_Log(List<string> list)
        {
            string DPF_Delta_Pressure_Threshold_Log;
            string[] subStr =
            {
                Resources.Log_Line + "\n" + Resources.Engine_Hours + ";" ,Resources.Engine_Distance + ";",Resources.AFT_Engine_Serial_Number + "\n" + ";",
                Resources.Service_Last_FilterReadingsString + "\n" + ";" + "\n"  + Resources.Log_Line + "\n" + Resources.Filter_Condition + ";"
            };

            // Gives the same result as joining all of subStr. The array always has four entries,
            // so index 0 is always present.
            DPF_Delta_Pressure_Threshold_Log = subStr[0];
            for (int i = 1; i < subStr.Length; i++)
            {
                DPF_Delta_Pressure_Threshold_Log = DPF_Delta_Pressure_Threshold_Log + subStr[i];
            }
            for (int i = 0; i < list.Count; i++)
            {
                DPF_Delta_Pressure_Threshold_Log = DPF_Delta_Pressure_Threshold_Log + list[i] + ";";
            }
            return DPF_Delta_Pressure_Threshold_Log;
        }

#if DPFRESTRICTION_LEFT_OUT // written against a parameter object model (Repaired, ForcedValue, OnChangeValue, SubmitChanges, SelectableValues, UnitType, DecimalPlaces; CNLUnitTypes, SelectableValue, DeviceParameterUnitServices) and an enumerable legacy parameters collection that exist in no part; nothing calls it
        /// <summary>
        /// Turns each parameter into the display text used in the logs, one entry per parameter in
        /// collection order. Positions matter to callers that pair entries with labels by index.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<string> GetElementlist(ECMSERVICESAPILib.IParametersCollection pParams)
        {
            List<string> list = new List<string>();
            foreach (IParameter param in pParams)
            {
                // A repaired parameter reports its forced value instead of its read value.
                string value = param.Repaired ? param.ForcedValue : param.Value;

                // A pending change replaces that value unless it is null or empty. It is also
                // ignored when it contains the unselectable marker text while SubmitChanges is
                // false. In those cases the value chosen above stays.
                value = (string.IsNullOrEmpty(param.OnChangeValue) ||
                    (param.OnChangeValue.Contains(Resources.UnSelectableValueText) && !param.SubmitChanges)) ? value : param.OnChangeValue;

                switch (param.UnitType)
                {
                    case CNLUnitTypes.BOOLEAN:
                        // Only the exact, case-sensitive text "Enable" counts as true, and any
                        // other text, including "enable", gives the false form. A null value
                        // throws here.
                        if (value.Equals("Enable"))
                        {
                            value = DeviceParameterUnitServices.GetFormattedValue(true);
                        }
                        else
                        {
                            value = DeviceParameterUnitServices.GetFormattedValue(false);
                        }
                        break;
                    case CNLUnitTypes.ENUMERATION:

                        List<SelectableValue> lstselectable = param.SelectableValues;

                        // The first selectable value whose display name contains param.Value as a
                        // substring wins, and its Text replaces the value. The match is made on
                        // param.Value. If nothing matches, the value stays as chosen above.
                        foreach (SelectableValue myselectablevalue in lstselectable)
                        {
                            if (myselectablevalue.DisplayName.Contains(param.Value))
                            {
                                value = myselectablevalue.Text;
                                break;
                            }
                        }

                        break;

                    case CNLUnitTypes.PERCENTAGE:
                    case CNLUnitTypes.NUMERIC:
                        // With zero decimal places the text passes through unchanged, so "12.7"
                        // stays "12.7".
                        if (param.DecimalPlaces > 0)
                        {
                            // The text is parsed and printed with the current culture. For
                            // example, "12.3456" with DecimalPlaces 2 becomes "12.35". Text that
                            // is not a number throws FormatException.
                            value = Convert.ToDouble(value).ToString("F" + param.DecimalPlaces);
                        }
                        break;
                    default:

                        break;
                }
                list.Add(value);
            }
            return list;
        }
#endif
    }
}
