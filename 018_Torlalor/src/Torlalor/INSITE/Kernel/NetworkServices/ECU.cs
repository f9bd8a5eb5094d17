/*
 * Holds one detected control unit's identity, bus address, version and connection data as
 * properties. The id is fixed when the object is built, and most other values can only be set by
 * code in the same assembly.
 */
using Torlalor.INSITE.Kernel.ECMServicesAPI;


namespace Torlalor.INSITE.Kernel.NetworkServices
{
  /// <summary>
  /// Identity and state data shared by every detected control unit, whether made by Torlalor or
  /// another maker.
  /// </summary>
  public class ECU : IECU
    {
        protected int _Id;
        /// <summary>
        /// Id has no setter, so it stays fixed after construction; System.GetECU matches units on
        /// this value.
        /// </summary>
        public ECU(int Id)
        {
            this._Id = Id;
        }
        public int Id { get { return _Id; } }
        protected int _ecuType;
        /// <summary>
        /// ECUType, ConnectionId, IdentifyInfo and ECMState have public setters, so code outside
        /// this assembly can change them, unlike the other properties here.
        /// </summary>
        public int ECUType { get; set; }
        protected int _ecuDetectType;
        public int ECUDetectType { get; internal set; }

        protected string _name;
        public string Name { get; internal set; }
        protected bool _isTorlalorECU;
        /// <summary>
        /// True when the unit is made by Torlalor, which decides whether it belongs in TorlalorECUs
        /// or OtherDevices.
        /// </summary>
        public bool TorlalorECU { get; internal set; }


        protected string _ecuId;
        public string ECUId { get; internal set; }       

        protected GTISLevel _gtisLevel;
        public GTISLevel GTISLevel { get; internal set; }
        protected ECUHierarchy _hierarchyState;
        public ECUHierarchy HierarchyState { get; internal set; }

        protected string _productId;
        public string ProductId { get; internal set; }
        protected RunLocation _runLocation;
        public RunLocation RunLocation { get; internal set; }
        protected int _sourceAddress;
        /// <summary>
        /// Bus address of the unit; System.GetECUByAddress matches on this value and returns the
        /// first unit whose address is equal.
        /// </summary>
        public int SourceAddress { get; internal set; }
        protected double _ecmVersion;
        public double ECMVersion { get; internal set; }
        protected string _ecmPhase;
        public string ECMPhase { get; internal set; }
        protected string _ecmPartNumber;
        public string ECMPartNumber { get; internal set; }

        public int ECMSerialNumber { get; internal set; }
        protected bool _isConnected;
        public bool IsConnected { get; internal set; }

        /// <summary>
        /// Readable and writable from anywhere, unlike System.ConnectionId, whose getter is
        /// private.
        /// </summary>
        public int ConnectionId { get; set; }

        ECUIdentifyInfo _ecuIdentifyInfo;
        public ECUIdentifyInfo IdentifyInfo { get; set; }
        ECMState _ecmState;
        public ECMState ECMState { get; set; }
    }
}
