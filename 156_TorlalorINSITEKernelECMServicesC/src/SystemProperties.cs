using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45
{
    /// <summary>
    /// The controllers found on one connection, kept in the order of their source addresses.
    /// </summary>
    public class SystemProperties : List<IECUProperties>, ISystemProperties
    {
        private readonly int _connectionId;

        public SystemProperties(int connectionId)
        {
            _connectionId = connectionId;
        }

        public new void Add(IECUProperties ecuProperties)
        {
            base.Add(ecuProperties);
            Sort((p1, p2) => p1.SourceAddress.CompareTo(p2.SourceAddress));
        }

        public int ConnectionId
        {
            get { return _connectionId; }
        }

        /// <summary>
        /// The first controller with the address, or null when none has it.
        /// </summary>
        public IECUProperties GetECUPropertiesBySourceAddress(int sourceAddress)
        {
            return Find(ecuProperties => ecuProperties.SourceAddress == sourceAddress);
        }
    }
}
