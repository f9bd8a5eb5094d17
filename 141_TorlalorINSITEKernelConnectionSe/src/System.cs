/*
 * Describes one detected vehicle system: its name, type, Torlalor ECUs, other devices, primary ECU
 * id and the connection it was found on. Lookups by id or by source address search the Torlalor
 * ECUs first and then the other devices, and treat either missing collection as empty.
 */
using System.Collections.Generic;
using System.Linq;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
namespace Torlalor.INSITE.Kernel.ConnectionServicesPreGTIS45
{
    internal class System : ISystem
    {
        private string _Name;
        private ITorlalorECUs _TorlalorECUs;
        private Connection _connection;
        private int _primaryECUId;
        private int _systemType;
        private object __lockObject;
        private IECUs _otherDevices;
        internal Connection Connection
        {
            get { return _connection; }
            set { _connection = value; }
        }
        /// <summary>
        /// The Torlalor ECU or other device with the id, or null.
        /// </summary>
        public IECU GetECU(int ECUId)
        {
            // Returns the first match, so a Torlalor ECU wins over another device that shares the
            // id.
            return AllECUs().FirstOrDefault(ecu => ecu.Id == ECUId);
        }
        /// <summary>
        /// The Torlalor ECU or other device at the address, or null.
        /// </summary>
        public IECU GetECUByAddress(int sourceAddress)
        {
            return AllECUs().FirstOrDefault(ecu => ecu.SourceAddress == sourceAddress);
        }
        /// <summary>
        /// Which collections are joined is decided at call time, but their contents are read only
        /// when FirstOrDefault enumerates them.
        /// </summary>
        private IEnumerable<IECU> AllECUs()
        {
            IEnumerable<IECU> torlalorECUs = _TorlalorECUs == null ? Enumerable.Empty<IECU>() : _TorlalorECUs;
            return _otherDevices == null ? torlalorECUs : torlalorECUs.Concat(_otherDevices);
        }
        public ITorlalorECUs TorlalorECUs
        {
            get { return _TorlalorECUs; }
            internal set { _TorlalorECUs = value; }
        }
        public string Name
        {
            get
            {
                return _Name;
            }

            internal set
            {
                _Name = value;
            }
        }
        public IECUs OtherDevices
        {
            get { return _otherDevices; }
            internal set { _otherDevices = value; }
        }
        /// <summary>
        /// GetConnectionGTISLevel in Connection passes this id to GetECU; an id that matches
        /// nothing makes the level Unknown.
        /// </summary>
        public int PrimaryECUId
        {
            get
            {
                return _primaryECUId;
            }

            internal set
            {
                _primaryECUId = value;
            }
        }
        public int SystemType
        {
            get
            {
                return _systemType;
            }

            internal set
            {
                _systemType = value;
            }
        }
    }
}
