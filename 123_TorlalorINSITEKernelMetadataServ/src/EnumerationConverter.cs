/*
 * Turns text values, as they appear in metadata, into the matching enumeration members. Each
 * static method switches on the exact, case-sensitive input string. All but two of the methods
 * fall back to a default member for any unmatched value, null included; GetProtocol and
 * GetCondition throw ArgumentException instead. The methods share no state and can be called in
 * any order. The class is abstract and holds only static members, so callers use it without
 * creating an instance.
 */
using System;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.MessageLogger;
using System.Resources;
using Torlalor.INSITE.Kernel.CommunicationServices;
using System.IO;

namespace Torlalor.INSITE.Kernel.MetadataServices
{
    abstract class EnumerationConverter
    {
        /// <summary>
        /// Any string other than the two listed names yields Standard. That includes null, an empty
        /// string and differently cased text such as "security".
        /// </summary>
        public static AccessType GetAccessType(string accessTypeString)
        {
            switch (accessTypeString)
            {
                case "Security": return AccessType.Security;
                case "Configuration": return AccessType.Configuration;
                default: return AccessType.Standard;
            }
        }

        /// <summary>
        /// Only "Info", "Warn" and "Preempt" are matched. Any other value, including a misspelled
        /// one, silently becomes Conditional rather than raising an error.
        /// </summary>
        public static RuleType GetRuleType(string ruleTypeString)
        {
            switch (ruleTypeString)
            {
                case "Info": return RuleType.Info;
                case "Warn": return RuleType.Warn;
                case "Preempt": return RuleType.Preempt;
                default: return RuleType.Conditional;
            }
        }

        /// <summary>
        /// "Create" is the only string that selects Create; every other value, null included, maps
        /// to Read.
        /// </summary>
        public static NonStandardEntityUserAction GetUserAction(string userActionString)
        {
            switch (userActionString)
            {
                case "Create": return NonStandardEntityUserAction.Create;
                default: return NonStandardEntityUserAction.Read;
            }
        }

        /// <summary>
        /// "File" is the only string that selects File; every other value, null included, maps to
        /// Standard.
        /// </summary>
        public static NonStandardEntityType GetEntityType(string entityTypeString)
        {
            switch (entityTypeString)
            {
                case "File": return NonStandardEntityType.File;
                default: return NonStandardEntityType.Standard;
            }
        }

        /// <summary>
        /// No case tests for "Level2"; that string reaches the default along with any other
        /// unmatched one. For example, "Level3" and null both return Level2.
        /// </summary>
        public static GTISLevel GetGTISLevel(string gtisLevelString)
        {
            switch (gtisLevelString)
            {
                case "Level1": return GTISLevel.Level1;
                case "Level4": return GTISLevel.Level4;
                default: return GTISLevel.Level2;
            }
        }

        /// <summary>
        /// Several accepted strings contain a space, such as "Factory Password" and "Databus
        /// Monitor", while the enum members do not. Feeding an enum's ToString output back in would
        /// therefore throw for those two members.
        /// </summary>
        public static Protocol GetProtocol(string protocolString)
        {
            switch (protocolString)
            {
                case "Unknown": return Protocol.Unknown;
                case "_1939": return Protocol._1939;
                case "CAN": return Protocol.CAN;
                case "Checksum": return Protocol.Checksum;
                case "CTICAN": return Protocol.CTICAN;
                case "DigitalIO": return Protocol.DigitalIO;
                case "Factory Password": return Protocol.FactoryPassword;
                case "InductiveAnalysis": return Protocol.InductiveAnalysis;
                case "J1708": return Protocol.J1708;
                case "J2534": return Protocol.J2534;
                case "Keyword2000": return Protocol.Keyword2000;
                case "Databus Monitor": return Protocol.DatabusMonitor;
                case "ReadFlash": return Protocol.ReadFlash;
                case "ServiceTool": return Protocol.ServiceTool;
                case "Standard": return Protocol.Standard;
                // Null input also ends up here. string.Format renders a null argument as empty
                // text, so the message then shows no protocol name.
                default: throw new ArgumentException(string.Format("The protocol string {0} is not supported in the enumeration", protocolString));
            }
        }

