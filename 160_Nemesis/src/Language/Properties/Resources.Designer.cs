namespace Language.Properties
{
    using System;

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources
    {

        /// <summary>
        /// Created on the first ResourceManager read and reused by every later lookup, so all
        /// properties share one manager and its cache of loaded resource sets.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Stays null until Culture is set. While it is null, GetString uses the thread's current
        /// UI culture for each lookup.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // The manager is built only on first use. Reading ResourceManager before any text
                // is needed costs one construction and nothing more.
                if (resourceMan == null)
                {
                    // The base name must match the embedded resource name in this assembly
                    // exactly. If it does not, the first GetString call throws
                    // MissingManifestResourceException rather than returning null.
                    resourceMan = new global::System.Resources.ResourceManager("jmdH2BCbthyNxK95fr.oeO6Crr2Kyl9JV7Nku", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Setting this changes the language of every property below at once, for all threads,
        /// because they all pass this one static field to GetString. Setting it back to null
        /// restores per-thread culture lookup.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return resourceCulture;
            }

            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                // No check is made here. Any CultureInfo is accepted, and a culture with no
                // satellite resources falls back to the neutral table.
                resourceCulture = value;
            }
        }

        /// <summary>
        /// Every text property follows this same pattern. The integer is passed to
        /// mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG, and its result is used as the resource
        /// key. Changing the number changes which entry is read. GetString returns null when no
        /// culture in the fallback chain holds that key, so callers can receive null instead of
        /// text.
        /// </summary>
        internal static string Activate
        {
            // The key is produced on every call rather than stored, so each read runs q3vfdTWnG
            // again and then the manager lookup.
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(0), resourceCulture); }
        }

        /// <summary>
        /// The integers passed across these properties are all different and grow from one property
        /// to the next. Giving two properties the same number would make them return the same text.
        /// </summary>
        internal static string Add
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(20), resourceCulture); }
        }

        internal static string Address
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(30), resourceCulture); }
        }

        internal static string AddressSize
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(48), resourceCulture); }
        }

        internal static string AlwaysSendResponse
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(74), resourceCulture); }
        }

        internal static string Application
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(114), resourceCulture); }
        }

        internal static string ApplicationNms
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(140), resourceCulture); }
        }

        internal static string Argument
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(172), resourceCulture); }
        }

        internal static string Boot
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(192), resourceCulture); }
        }

        internal static string BootNms
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(204), resourceCulture); }
        }

        internal static string BroadcastTask
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(222), resourceCulture); }
        }

        internal static string ByteOrder
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(252), resourceCulture); }
        }

        internal static string CalFile
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(274), resourceCulture); }
        }

        internal static string Cancel
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(292), resourceCulture); }
        }

        internal static string CbfFile
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(308), resourceCulture); }
        }

        internal static string Configuration
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(326), resourceCulture); }
        }

        /// <summary>
        /// This and the next property are read through separate keys. A dialog that needs both
        /// texts performs two lookups, and either one can come back null on its own.
        /// </summary>
        internal static string ConfirmRemoveParameter
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(356), resourceCulture); }
        }

        internal static string ConfirmRemoveParameterDialog
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(404), resourceCulture); }
        }

        /// <summary>
        /// The texts for returning a licence, here and in ReturnLicenseConfirmDialog, are
        /// independent entries. Translating one does not translate the other.
        /// </summary>
        internal static string ConfirmReturnLicense
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(464), resourceCulture); }
        }

        internal static string ConnectionType
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(508), resourceCulture); }
        }

        internal static string Count
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(540), resourceCulture); }
        }

        internal static string Create
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(554), resourceCulture); }
        }

        internal static string CurrentActivationID
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(570), resourceCulture); }
        }

        internal static string CurrValue
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(612), resourceCulture); }
        }

        internal static string CustomResponses
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(634), resourceCulture); }
        }

        internal static string CycleTime
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(668), resourceCulture); }
        }

        internal static string Data
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(690), resourceCulture); }
        }

        internal static string DataLength
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(702), resourceCulture); }
        }

        /// <summary>
        /// A localized value here is returned exactly as stored. Nothing in this class adds or
        /// strips a prefix; ZeroX is a separate entry.
        /// </summary>
        internal static string DefaultHexValue
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(726), resourceCulture); }
        }

        internal static string Delay
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(760), resourceCulture); }
        }

        internal static string DeleteDevice
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(774), resourceCulture); }
        }

        internal static string Description
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(802), resourceCulture); }
        }

        internal static string DeviceAddr
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(828), resourceCulture); }
        }

        internal static string DeviceConfiguration
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(852), resourceCulture); }
        }

        internal static string DeviceID
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(894), resourceCulture); }
        }

        internal static string DlaDevice
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(914), resourceCulture); }
        }

        internal static string DlaVendor
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(936), resourceCulture); }
        }

        internal static string DstAddr
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(958), resourceCulture); }
        }

        internal static string Error
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(976), resourceCulture); }
        }

        internal static string ErrorCode
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(990), resourceCulture); }
        }

        internal static string Event
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(1012), resourceCulture); }
        }

        internal static string EventID
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(1026), resourceCulture); }
        }

        internal static string EventName
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(1044), resourceCulture); }
        }

        internal static string EventType
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(1066), resourceCulture); }
        }

        internal static string ExecuteService
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(1088), resourceCulture); }
        }

        internal static string ExpirationDate
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(1120), resourceCulture); }
        }

        internal static string FilterBy
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(1152), resourceCulture); }
        }

        internal static string FulfillmentID
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(1172), resourceCulture); }
        }

        internal static string GTIS4Download
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(1202), resourceCulture); }
        }

        internal static string Id
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(1232), resourceCulture); }
        }

        internal static string IdAddr
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(1240), resourceCulture); }
        }

        internal static string IncomingRequests
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(1256), resourceCulture); }
        }

        internal static string J1939Name
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(1292), resourceCulture); }
        }

        /// <summary>
        /// A tooltip text kept apart from J1939Name, so a label and its tooltip can be translated
        /// separately.
        /// </summary>
        internal static string J1939NameToolTipString
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(1314), resourceCulture); }
        }

        internal static string Length
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(1362), resourceCulture); }
        }

        internal static string LengthSize
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(1378), resourceCulture); }
        }

        internal static string Mode
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(1402), resourceCulture); }
        }

        internal static string Modify
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(1414), resourceCulture); }
        }

        internal static string Name
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(1430), resourceCulture); }
        }

        internal static string NemesisLicense
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(1442), resourceCulture); }
        }

        internal static string NewActivationID
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(1474), resourceCulture); }
        }

        internal static string NoResponseForEventError
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(1508), resourceCulture); }
        }

        internal static string NotAvailable
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(1558), resourceCulture); }
        }

        internal static string NTN
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(1586), resourceCulture); }
        }

        internal static string Offset
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(1596), resourceCulture); }
        }

        internal static string OK
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(1612), resourceCulture); }
        }

        internal static string ParameterAddress
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(1620), resourceCulture); }
        }

        internal static string ParameterEditor
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(1656), resourceCulture); }
        }

        /// <summary>
        /// The two ParameterEditor message properties are separate keys and can differ per culture.
        /// </summary>
        internal static string ParameterEditorMessageString
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(1690), resourceCulture); }
        }

        internal static string ParameterEditorOffsetMessage
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(1750), resourceCulture); }
        }

        internal static string ParameterNamingTableName
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(1810), resourceCulture); }
        }

        internal static string ParameterNamingTableOffset
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(1862), resourceCulture); }
        }

        internal static string ParamId
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(1918), resourceCulture); }
        }

        internal static string ParamName
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(1936), resourceCulture); }
        }

        internal static string PGNId
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(1958), resourceCulture); }
        }

        internal static string ReadByAddress
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(1972), resourceCulture); }
        }

        internal static string ReadById
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(2002), resourceCulture); }
        }

        internal static string ReadByName
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(2022), resourceCulture); }
        }

        internal static string ReadParameterAddress
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(2046), resourceCulture); }
        }

        internal static string ReceivedPGN
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(2090), resourceCulture); }
        }

        internal static string Refresh
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(2116), resourceCulture); }
        }

        internal static string Remove
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(2134), resourceCulture); }
        }

        internal static string RepeatCount
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(2150), resourceCulture); }
        }

        internal static string RequestPGN
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(2176), resourceCulture); }
        }

        internal static string RespError
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(2200), resourceCulture); }
        }

        internal static string Response
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(2222), resourceCulture); }
        }

        internal static string ResponseList
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(2242), resourceCulture); }
        }

        internal static string ResponseName
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(2270), resourceCulture); }
        }

        internal static string Responses
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(2298), resourceCulture); }
        }

        internal static string Return
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(2320), resourceCulture); }
        }

        internal static string ReturnLicenseConfirmDialog
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(2336), resourceCulture); }
        }

        internal static string RqstType
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(2392), resourceCulture); }
        }

        internal static string RspType
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(2412), resourceCulture); }
        }

        internal static string ServiceID
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(2430), resourceCulture); }
        }

        internal static string SimProtocol
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(2452), resourceCulture); }
        }

        internal static string Source
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(2478), resourceCulture); }
        }

        internal static string SrcAddr
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(2494), resourceCulture); }
        }

        internal static string StartSimulation
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(2512), resourceCulture); }
        }

        internal static string StartStop
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(2546), resourceCulture); }
        }

        internal static string StartupEvent
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(2568), resourceCulture); }
        }

        internal static string Status
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(2596), resourceCulture); }
        }

        internal static string StopSimulation
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(2612), resourceCulture); }
        }

        /// <summary>
        /// Looked up the same way as the others, through its own number.
        /// </summary>
        internal static string String1
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(2644), resourceCulture); }
        }

        internal static string Timestamp
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(2662), resourceCulture); }
        }

        internal static string Transmission
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(2684), resourceCulture); }
        }

        internal static string Type
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(2712), resourceCulture); }
        }

        internal static string Value
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(2724), resourceCulture); }
        }

        internal static string ValueType
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(2738), resourceCulture); }
        }

        internal static string WriteByAddress
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(2760), resourceCulture); }
        }

        internal static string WriteById
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(2792), resourceCulture); }
        }

        internal static string WriteByName
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(2814), resourceCulture); }
        }

        /// <summary>
        /// Like every property here, this returns whatever the current culture's table holds for
        /// the key, or null if no table in the fallback chain has it.
        /// </summary>
        internal static string ZeroX
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ResourceManager.GetString(global::mWL3XZqkSf3vdTWnGk.cfBsW4euObyLv2byHB.q3vfdTWnG(2840), resourceCulture); }
        }
    }
}
