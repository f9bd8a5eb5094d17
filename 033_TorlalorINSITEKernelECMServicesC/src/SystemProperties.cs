/*
 * Collects the ECU property sets of one connection in a list that stays ordered by source address,
 * and finds an entry by that address.
 */
using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.ECMServicesCommonTypes
{
    public class SystemProperties : List<IECUProperties>, ISystemProperties
    {
        private int _connectionId;
        public SystemProperties(int connectionId)
            : base()
        {
            _connectionId = connectionId;
        }

        public void Add(IECUProperties ecuProperties)
        {
            base.Add(ecuProperties);
            // Re-sorts ascending by SourceAddress after every add, so adding address 3 to [0, 5]
            // yields [0, 3, 5]. Calls made through a List<IECUProperties> reference reach the base
            // Add and are not sorted.
            this.Sort(delegate(IECUProperties p1, IECUProperties p2) { return p1.SourceAddress.CompareTo(p2.SourceAddress); });
        }

        public int ConnectionId
        {
            get { return (_connectionId); }
        }

        public IECUProperties GetECUPropertiesBySourceAddress(int sourceAddress)
        {
            // Linear scan that returns the first entry in the current order with a matching
            // address, or null when none match.
            foreach (IECUProperties ecuProperties in this)
            {
                if (ecuProperties.SourceAddress == sourceAddress)
                {
                    return(ecuProperties); 
                }
            }

            return(null);
        }
    }
}
