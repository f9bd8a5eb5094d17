using Torlalor.INSITE.Kernel.ECMServicesAPI;
namespace Torlalor.INSITE.Kernel.ConnectionServicesPreGTIS45
{
    /// <summary>
    /// Describes the connected engine system: its name, type, main controller id and controller
    /// collections.
    /// </summary>
    internal class System : ISystem
    {
        private string _Name;
        private ITorlalorECUs _TorlalorECUs;
        private Connection _connection;
        private int _primaryECUId;
        private int _systemType;
        private object __lockObject;
        internal Connection Connection
        {
            get { return _connection; }
            set { _connection = value; }
        }
        /// <summary>
        /// Always returns null whatever the id, so callers cannot use this lookup to find a
        /// controller.
        /// </summary>
        public IECU GetECU(int ECUId)
        {
            return null;
        }
        /// <summary>
        /// Always returns null for every address.
        /// </summary>
        public IECU GetECUByAddress(int sourceAddress)
        {
            return null;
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
        /// <summary>
        /// Always null; values assigned are discarded.
        /// </summary>
        public IECUs OtherDevices
        {
            get { return null; }
            internal set { }
        }
        /// <summary>
        /// Holds only the id of the main controller and is not checked against any collection.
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
