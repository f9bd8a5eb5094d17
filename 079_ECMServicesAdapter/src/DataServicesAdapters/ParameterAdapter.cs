/*
 * Presents a kernel parameter through the older IParameterOld interface, in one of two modes.
 * Either it wraps an IParameter read from the ECU and forwards each property to it, or it holds a
 * definition and a client's value and answers from those. Each getter picks its mode by testing
 * whether adaptee is null. The held side falls back to null or 0 where the definition has no
 * matching value.
 */
using System;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using ECMSERVICESAPILib;
using System.Runtime.InteropServices;

namespace ECMServicesAdapter.DataServicesAdapters {
    [ComVisible(true)]
    [Guid("E2183001-5533-4523-BECA-EDACDFD6F98F")]
    [ProgId("ECMServices.Parameter.1")]
    [ClassInterface(ClassInterfaceType.None)]
    public class ParameterAdapter : IParameterOld {
        /// <summary>
        /// Null only for a parameter made from a definition and value; every getter checks it
        /// first.
        /// </summary>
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
		/// A parameter made from its definition and a value a client holds (sourceAddress is not
		/// kept); its statuses read 0.
		/// </summary>
		public ParameterAdapter(IParameterDefinitionOld paramDef, object value, int connectionId, int sourceAddress)
        {
            this.paramDef = paramDef;
            this.value = value;
            this.lConnectionID = connectionId;
        }

        #region IParameter Members
        
        /// <summary>
        /// A parameter made from a definition and a value shows that value as it is.
        /// </summary>
        public string DisplayValue {
            // A held value of 12.5 shows as "12.5", its ToString text; a null held value shows as
            // null.
            get { return adaptee != null ? adaptee.DisplayValue : value?.ToString(); }
        }

        public string ID {
            // The kernel's integer id becomes its decimal string, so 42 gives "42", the same form
            // the data service's int.Parse calls accept.
            get { return adaptee != null ? adaptee.Id.ToString() : paramDef?.ID; }
        }

        public string MaxDisplayValue {
            get {
                // This limit and the three below exist only on a kernel parameter, so a parameter
                // made from a definition returns null for each.
                return adaptee?.MaxDisplayValue;
            }
        }

        public string MinDisplayValue {
            get {
                return adaptee?.MinDisplayValue;
            }
        }

        public string MinRawValueForLimit {
            get {
                return adaptee?.MinRawValueForLimit;
            }
        }

        public string MaxRawValueForLimit {
            get {
                return adaptee?.MaxRawValueForLimit;
            }
        }

        public string Name {
            get { return adaptee != null ? adaptee.Name : paramDef?.Name; }
        }

        public int MinimumLimitParameterID
        {
          get { return adaptee != null ? adaptee.MinLimitParameterID : 0; }
        }

        public int MaximumLimitParameterID
        {
          get { return adaptee != null ? adaptee.MaxLimitParameterID : 0; }
        }

        /// <summary>
        /// The kernel's read status (an ECMServicesErrorCodes value, 0 when the read succeeded);
        /// ReadStatus gives the same.
        /// </summary>
        public int ParamReadStatus {
            get {
                return ReadStatus;
            }
        }

        public object RawValue {
            get {
                return adaptee != null ? adaptee.RawValue : value;
            }
        }

        public int ReadStatus {
            get {
                // Casting the kernel's status enum to int gives its code. A parameter made from a
                // definition reports 0, so it reads as a successful read.
                return adaptee != null ? (int)adaptee.LastReadStatus : 0;
            }
        }

        public string UnitsFamilyID {
            get { return adaptee != null ? adaptee.UnitsFamilyId.ToString() : paramDef?.UnitsFamilyID; }
        }

        public int WriteStatus {
            get {
                return adaptee != null ? (int)adaptee.LastWriteStatus : 0;
            }
        }

        public string unitId {
            get {
                return adaptee != null ? adaptee.UnitId.ToString() : paramDef?.unitId;
            }
        }
        #endregion
    }
}
