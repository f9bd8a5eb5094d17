using System.Collections.Generic;
using uom = Torlalor.INSITE.CCL.UnitOfMeasure;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions
{
    ///-----------------------------------------------------------------
    /// <summary>
    ///     The Product Information is static information available through the metadata provider
    ///     Product information entails the following:
    ///         ProductId
    ///         DetectType 
    ///         ECUType  
    ///         SystemType
    ///         MinimumPhase
    ///         MaximumPhase
    ///         SystemMarketingName
    ///         ModuleMarketingName
    ///         CCEngineType        
    ///         ModuleName
    ///         HarnessKeyInstance
    ///         ECUId, 
    ///         ECMPhases 
    ///         ProductGroups
    ///         GTISLevel
    ///         EngineType
    /// </summary>
    ///------------------------------------------------------------

    internal class ProductInformation : IProductInformation
    {
        #region Private Members
        /// <summary>
        /// Values passed to the constructor have no setter afterwards, so product id, detect,
        /// controller and system types, phases and harness key stay fixed for the object's
        /// lifetime.
        /// </summary>
        private int _harnessKeyInstance;
        private string _moduleName;
        private int _detectType;
        private int _ecuType;
        private string _productId;
        private int _systemType;
        private double _minimumPhase;
        private double _maximumPhase;
        /// <summary>
        /// The existing comment limits phases to two, but nothing here enforces it; the list starts
        /// empty and can be replaced wholesale through ECMPhases.
        /// </summary>
        private List<string> _ecmPhases = new List<string>(); // Maximum of 2 phases supported by 6.7 engines
        /// <summary>
        /// These start at None, zero and Unknown because the constructor does not take them; they
        /// must be set afterwards through the internal setters.
        /// </summary>
        private GTISLevel _gtisLevel = GTISLevel.Unknown;
        private int _engineProgramType = 0;
        private EngineType _engineType = EngineType.Unknown;
        private string _systemMarketingName;
        private string _moduleMarketingName;
        private CCEngineType _ccEngineType;
        private string _ecuId;
        /// <summary>
        /// Starts empty, but the constructor overwrites it with whatever is passed, including null.
        /// </summary>
        private string _productGroupsString = "";

        #endregion

        #region Interface Properties

        public int HarnessKeyInstance
        {
            get { return _harnessKeyInstance; }
        }

        public int DetectType
        {
            get { return _detectType; }
        }

        public int ECUType
        {
            get { return _ecuType; }
        }

        public string ProductId
        {
            get { return _productId; }
        }

        public int SystemType
        {
            get { return _systemType; }
        }

        public double MinimumPhase
        {
            get { return _minimumPhase; }
        }

        public double MaximumPhase
        {
            get { return _maximumPhase; }
        }


        /// <summary>
        /// The setter is internal so only code in this assembly, including its tests, can change
        /// the level after construction.
        /// </summary>
        public GTISLevel GTISLevel
        {
            get { return _gtisLevel; }
            //#20179 private property to allow primary created productInformation to specify the level
            //accessible by internal including BITE tests
            internal set { _gtisLevel = value; }
        }


        public int EngineProgramType
        {
            get { return _engineProgramType; }
            internal set { _engineProgramType = value; }
        }
        public EngineType EngineType
        {
            get { return _engineType; }
            internal set { _engineType = value; }
        }
        
        public string SystemMarketingName
        {
            get { return _systemMarketingName; }
            //#20179 private property to allow primary created productInformation to specify the level
            //accessible by internal including BITE tests
            internal set { _systemMarketingName = value; }
        }

        public string ModuleMarketingName
        {
            get { return _moduleMarketingName; }
            //#20179 private property to allow primary created productInformation to specify the level
            //accessible by internal including BITE tests
            internal set { _moduleMarketingName = value; }
        }

        public CCEngineType CCEngineType
        {
            get { return _ccEngineType; }
            internal set { _ccEngineType = value; }
        }

        public string ModuleName
        {
            get { return _moduleName; }
            //#20179 private property to allow primary created productInformation to specify the level
            //accessible by internal including BITE tests
            internal set { _moduleName = value; }
        }

        public string ProductGroupsString
        {
            get { return _productGroupsString; }
            internal set { _productGroupsString = value; }
        }

        #endregion

        #region Internal Properties

        /// <summary>
        /// ECUId is not set by the constructor and stays null until assigned.
        /// </summary>
        internal string ECUId
        {
            get { return _ecuId; }
            set { _ecuId = value; }
        }

        /// <summary>
        /// The getter returns the live list, so callers can add or remove phases without going
        /// through the setter.
        /// </summary>
        internal List<string> ECMPhases
        {
            get { return _ecmPhases; }
            set { _ecmPhases = value; }
        }

        #endregion
        #region Public Methods

        /// <summary>
        /// Takes no phase list, controller id, level, program type or engine type; those keep their
        /// field defaults. The parameter names MinimumPhase and MaximumPhase match the properties,
        /// so the fields are written explicitly to avoid confusion.
        /// </summary>
        public ProductInformation(string productId, int detectType, int ecuType, int systemType,
            double MinimumPhase, double MaximumPhase, string systemMarketingName, string moduleMarketingName,
            CCEngineType ccEngineType, string moduleName, int harnessKeyInstance, string productGroupsString)
        {
            _productId = productId;
            _detectType = detectType;
            _ecuType = ecuType;
            _systemType = systemType;
            _minimumPhase = MinimumPhase;
            _maximumPhase = MaximumPhase;
            _systemMarketingName = systemMarketingName;
            _moduleMarketingName = moduleMarketingName;
            _ccEngineType = ccEngineType;
            _moduleName = moduleName;
            _harnessKeyInstance = harnessKeyInstance;
            _productGroupsString = productGroupsString;
        }
        #endregion Public Methods
    }
}
