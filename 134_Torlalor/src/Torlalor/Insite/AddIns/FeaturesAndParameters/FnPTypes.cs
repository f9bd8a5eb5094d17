using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Interfaces;

// The model imports these namespaces, which no part declares and from which it uses nothing
// beyond the types below: declared so that its imports stand.
namespace Torlalor.INSITE.CNL.Logging { }
namespace Torlalor.INSITE.CNL.Exceptions { }
namespace Torlalor.INSITE.CNL.Factory.ClientDataOM { }
namespace Torlalor.INSITE.CNL.Factory.ClientDataOM.Interfaces { }
namespace Torlalor.Insite.AddIns.FeaturesAndParameters.Model.DataManager { }
namespace Torlalor.Insite.AddIns.FeaturesAndParameters.Model.Configs { }

namespace Torlalor.INSITE.Kernel.ECMServicesAPI.Interfaces
{
    using Torlalor.Insite.AddIns.FeaturesAndParameters;

    /// <summary>
    /// The ECM's permission to modify: validated, and the password level it was given at.
    /// </summary>
    public interface ISequrityAuthorizationToken
    {
        bool IsValidated { get; }

        ECMPasswordType PasswordLevel { get; }
    }
}

namespace Torlalor.INSITE.Kernel.RequirementID
{
    /// <summary>
    /// Names a GTIS requirement id by the key its parameters carry in a table's value map.
    /// </summary>
    public interface IGTISRequirementID
    {
        string IDtoString(uint id);
    }
}

namespace INFOSERVICEAPILib
{
    /// <summary>
    /// The product communication link of a PC connection: its resources by name.
    /// </summary>
    public interface IFdu
    {
        InfoResources Resources { get; }
    }

    public interface InfoResources
    {
        Resource this[string name] { get; }
    }

    public interface Resource
    {
        InfoItems Items { get; }
    }

    public interface InfoItems
    {
        InfoItem this[string name] { get; }
    }

    public interface InfoItem
    {
        object GetValue();
    }
}

namespace Torlalor.Insite.AddIns.FeaturesAndParameters
{
    /// <summary>
    /// The limits of a parameter as its tool tip shows them.
    /// </summary>
    public struct LimitsTooltipInfo
    {
        public string MinValue;
        public string MaxValue;
    }

    /// <summary>
    /// The lock state of an element as its tool tip shows it.
    /// </summary>
    public struct LockStateTooltipInfo
    {
        public bool Locked;
        public string Reason;
    }

    /// <summary>
    /// The add-in's texts, from FeaturesAndParametersResources.resx; a key with no text comes back
    /// as itself.
    /// </summary>
    public static class AddInLocalizer
    {
        private static readonly ResourceManager resources = new ResourceManager("Torlalor.Insite.AddIns.FeaturesAndParameters.FeaturesAndParametersResources", typeof(AddInLocalizer).Assembly);

        public static string GetString(string key)
        {
            string text = null;
            try
            {
                text = resources.GetString(key, CultureInfo.CurrentUICulture);
            }
            catch (MissingManifestResourceException)
            {
            }
            return text ?? key;
        }
    }

    /// <summary>
    /// The add-in's texts with their arguments put in.
    /// </summary>
    public static class StringUtil
    {
        public static string GetString(string key, params object[] args)
        {
            string text = AddInLocalizer.GetString(key);
            return args.Length == 0 ? text : string.Format(CultureInfo.CurrentCulture, text, args);
        }
    }

    /// <summary>
    /// The members of the data object model that the presenters walk and that its interfaces
    /// name otherwise: the collections sorted by id, a module's features, a feature's sub-features
    /// and parameters. The model holds no cross-module features and no system parameters.
    /// </summary>
    public static class FnPDataOMExtensions
    {
        extension(IFeaturesAndParametersDataOM dataOM)
        {
            public IFeatures CrossModuleFeatures => new Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Features();

            public IParameters SystemParameters => new Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Parameters(0);
        }

        extension(IModules modules)
        {
            public SortedList<int, IModule> SortedModules
            {
                get
                {
                    var sorted = new SortedList<int, IModule>();
                    for (int index = 0; index < modules.Count; index++)
                    {
                        sorted[modules[index].Id] = modules[index];
                    }
                    return sorted;
                }
            }
        }

        extension(IModule module)
        {
            public IFeatures ModuleFeatures => module.Features;
        }

        extension(IFeatures features)
        {
            public SortedList<int, IFeature> SortedFeatures
            {
                get
                {
                    var sorted = new SortedList<int, IFeature>();
                    for (int index = 0; index < features.Count; index++)
                    {
                        sorted[features[index].Id] = features[index];
                    }
                    return sorted;
                }
            }
        }

