using System;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using ECMSERVICESAPILib;
using ECMServicesAdapter.ConnectionServicesAdapters;
using ECMServicesAdapter.MetadataServicesAdapter;
using System.Runtime.InteropServices;

namespace ECMServicesAdapter.DataServicesAdapters {
    /// <summary>
    /// COM adapter wrapping an IECUDataService for legacy IDataServiceOld clients;
    /// ClassInterfaceType.None means only the implemented interfaces are exposed.
    /// </summary>
    [ComVisible(true)]
    [Guid("A1273B94-8209-4717-99FD-99799913486F")]
    [ProgId("ECMServices.DataService.1")]
    [ClassInterface(ClassInterfaceType.None)]
    public class DataServiceAdapter : IDataServiceOld, IECMObjectFactory {
		private static ArrayDefinitionsAdpater arrayDefinitions;
        private static IParameterDefinitionsOld paramDefnsOld;
		private IECUDataService adaptee;
        private ConnectionAdapter connectionAdapter;
        private int moduleId;
        private int connectionId;
        private DataServicesAdapter dataServices;

        /// <summary>
        /// Static, so shared by every instance.
        /// </summary>
        public static ArrayDefinitionsAdpater ArrayDefinitions {
			get { return arrayDefinitions; }
			set { arrayDefinitions = value; }
		}
        public static IParameterDefinitionsOld ParameterDefinitions {
            get { return paramDefnsOld; }
            set { paramDefnsOld = value; }
        }


        /// <summary>
        /// Wraps the kernel's ECU data service; the connection comes with ConnectionAdapter.
        /// </summary>
        public DataServiceAdapter(IECUDataService adaptee) {
            this.adaptee = adaptee;
        }
        /// <summary>
        /// The data services this one was added to.
        /// </summary>
        internal DataServicesAdapter DataServices {
            set { dataServices = value; }
        }

        public ConnectionAdapter ConnectionAdapter {
          set {
            connectionAdapter = value;
            connectionId = value == null ? 0 : int.Parse(value.ID);
          }
        }
        #region IDataService Members
        
        /// <summary>
        /// The kernel's dependency definitions of the parameter; the kernel has no read types, so
        /// type changes nothing.
        /// </summary>
        public IDependencyDefinitions CheckDependencies(string ID, ReadTypesEnum type) {
            return new DependencyDefinitionsAdapter(adaptee.CheckDependencies(int.Parse(ID)));
        }

        public void ClearDesiredValue(string ParameterID) {
            adaptee.ClearDesiredValue(int.Parse(ParameterID));
        }

        public IConnectionOld Connection {
            get {
                return connectionAdapter;
            }
        }

        /// <summary>
        /// The ECU (its id as a string) the reads and writes go to.
        /// </summary>
        public string CurrentModuleID {
            get {
                return adaptee.ECUId.ToString();
            }
            set {
                adaptee.ECUId = int.Parse(value);
            }
        }

        public object GetDesiredValue(string ID) {
            return adaptee.GetDesiredValue<object>(int.Parse(ID), false);
        }

        public object GetRawDesiredValue(string ID) {
            return adaptee.GetDesiredValue<object>(int.Parse(ID), true);
        }

        public IGroupDefinitions GroupDefinitions {
            get { return GroupDefinitionsAdapter.GroupDefinitions; }
        }
       
        public string ID {
            get { return adaptee.Id.ToString(); }
        }

        public bool IsReadBlocked(string ParameterID) {
            return adaptee.IsReadBlocked(int.Parse(ParameterID));
        }

        /// <summary>
        /// The kernel keeps no cache for this check, so useCashing changes nothing.
        /// </summary>
        public bool IsReadBlockedEx(string ParameterID, bool useCashing) {
            return IsReadBlocked(ParameterID);
        }

        /// <summary>
        /// Readable when its dependencies do not block the read, as the kernel's IsWritable is to
        /// IsWriteBlocked.
        /// </summary>
        public bool IsReadable(string ParameterID) {
            return !IsReadBlocked(ParameterID);
        }

        public bool IsWritable(string ParameterID) {
            return adaptee.IsWritable(int.Parse(ParameterID));
        }

        public bool IsWriteBlocked(string ParameterID) {
            return adaptee.IsWriteBlocked(int.Parse(ParameterID));
        }

        public void PingModule() {
        }

        public object ReadWithoutDependency(string ID, ReadTypesEnum type) {
            return ReadInternal(ID, type, true);
        }

        /// <summary>
        /// Reads the parameter (its id as a decimal string) from the ECU: an IParameterOld, or an
        /// IParametersCollection for an array. The read status of the parameter tells whether the
        /// ECU answered.
        /// </summary>
        public object Read(string ID, ReadTypesEnum type) {
            return ReadInternal(ID, type, false);
        }
        
        /// <summary>
        /// The kernel reads afresh every time, so age changes nothing.
        /// </summary>
        public object ReadWithAge(string ID, ReadTypesEnum type, uint age) {
            return ReadInternal(ID, type, false);
        }

        public void SetDesiredValue(string ID, object WriteData) {
            adaptee.SetDesiredValue<object>(int.Parse(ID), WriteData, false);
        }

        /// <summary>
        /// Writes the display value WriteData to the ECU and saves it; the kernel's write returns
        /// nothing, so neither does this (a failed write throws).
        /// </summary>
        public object Write(string ID, WriteTypesEnum type, object WriteData) {
            adaptee.WriteParameter(int.Parse(ID), WriteData, false, true);
            return null;
        }

        /// <summary>
        /// Another data service on the same connection and module, added to the data services
        /// this one was added to; null for a data service not made by them.
        /// </summary>
        public object GetNewDataService() {
            if (dataServices == null) {
                return null;
            }
            DataServiceAdapter dataService = (DataServiceAdapter)dataServices.Add(connectionId.ToString());
            dataService.CurrentModuleID = CurrentModuleID;
            return dataService;
        }
        #endregion
        
        /// <summary>
        /// The kernel's read has no dependency switch, so withoutDependency changes nothing.
        /// </summary>
        private object ReadInternal(string id, ReadTypesEnum type, bool withoutDependency) {
            IParameter parameter = adaptee.ReadParameter(int.Parse(id));
            if (parameter is IArray) {
                return new ParametersCollectionAdapter((IArray)parameter);
            }
            return new ParameterAdapter(parameter);
        }
        
        /// <summary>
        /// ppIParam is always set to null; pvtValue is left unchanged. lRTCRefTime defaults to -1.
        /// </summary>
        public void BuildParameter(string sParamId, int lModuleId, ref object pvtValue, out IParameterOld ppIParam, int lRTCRefTime = -1) {
            ppIParam = null;
        }

        internal ParameterAdapter BuildParameterAdapter(int ecmID, object paramValue) {
            return null;
        }

        /// <summary>
        /// Always true, whatever the adaptee holds.
        /// </summary>
        internal bool IsResponderDevice() {
            return true;
        }
    }
}
