#region Using

using System.Collections.Generic;
using System.Linq;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.MetadataServices;
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.Kernel.MetadataServices.DataObjects;
using Torlalor.INSITE.Kernel.INSITEImageReader.INSITEReader;

#endregion

namespace Torlalor.INSITE.Kernel.EvaluatorServices
{
    /// <summary>
    /// All members are static. The service properties must be assigned before any method runs, or
    /// the lookups below dereference null.
    /// </summary>
    internal abstract class Utilities
    {
        #region Fields

        private static IDataServices _dataServices;
        private static IConfigMetadataProvider _configMetadata;
        private static IMetadataServices _metadataservices;
        private static IParameterMetadataProvider _parameterMetadata;
        private static IConnections _connections;
        private static IParameterFactory _parameterFactory;

        #endregion


        #region Public stuff
        public static IParameterFactory ParameterFactory
        {
            get { return _parameterFactory; }
            set { _parameterFactory = value; }
        }

        public static IDataServices DataServices
        {
            get { return _dataServices; }
            set { _dataServices = value; }
        }

        public static IConfigMetadataProvider ConfigMetadataProvider
        {
            get { return _configMetadata; }
            set { _configMetadata = value; }
        }

        public static IMetadataServices MetadataServices
        {
            get { return _metadataservices; }
            set { _metadataservices = value; }
        }

        public static IParameterMetadataProvider ParameterMetadataProvider
        {
            get { return _parameterMetadata; }
            set { _parameterMetadata = value; }
        }

        public static IConnections Connections
        {
            get { return _connections; }
            set { _connections = value; }
        }

        public static bool IsTorlalorECU(int connectionId, int sourceAddress)
        {
            // Detection probes the controller address of the connection's device.
            IDevice device = Utilities.Connections[connectionId].ChannelBus.Device;

            int detection = GetDetectType(connectionId, device.SourceAddressOfController);
            // True only when the ECM flag is absent from the still-undetected bits GetDetectType returns.
            if ((detection & (int)DetectType.AFC_DETECT_ECM) == 0) return true;

            return false;
        }

        #region Discover Torlalor
        /// <summary>
        /// Used to get protocol capable of detection .
        /// </summary>
        public static int GetDetectType(IConnection connection, int sourceAddress)
        {
            int detectable = 0;
            IDevice device = connection.ChannelBus.Device;
            IDataServices dataService = DataServices;
            // J1939 over Ethernet probes only the combined J1939/DoD flag. Every other connection
            // type starts with four separate protocol flags.
            if (connection.ConnectionType == ConnectionType.J1939Ethernet)
            {
                detectable = (int)DetectType.AFC_DETECT_J1939_DOD;
            }
            else
            { 
                detectable = (int)(DetectType.AFC_DETECT_J1939 
                                            | DetectType.AFC_DETECT_DOD
                                            | DetectType.AFC_DETECT_ISO
                                            | DetectType.AFC_DETECT_KWP);
            }
            
            // There are at most 10 Detect calls. The loop also stops early once no flags remain to
            // probe.
            int retry = 10;
            while ((detectable > 0) && retry-- > 0)
            {
                //Don't go thru all possibilities at once...use a timeout
                int thisTry = ((detectable & ~(int)DetectType.AFC_DETECT_ECM) > 0) ?
                    //its not the ECM, hurry up and try something else
                    (int)(DetectProtocol.General_Timeout / 4) :
                    //weaker chance that this is an ECM, try longer
                    (int)DetectProtocol.General_Timeout;

                //cutting off P1939 responses
                if (detectable == (int)DetectType.AFC_DETECT_J1939_DOD) thisTry = 500;

                // Masking with detectable keeps stray bits in the reply from clearing flags that
                // were not probed for.
                int detect = (int)(dataService.Detect(connection.ConnectionId, sourceAddress, detectable, thisTry) & detectable);

                //remove capability from the data needed to look for in the future
                detectable &= ~detect;

                //if we already know its torlalor, leave
                if ((detect & (int)DetectType.AFC_DETECT_ECM) == (int)DetectType.AFC_DETECT_ECM)
                {
                    break;
                }

            }
            // The result is the set of flags still undetected, not the ones found.
            return detectable;

        }

        public static int GetDetectType(int connectionId, int sourceAddress)
        {
            // Connections must hold an entry for connectionId.
            return GetDetectType(Utilities.Connections[connectionId], sourceAddress);
        }
        #endregion
        #endregion       

        #region parameter object

        public static object GetParameterObject(int parameterId, IConnection connection, int sourceAddress, out Protocol protocol)
        {
            // The device protocol is the base. ISO15765 is OR-ed in only for controllers that
            // IsTorlalorECU accepts.
            protocol = connection.ChannelBus.Device.Protocol;

            if (Utilities.IsTorlalorECU(connection.ConnectionId, sourceAddress))
            {
                protocol = protocol | connection.ISO15765Protocol;
            }


            // Get the Parameter metadata representing the instrument cluster
            int isID = (ParameterDefinitions.MIN_INSTRUMENT_CLUSTER_NID) + connection.ConnectionId;

            IParameter isParameter = Utilities.ParameterFactory.CreateParameter(isID);

            // Add the Instrument cluster to the TableBag structure.
            isParameter.ParameterValue = Utilities.ParameterFactory.CreateParameterValue(connection.ConnectionId, protocol);

            // Add the Parameter value for instrument cluster for caching and to be able to update cache
            Utilities.DataServices.UpdateCache(new List<IParameter>() { isParameter }, sourceAddress, 0);

            return isParameter;
        }
        #endregion parameter object

        public static void GetEnableHierarchyForParameter(int TIsId, ref Dictionary<string, int> enableParametersToTISId, ref Dictionary<string, int> userSelectableToTISId)
        {
        }
    }

}
