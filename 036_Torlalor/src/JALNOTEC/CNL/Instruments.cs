using System;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;
using Torlalor.JALNOTEC.CNL.Communications;

namespace Torlalor.JALNOTEC.CNL.Instruments
{
    /// <summary>
    /// A group of ECM parameters read together: here one parameter, by its id.
    /// </summary>
    public sealed class ECMParameterGroup
    {
        public ECMParameterGroup(string parameterId)
        {
            ParameterId = parameterId;
        }

        /// <summary>
        /// The id of the parameter (its number, as text).
        /// </summary>
        public string ParameterId { get; private set; }
    }

    /// <summary>
    /// Makes the parameter groups the instruments read.
    /// </summary>
    public static class ParameterFactory
    {
        public static void Create(string parameterId, out ECMParameterGroup group)
        {
            group = new ECMParameterGroup(parameterId);
        }
    }

    /// <summary>
    /// A value that overrides a parameter while others are read (the reads here take none).
    /// </summary>
    public sealed class OverrideParameter
    {
    }

    /// <summary>
    /// The instruments' core: reads ECM parameters through the feature's kernel connection (the
    /// last one made).
    /// </summary>
    public sealed class Core
    {
        private static readonly Core instance = new Core();

        private Core()
        {
        }

        public static Core Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// The connection the reads go through.
        /// </summary>
        public KernelConnection Connection { get; set; }

        /// <summary>
        /// The raw value of each group's parameter as the ECM gives it; null for one that cannot
        /// be read (no connection, or the ECM does not answer: the failure is logged). The
        /// overrides and arguments (the callers pass the ECM's source address, which the
        /// connection's data service holds already) do not change the reads.
        /// </summary>
        public object[] ReadParameters(ECMParameterGroup[] groups, OverrideParameter[] overrides, object[] arguments)
        {
            object[] values = new object[groups.Length];
            IECUDataService dataService = Connection == null ? null : Connection.DataService;
            for (int i = 0; i < groups.Length && dataService != null; i++)
            {
                try
                {
                    IParameter parameter = dataService.ReadParameter(Convert.ToInt32(groups[i].ParameterId, System.Globalization.CultureInfo.InvariantCulture));
                    values[i] = parameter.LastReadStatus == ECMServicesErrorCodes.NoError ? parameter.RawValue : null;
                }
                catch (Exception ex)
                {
                    Logger.Log(MessageType.Error, "Core: " + ex.Message);
                }
            }
            return values;
        }
    }
}