        /// <summary>
        /// Some members are reached from two spellings: "B6" and "B6.7" both give B6_7, "ISX" and
        /// "X15" both give X15, and "ISX12" and "X12" both give X12. Some strings map to members
        /// with a different name, for example "CM800_0016" returns CM870. "QSB", "QSB4.5" and
        /// "QSB6.7" each return a distinct member.
        /// </summary>
        public static EngineType GetEngineType(string engineTypeString)
        {
            switch (engineTypeString)
            {
                case "CM900End": return EngineType.CM900End;
                case "CM900Mid": return EngineType.CM900Mid;
                case "B6": return EngineType.B6_7;
                case "B4": return EngineType.B4_5;
                case "C8": return EngineType.C8_3;
                case "ISX": return EngineType.X15;
                case "ISX12": return EngineType.X12;
                case "QSB": return EngineType.QSB;
                case "QSB4.5": return EngineType.QSB4_5;
                case "QSB6.7": return EngineType.QSB6_7;
                case "QSL": return EngineType.QSL;
                case "QSX": return EngineType.QSX;
                case "QST": return EngineType.QST;
                case "QSK": return EngineType.QSK;
                case "CM800_0016": return EngineType.CM870;
                case "CM850_0014": return EngineType.CM850_0014;
                case "CM548": return EngineType.CM548;
                case "RM950": return EngineType.RM950;
                case "B6.7": return EngineType.B6_7;
                case "B4.5": return EngineType.B4_5;
                case "C8.3": return EngineType.C8_3;
                case "X15": return EngineType.X15;
                case "X12": return EngineType.X12;
                case "L9": return EngineType.L9;
                case "ISL9": return EngineType.ISL9;
                case "ISBe": return EngineType.ISBe;
                case "ISBe4": return EngineType.ISBe4;
                case "ISB": return EngineType.ISB;
                case "ISBe-CM2358": return EngineType.ISBeCM2358;
                case "QSL9": return EngineType.QSL9;
                case "L9H": return EngineType.L9H;
                case "ISM": return EngineType.ISM;
                case "QSM": return EngineType.QSM;
                case "N2": return EngineType.N14;
                case "K19": return EngineType.K19;
                case "QSK19": return EngineType.QSK19;
                case "ISM11": return EngineType.ISM11;
                case "QSK23": return EngineType.QSK23;
                case "QSK50": return EngineType.QSK50;
                case "QSK60": return EngineType.QSK60;
                case "QSK78": return EngineType.QSK78;
                case "QSM11": return EngineType.QSM11;
                case "ISBe4_EGR": return EngineType.ISBe4_EGR;
                // Unlike GetProtocol, an unrecognised engine string does not throw. It returns
                // Unknown, so callers must check for that value themselves.
                default: return EngineType.Unknown;
            }
        }

        /// <summary>
        /// "Set" is the only string that selects Set; every other value, null included, is treated
        /// as Range.
        /// </summary>
        public static ParameterValueType GetParameterValueType(string paramValueType)
        {
            switch (paramValueType)
            {
                case "Set": return ParameterValueType.Set;
                default: return ParameterValueType.Range;
            }
        }

        /// <summary>
        /// Two labels differ from the member they return: "Engine Off" returns Off and "Engine
        /// Running" returns Running. The member names themselves, "Off" and "Running", are not
        /// accepted and throw.
        /// </summary>
        public static Condition GetCondition(string condition)
        {
            switch (condition)
            {
                case "Adjustable": return Condition.Adjustable;
                case "DigitalIO": return Condition.DigitalIO;
                case "Engine Off": return Condition.Off;
                case "Engine Running": return Condition.Running;
                case "Factory Password": return Condition.FactoryPassword;
                case "RateBased": return Condition.RateBased;
                default: throw new ArgumentException(string.Format("The condition string {0} is not supported in the enumeration", condition));

            }
        }
        /// <summary>
        /// "Partial" is the only string that selects Partial; every other value, null included,
        /// maps to Full.
        /// </summary>
        public static ConditionType GetConditionType(string conditionType)
        {
            switch (conditionType)
            {
                case "Partial": return ConditionType.Partial;
                default: return ConditionType.Full;

            }
        }
    }
}
