using System;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using ECMSERVICESAPILib;
using System.Runtime.InteropServices;

namespace ECMServicesAdapter.DataServicesAdapters {
    /// <summary>
    /// COM adapter for a single parameter, built either from an IParameter or from a legacy
    /// definition plus a value.
    /// </summary>
    [ComVisible(true)]
    [Guid("E2183001-5533-4523-BECA-EDACDFD6F98F")]
    [ProgId("ECMServices.Parameter.1")]
    [ClassInterface(ClassInterfaceType.None)]
    public class ParameterAdapter : IParameterOld {
        private IParameter adaptee;
		private IParameterDefinitionOld paramDef;
		private object value;
        private int lRawValue;
        private int lConnectionID;
		public ParameterAdapter(IParameter adaptee)
		{
			this.adaptee = adaptee;
		}

		/// <summary>
		/// sourceAddress is accepted but not stored; lRawValue stays at zero.
		/// </summary>
		public ParameterAdapter(IParameterDefinitionOld paramDef, object value, int connectionId, int sourceAddress)
        {
            this.paramDef = paramDef;
            this.value = value;
            this.lConnectionID = connectionId;
        }

        #region IParameter Members
        
        /// <summary>
        /// All display, limit and unit strings return null, so COM clients receive a null BSTR.
        /// </summary>
        public string DisplayValue {
            get { return null; }
        }

        public string ID {
            get { return null; }
        }

        public string MaxDisplayValue {
            get {
                return null;
            }
        }

        public string MinDisplayValue {
            get {
                return null;
            }
        }

        public string MinRawValueForLimit {
            get {
                return null;
            }
        }

        public string MaxRawValueForLimit {
            get {
                return null;
            }
        }

        public string Name {
            get { return null; }
        }

        /// <summary>
        /// The limit parameter ids are always zero.
        /// </summary>
        public int MinimumLimitParameterID
        {
          get { return 0; }
        }

        public int MaximumLimitParameterID
        {
          get { return 0; }
        }

        /// <summary>
        /// ParamReadStatus, ReadStatus and WriteStatus always return zero, whatever the stored
        /// value.
        /// </summary>
        public int ParamReadStatus {
            get {
                return 0;
            }
        }

        /// <summary>
        /// Always null, even when a value was passed to the constructor.
        /// </summary>
        public object RawValue {
            get {
                return null;
            }
        }

        public int ReadStatus {
            get {
                return 0;
            }
        }

        public string UnitsFamilyID {
            get { return null; }
        }

        public int WriteStatus {
            get {
                return 0;
            }
        }

        public string unitId {
            get {
                return null;
            }
        }
        #endregion
    }
}