        extension(IFeature feature)
        {
            public ISubFeatures ModuleSubFeatures => feature.SubFeatures;

            /// <summary>
            /// A feature's parameters are those of its sub-features: it holds none itself.
            /// </summary>
            public IParameters ParameterCtrl => new Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Parameters(feature.ModuleId);
        }

        extension(ISubFeatures subFeatures)
        {
            public SortedList<int, ISubFeature> SortedSubFeatures
            {
                get
                {
                    var sorted = new SortedList<int, ISubFeature>();
                    for (int index = 0; index < subFeatures.Count; index++)
                    {
                        sorted[subFeatures[index].Id] = subFeatures[index];
                    }
                    return sorted;
                }
            }
        }

        extension(ISubFeature subFeature)
        {
            public ISubFeatures ModuleSubFeatures => subFeature.SubFeatures;

            public IParameters ParameterCtrl => subFeature.Parameters;
        }

        extension(IParameters parameters)
        {
            public SortedList<int, IParameter> SortedParameters
            {
                get
                {
                    var sorted = new SortedList<int, IParameter>();
                    for (int index = 0; index < parameters.Count; index++)
                    {
                        sorted[parameters[index].Id] = parameters[index];
                    }
                    return sorted;
                }
            }
        }

        extension(IFeaturesAndParametersDataOM dataOM)
        {
            /// <summary>
            /// Lets go of the model's features and the providers they read through.
            /// </summary>
            public void ClearFeatures()
            {
                (dataOM as IDisposable)?.Dispose();
            }
        }

        /// <summary>
        /// The modules the model tells apart by id: the ECM, the transmission, the aftertreatment.
        /// </summary>
        extension(Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums.FeatureIdentifier)
        {
            public static Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums.FeatureIdentifier ECM => (Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums.FeatureIdentifier)1;

            public static Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums.FeatureIdentifier Transmission => (Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums.FeatureIdentifier)2;

            public static Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums.FeatureIdentifier Aftertreatment => (Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Enums.FeatureIdentifier)3;
        }

        extension(IFnPElement element)
        {
            /// <summary>
            /// An element the ECM lets be read is shown to the user.
            /// </summary>
            public bool IsVisible => !element.ReadBlocked;

            /// <summary>
            /// The element's feature as the model asks it for its detect type: the module it
            /// belongs to, by the id the model tells modules apart with.
            /// </summary>
            public Torlalor.Insite.AddIns.FeaturesAndParameters.Model.IFnPFeature Feature => new Torlalor.Insite.AddIns.FeaturesAndParameters.Model.ModuleFeature(element.ModuleId);

            /// <summary>
            /// Why the element is disabled: the ECM blocks its reading; null when it is enabled.
            /// </summary>
            public string DisabledReason => element.ReadBlocked ? AddInLocalizer.GetString("ReadBlocked") : null;
        }
    }
}

namespace Torlalor.Insite.AddIns.FeaturesAndParameters.Model
{
    using Torlalor.INSITE.Kernel.ECMServicesAPI.Interfaces;

    /// <summary>
    /// The connections of the shell's kernel as the model asks them for the connection type,
    /// password levels, customer and lock. The host's kernel (ECMServices) is no such object, so
    /// the model reads it as having none: no password level, idle, no OEM levels.
    /// </summary>
    public interface IConnections
    {
        IConnectionsLock CommunicationsLock { get; }

        int ConnectionType { get; }

        int PasswordLevel { get; }

        int PC_PasswordLevel { get; }

        object ProductCommLink { get; }

        object CurrentConnection { get; }

        ISequrityAuthorizationToken ModificationPermissionToken { get; }

        ECMSERVICESAPILib.ConnectionTypesEnum GetConnectionType(ConnectionsEnum connection);

        OEMCustomer GetCustomerInformation(ConnectionsEnum connection);
    }

    /// <summary>
    /// The communications lock, which also tells whether the connection is alive.
    /// </summary>
    public interface IConnectionsLock : ECMSERVICESAPILib.ICommunicationsLock
    {
        bool isConnectionAlive();
    }

    public enum ConnectionsEnum
    {
        NoConnection,
        Connection1,
        Connection2,
        Connection3
    }

    public enum EngineTypes
    {
        ILE_EDC7
    }

    /// <summary>
    /// The customer of the connection and the GTIS levels it holds.
    /// </summary>
    public class OEMCustomer
    {
        public GTISLevels GTISLevels { get; set; } = new GTISLevels();
    }

    public class GTISLevels
    {
        public bool IsOEMLevelPresent { get; set; }

