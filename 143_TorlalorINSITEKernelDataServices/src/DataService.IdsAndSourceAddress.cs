using System.Collections.Generic;
using System.Threading;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.DataServicesPreGTIS45
{
    internal abstract partial class DataService
    {
        /// <summary>Guards the ids of the data services made.</summary>
        private static readonly object _lock = new object();

        /// <summary>The ids of the data services made.</summary>
        private static readonly List<int> _Ids = new List<int>();

        private static int _GetNextId()
        {
            return Interlocked.Increment(ref _nextId) - 1;
        }

        /// <summary>
        /// The source address of the ECU the service is pointed at (ECUId); before an ECU is
        /// assigned, or for an ECU the connection does not have, the current ECU source address.
        /// </summary>
        protected int CurrentSourceAddress
        {
            get
            {
                if (_currentECUId > 0 && _connection.Systems != null)
                {
                    foreach (ISystem system in _connection.Systems)
                    {
                        IECU ecu = system.GetECU(_currentECUId);
                        if (ecu != null) return ecu.SourceAddress;
                    }
                }
                return _currentECUSourceAddress;
            }
        }

        private bool _IsWriteBlocked(int parameterId)
        {
            return _dependencyEvaluator.IsWriteBlocked(CurrentSourceAddress, parameterId);
        }
    }
}
