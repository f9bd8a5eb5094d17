using System;
using System.Collections.Generic;
using System.Globalization;
using ECMServicesAdapter.DataServicesAdapters;
using ECMSERVICESAPILib;
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.DutyCycleMonitorVer1
{
    /// <summary>
    /// The piece of <see cref="DutyCycleMonitorVer1Model"/> that its members name and the part
    /// does not hold: the ECM's ids and reads. The part names no ids: they take its range
    /// 0x0063nnnn.
    /// </summary>
    public partial class DutyCycleMonitorVer1Model
    {
        /// <summary>
        /// The ECM's array of the maps' active regions (its table 0x0063, an element a map).
        /// </summary>
        private const int ActiveRegionsArray = 0x0063;

        private const int FeatureStatusParameter = 0x00630501;

        /// <summary>
        /// The map (DM02) reset operation and its input, the map type selected.
        /// </summary>
        private const int MapResetOperation = 0x00630601;
        private const int MapTypeParameter = 0x00630502;

        private IECU ECU
        {
            get { return ECMServices.Connections.Get(ConnectionId).Systems[0].GetECU(ModuleId); }
        }

        /// <summary>
        /// The values of the parameters from firstId on, up to the first the ECM does not give
        /// (as the kernel reads an array); a Core1 ECM's as its data plate items. Null, and
        /// FailedToReadParameterData raised, when it gives none.
        /// </summary>
        private List<string> ReadItems(string firstId, bool dataPlate)
        {
            List<string> values = new List<string>();
            try
            {
                IConnection connection = ECMServices.Connections.Get(ConnectionId);
                IReader reader = ((ICommunicationServices)ECMServices.CommunicationServices).Connector.GetReader(ConnectionId);
                Protocol protocol = ParameterFactory.GetProtocol(connection);
                for (int id = int.Parse(firstId, CultureInfo.InvariantCulture); ; id++)
                {
                    IParameterValue value = dataPlate ? reader.GetDataPlateParameterValue(id, ECU.SourceAddress, protocol)
                        : reader.GetParameterValue(id, ECU.SourceAddress, protocol);
                    if (value.ReadStatus != ECMServicesErrorCodes.NoError)
                    {
                        break;
                    }
                    values.Add(value.Value);
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            if (values.Count == 0)
            {
                HandleError(FeatureError.FailedToReadParameterData);
                return null;
            }
            return values;
        }

        /// <summary>
        /// Each region's time as a percentage of the total time (one decimal); null when either
        /// was not read.
        /// </summary>
        private static List<string> ToPercentages(List<string> times, List<string> totalTime)
        {
            if (times == null || totalTime == null)
            {
                return null;
            }
            double total = double.Parse(totalTime[0], CultureInfo.InvariantCulture);
            return times.ConvertAll(time => (total > 0 ? double.Parse(time, CultureInfo.InvariantCulture) * 100 / total : 0).ToString("0.0", CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The ECM's array of active regions, an element a map, as the ECM services API's
        /// collection; null when the ECM does not give it.
        /// </summary>
        private IParametersCollection ReadActiveRegions()
        {
            List<string> regions = ReadItems(((ActiveRegionsArray << 16) + 1).ToString(CultureInfo.InvariantCulture), false);
            if (regions == null)
            {
                return null;
            }
            ActiveRegionsCollection collection = new ActiveRegionsCollection();
            foreach (string region in regions)
            {
                collection.Add(new ParametersAdapter { new ParameterAdapter(null, region, ConnectionId, ECU.SourceAddress) });
            }
            return collection;
        }

        private sealed class ActiveRegionsCollection : List<ParametersAdapter>, IParametersCollection
        {
            public ECMSERVICESAPILib.IParameters get_Item(object key)
            {
                return this[(int)key];
            }
        }
    }
}
