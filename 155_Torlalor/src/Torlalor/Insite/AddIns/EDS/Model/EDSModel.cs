using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Properties;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.Insite.AddIns.EDS.Model
{
    /// <summary>
    /// EDS Model: reads the ECM's identification parameters and its active fault codes (in the
    /// ECM's priority order) through the kernel, and builds the EDS web link from them.
    /// </summary>
    public class EDSModel : IEDSModel
    {
        /// <summary>
        /// The ECM code and the engine (system) serial number.
        /// </summary>
        private static readonly int[] ParameterIds = { 16777346, 3003 };

        /// <summary>
        /// The number of active faults; a fault's code and priority (1 the highest) follow it, a
        /// pair a fault.
        /// </summary>
        private const int ActiveFaultCountId = 0x01550001;

        private readonly ILocalizedStringProvider stringProvider;

        private IECMServices kernel;

        private int connectionId = -1;

        /// <summary>
        /// Initializes a new instance of the EDSModel class; the add-in's texts and the EDS address
        /// are read from its resource table.
        /// </summary>
        /// <param name="stringProvider">The add-in's string provider</param>
        public EDSModel(ILocalizedStringProvider stringProvider)
        {
            this.stringProvider = stringProvider;
            this.stringProvider.StringTable = Resources2.ResourceManager;
        }

        public void Initialize(object kernel, object shell)
        {
            this.kernel = (IECMServices)kernel;
        }

        public void SetConnectionId(int connectionId)
        {
            this.connectionId = connectionId;
        }

        /// <summary>
        /// The ECM's identification parameters by name, as the ECM gives them.
        /// </summary>
        public Dictionary<string, string> GetECMParameters()
        {
            var parameters = new Dictionary<string, string>();
            foreach (int id in ParameterIds)
            {
                IParameter parameter = this.Read(id);
                parameters[parameter.Name] = parameter.DisplayValue;
            }
            return parameters;
        }

        /// <summary>
        /// The ECM's active faults in its priority order: the first the primary fault, the others
        /// related to it; none when no fault is active.
        /// </summary>
        public List<FaultInformation> GetPrioritizedFaultCodes()
        {
            int count = this.Read(ActiveFaultCountId).RawValueAs<int>();
            var faults = new List<KeyValuePair<int, string>>();
            for (int fault = 0; fault < count; fault++)
            {
                string code = this.Read(ActiveFaultCountId + 1 + 2 * fault).DisplayValue;
                faults.Add(new KeyValuePair<int, string>(this.Read(ActiveFaultCountId + 2 + 2 * fault).RawValueAs<int>(), code));
            }

            List<string> codes = faults.OrderBy(fault => fault.Key).Select(fault => fault.Value).ToList();
            var prioritized = new List<FaultInformation>();
            if (codes.Count > 0)
            {
                prioritized.Add(new FaultInformation(codes[0], string.Join(",", codes.Skip(1))));
            }
            return prioritized;
        }

        /// <summary>
        /// The EDS page's address, the ECM's parameters and its prioritized faults as the query,
        /// followed by the query's hash value.
        /// </summary>
        public string GetEDSWebLink()
        {
            var query = new List<string>();
            foreach (KeyValuePair<string, string> parameter in this.GetECMParameters())
            {
                query.Add(Uri.EscapeDataString(parameter.Key) + "=" + Uri.EscapeDataString(parameter.Value));
            }
            foreach (FaultInformation fault in this.GetPrioritizedFaultCodes())
            {
                query.Add("PrimaryFault=" + Uri.EscapeDataString(fault.primaryFault));
                query.Add("RelatedFaults=" + Uri.EscapeDataString(fault.relatedFaults));
            }

            string text = string.Join("&", query);
            using (SHA256 sha = SHA256.Create())
            {
                string hash = string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2", CultureInfo.InvariantCulture)));
                return this.stringProvider.GetString("EDSWebLink") + Resources2.FNP + "?" + text + "#" + hash;
            }
        }

        /// <summary>
        /// A parameter read from the ECM of the connection; one it cannot give throws.
        /// </summary>
        private IParameter Read(int id)
        {
            if (this.kernel == null || this.connectionId < 0)
            {
                throw new InvalidOperationException("The EDS model has no ECM connection.");
            }

            IECUDataService service = this.kernel.GetDataServices(this.connectionId).AddECUDataService(this.connectionId);
            try
            {
                service.ECUId = this.kernel.Connections.Get(this.connectionId).Systems[0].PrimaryECUId;
                IParameter parameter = service.ReadParameter(id);
                if (parameter.LastReadStatus != ECMServicesErrorCodes.NoError)
                {
                    throw new InvalidOperationException("The ECM did not give parameter " + id + ": " + parameter.LastReadStatus + ".");
                }
                return parameter;
            }
            finally
            {
                this.kernel.GetDataServices(this.connectionId).Remove(service.Id);
            }
        }
    }
}
