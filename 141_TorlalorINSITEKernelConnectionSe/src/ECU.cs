/*
 * Holds the identity and status details of one ECU behind the IECU interface, plus a list type
 * that groups them. An ECU receives only its Id at construction; every other value starts at its
 * type's default and is filled in later. Most properties pair a public getter with an internal
 * setter, so only code in this assembly can change them. The exceptions are IdentifyInfo and
 * ECMState, which any caller can set. ECUs adds no members of its own and works exactly as a
 * List<IECU>.
 */
using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
namespace Torlalor.INSITE.Kernel.ConnectionServicesPreGTIS45
{
    internal class ECU : IECU
    {
        /// <summary>
        /// No property setter writes _Id, so after the constructor only a derived class touching
        /// this protected field can change it.
        /// </summary>
        protected int _Id;
        protected int _ecuType;
        protected int _ecuDetectType;
        protected string _name;
        protected bool _isTorlalorECU;
        protected string _ecuId;
        protected GTISLevel _gtisLevel;
        protected ECUHierarchy _hierarchyState;
        protected string _productId;
        protected RunLocation _runLocation;
        protected int _sourceAddress;
        protected double _ecmVersion;
        protected string _ecmPhase;
        /// <summary>
        /// Starts false and changes only through the internal IsConnected setter or a derived class
        /// writing the field.
        /// </summary>
        protected bool _isConnected;
        protected string _ecmPartNumber;
        protected int _ecmSerialNumber;
        /// <summary>
        /// These two fields are private, unlike the protected ones above, so derived classes reach
        /// them only through their properties.
        /// </summary>
        private ECMState _ECMState;
        private ECUIdentifyInfo _IdentifyInfo;
        /// <summary>
        /// Until the setters run, strings read null, numbers zero, flags false and enums their
        /// default value, so readers must allow for an ECU that is only partly filled.
        /// </summary>
        public ECU(int Id)
        {
            _Id = Id;
        }
        /// <summary>
        /// The public setter lets any caller holding an ECU replace or clear this info, not just
        /// code in this assembly.
        /// </summary>
        public ECUIdentifyInfo IdentifyInfo
        {
            get { return _IdentifyInfo; }
            set { _IdentifyInfo = value; }
        }
        public int Id
        {
            get
            {
                return _Id;
            }
        }
        /// <summary>
        /// The getter is public while the setter is internal, so callers outside the assembly can
        /// read this value but not change it; the properties below follow the same pattern.
        /// </summary>
        public int ECUType
        {
            get
            {
                return _ecuType;
            }
            internal set
            {
                _ecuType = value;
            }
        }
        public int ECUDetectType
        {
            get
            {
                return _ecuDetectType;
            }
            internal set
            {
                _ecuDetectType = value;
            }
        }
        public string Name
        {
            get
            {
                return _name;
            }
            internal set
            {
                _name = value;
            }
        }
        public bool TorlalorECU
        {
            get
            {
                return _isTorlalorECU;
            }
            internal set
            {
                _isTorlalorECU = value;
            }
        }
        public string ECUId
        {
            get
            {
                return _ecuId;
            }
            internal set
            {
                _ecuId = value;
            }
        }
        public GTISLevel GTISLevel
        {
            get
            {
                return _gtisLevel;
            }
            internal set
            {
                _gtisLevel = value;
            }
        }
        public ECUHierarchy HierarchyState
        {
            get
            {
                return _hierarchyState;
            }
            internal set
            {
                _hierarchyState = value;
            }
        }
        public string ProductId
        {
            get
            {
                return _productId;
            }
            internal set
            {
                _productId = value;
            }
        }
        public RunLocation RunLocation
        {
            get
            {
                return _runLocation;
            }
            internal set
            {
                _runLocation = value;
            }
        }
        public int SourceAddress
        {
            get
            {
                return _sourceAddress;
            }
            internal set
            {
                _sourceAddress = value;
            }
        }
        public double ECMVersion
        {
            get
            {
                return _ecmVersion;
            }
            internal set
            {
                _ecmVersion = value;
            }
        }
        public string ECMPhase
        {
            get
            {
                return _ecmPhase;
            }
            internal set
            {
                _ecmPhase = value;
            }
        }
        public bool IsConnected
        {
            get
            {
                return _isConnected;
            }
            internal set
            {
                _isConnected = value;
            }
        }
        public string ECMPartNumber
        {
            get
            {
                return _ecmPartNumber;
            }
            internal set
            {
                _ecmPartNumber = value;
            }
        }
        public int ECMSerialNumber
        {
            get
            {
                return _ecmSerialNumber;
            }
            internal set
            {
                _ecmSerialNumber = value;
            }
        }
        /// <summary>
        /// Like IdentifyInfo, this setter is public, so callers outside this assembly can change
        /// the state directly.
        /// </summary>
        public ECMState ECMState
        {
            get { return _ECMState; }
            set { _ECMState = value; }
        }
    }
    /// <summary>
    /// The body is empty, so counting, indexing, adding and enumerating all come from
    /// List&lt;IECU&gt;, and any members IECUs requires are met by what the list inherits.
    /// </summary>
    internal class ECUs : List<IECU>, IECUs
    {
    }
}