        public bool IsOEM2LevelPresent { get; set; }

        public bool GHGIdleShutdown { get; set; }

        public bool GHGVehicleSpeedLimiter { get; set; }

        public bool GHGPowertrain { get; set; }

        public bool GHGLowIdle { get; set; }
    }

    /// <summary>
    /// A table of parameter values (rows of cells).
    /// </summary>
    public interface IFnPDoubleMatrix
    {
        IList<IFnPElement> this[int row] { get; }
    }

    /// <summary>
    /// A feature element with the detect type of its module.
    /// </summary>
    public interface IFnPFeature
    {
        int DetectType { get; }
    }

    internal sealed class ModuleFeature : IFnPFeature
    {
        public ModuleFeature(int detectType)
        {
            DetectType = detectType;
        }

        public int DetectType { get; }
    }

    /// <summary>
    /// The model's resources: GTIS requirement ids and the texts the print compares values with.
    /// </summary>
    public static class Resources
    {
        public static string Region_AS => AddInLocalizer.GetString("Region_AS");

        public static string Not_Applicable => AddInLocalizer.GetString("Not_Applicable");

        public static Torlalor.INSITE.Kernel.RequirementID.IGTISRequirementID GetGTISRequirementIDResource()
        {
            return new GTISRequirementID();
        }

        private sealed class GTISRequirementID : Torlalor.INSITE.Kernel.RequirementID.IGTISRequirementID
        {
            public string IDtoString(uint id)
            {
                return id.ToString(CultureInfo.InvariantCulture);
            }
        }
    }

    /// <summary>
    /// The model's conversions and the data object model it finds elements in.
    /// </summary>
    public static class Helper
    {
        public const uint UintMax = uint.MaxValue;

        /// <summary>
        /// The data object model of the open page, in which elements are found by id.
        /// </summary>
        internal static IFeaturesAndParametersDataOM DataOM { get; set; }

        public static ECMPasswordType ConvertToECMPasswordLevel(int level)
        {
            return Enum.IsDefined(typeof(ECMPasswordType), level) ? (ECMPasswordType)level : ECMPasswordType.None;
        }

        public static EngineType ConvertToEngineType(EngineTypes engineType)
        {
            return engineType == EngineTypes.ILE_EDC7 ? EngineType.Automotive : EngineType.None;
        }

        public static double ConvertFnPDatatoRawValue(IFnPElement element)
        {
            return double.Parse(element.RawValue ?? element.Value, CultureInfo.InvariantCulture);
        }

        public static IFnPElement GetFnPElement(int parameterId)
        {
            if (DataOM == null)
            {
                return null;
            }
            for (int index = 0; index < DataOM.Modules.Count; index++)
            {
                IFnPElement element = DataOM.FindFnPElement(DataOM.Modules[index].Id, parameterId);
                if (element != null)
                {
                    return element;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Sends a map of modules' values to the ECM.
    /// </summary>
    public interface ISendToECM
    {
        void CheckRulesAndSend(Dictionary<int, Dictionary<string, object>> moduleIdMap);

        Dictionary<int, List<string>> SendAndRetrieveWarnings(Dictionary<int, Dictionary<string, object>> moduleIdMap);
    }

    /// <summary>
    /// Makes the sender of the open page's data object model.
    /// </summary>
    public static class SendToECMFactory
    {
        public static ISendToECM CreateInstance()
        {
            return new SendToECM(Helper.DataOM);
        }

        /// <summary>
        /// Writes each module's values through the data object model; the ids the ECM does not
        /// take come back as the module's warnings.
        /// </summary>
        private sealed class SendToECM : ISendToECM
        {
            private readonly IFeaturesAndParametersDataOM dataOM;

            public SendToECM(IFeaturesAndParametersDataOM dataOM)
            {
                this.dataOM = dataOM;
            }

            public void CheckRulesAndSend(Dictionary<int, Dictionary<string, object>> moduleIdMap)
            {
                SendAndRetrieveWarnings(moduleIdMap);
            }

            public Dictionary<int, List<string>> SendAndRetrieveWarnings(Dictionary<int, Dictionary<string, object>> moduleIdMap)
            {
                var warnings = new Dictionary<int, List<string>>();
                foreach (KeyValuePair<int, Dictionary<string, object>> module in moduleIdMap)
                {
                    var refused = new List<string>(dataOM.PerformWrite(module.Key, new Dictionary<string, object>(module.Value)));
                    if (refused.Count > 0)
                    {
                        warnings[module.Key] = refused;
                    }
                }
                return warnings;
            }
        }
    }
}
