/*
 * Holds one lookup table that turns short token strings into longer, space-separated parameter
 * names. The table is a static Dictionary filled by a collection initializer the first time the
 * class is touched, so it is complete before any read and needs no setup call. Lookups use the
 * default ordinal, case-sensitive string comparer, so "activedpf" does not find the "ActiveDPF"
 * entry. Several tokens share one parameter name, so the table can be read from token to name but
 * not back again.
 */
namespace Torlalor.INSITE.Kernel.Image
{
    using System.Collections.Generic;


    /// <summary>
    /// The class has no instance members, and everything lives in the static field below. Enable
    /// and Disable pairs share one value: "PostChkEnable" and "PostChkDisable" both yield "Filt
    /// PostChk Enable", and "RemoteInitiateEnable" and "RemoteInitiateDisable" both yield "Active
    /// RemoteInitiateEnable". For these pairs the direction is carried only by the key. Inverting
    /// the table with ToDictionary keyed on the values would throw on those repeats.
    /// </summary>
    public class TemplateBackwardCompatibilityConstants
    {
        /// <summary>
        /// Each brace pair is passed to Dictionary.Add. A repeated key throws ArgumentException
        /// while the type initializes, which shows up as TypeInitializationException on the first
        /// use of the class. Repeated values are allowed: "EnterPasDPF" and "EnterPassiveDPF" both
        /// give "Enter Passive DPF Reg". Prev tokens map to "Start" names and Next tokens to "Stop"
        /// names, so "DPF1RestPrev" gives "Start DPF1 Rest". Values are kept character for
        /// character, spaces and hyphens included. The indexer throws KeyNotFoundException on an
        /// absent key and ArgumentNullException on null, while TryGetValue returns false for an
        /// absent key.
        /// </summary>
        public static Dictionary<string, string> LogicalTokenToParameterMapping = new Dictionary<string, string> { { "APInductionArtOnly",       "Filt APArt" },
                                                                                                                     { "APInductionOnly",          "Filt APInd" },
                                                                                                                     { "ActiveDPF",                "Active DPF" },
                                                                                                                     { "AutoRefuelEnable",         "Active AutoRefuelEnable" },
                                                                                                                     { "CheckForResetAction",      "Filt Reset Action" },
                                                                                                                     { "CheckForResetModeDisable", "Filt Reset Mode Present (Disable)" },
                                                                                                                     { "CheckForResetModeEnable",  "Filt Reset Mode Present (Enable)" },
                                                                                                                     { "DPF1RestPrev",             "Start DPF1 Rest" },
                                                                                                                     { "DPF2RestPrev",             "Start DPF2 Rest" },
                                                                                                                     { "DPF1RestNext",             "Stop DPF1 Rest" },
                                                                                                                     { "DPF2RestNext",             "Stop DPF2 Rest" },
                                                                                                                     { "EnterActDPF",              "Enter Active DPF Reg" },
                                                                                                                     { "EnterPasDPF",              "Enter Passive DPF Reg" },
                                                                                                                     { "EnterPassiveDPF",          "Enter Passive DPF Reg" },
                                                                                                                     { "ExitActDPF",               "Exit Active DPF Reg" },
                                                                                                                     { "ExitPasDPF",               "Exit Passive DPF Reg" },
                                                                                                                     { "GetDPFSLCO",               "DPF Elec Share Mgmt" },
                                                                                                                     { "InProcess",                "Filt InProc" },
                                                                                                                     { "InhibitActiveSwitch",      "Inhibit Active Switch" },
                                                                                                                     { "InhibitPassiveSwitch",     "Inhibit Passive Switch" },
                                                                                                                     { "InittiateDPFReq",          "Initiate DPF Request" },
                                                                                                                     { "InducementInAction",       "Filt Inducement " },
                                                                                                                     { "ModeEnableCheck",          "Filt Mode Present (Enable)" },
                                                                                                                     { "ModeDisableCheck",         "Filt Mode Present (Disable)" },
                                                                                                                     { "PassiveInduceBeep",        "Passive Induce Beep" },
                                                                                                                     { "PassiveDPF",               "Passive DPF" },
                                                                                                                     { "PostChkEnable",            "Filt PostChk Enable" },
                                                                                                                     { "PostChkDisable",           "Filt PostChk Enable" },
                                                                                                                     { "PutDPFSLCO",               "DPF Elec Share Mgmt" },
                                                                                                                     { "RemoteInitiateEnable",     "Active RemoteInitiateEnable" },
                                                                                                                     { "RemoteInitiateDisable",    "Active RemoteInitiateEnable" },
                                                                                                                     { "RequestDPFRest",           "Request DPF Rest" },
                                                                                                                     { "SootDepositEnable",        "Filt-Soot Deposit Enable" },
                                                                                                                     { "SootDepositDisable",       "Filt-Soot Deposit Enable" },
                                                                                                                     { "StartActiveBeep",          "Start Active Beep" },
                                                                                                                     { "StartInduceBeep",          "Start Induce Beep" } };
    }
}
