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

        /// <summary>
        /// Static, so shared by every instance. The getter always returns null and the setter
        /// discards its value.
        /// </summary>
        public static ArrayDefinitionsAdpater ArrayDefinitions {
			get { return null; }
			set { }
		}
        public static IParameterDefinitionsOld ParameterDefinitions {
            get { return null; }
            set { }
        }


        /// <summary>
        /// Stores the adaptee only; module and connection ids stay at zero.
        /// </summary>
        public DataServiceAdapter(IECUDataService adaptee) {
            this.adaptee = adaptee;
        }
        public ConnectionAdapter ConnectionAdapter {
          set { }
        }
        #region IDataService Members
        
        public IDependencyDefinitions CheckDependencies(string ID, ReadTypesEnum type) {
            return null;
        }

        public void ClearDesiredValue(string ParameterID) {
        }

        public IConnectionOld Connection {
            get {
                return null;
            }
        }

        public string CurrentModuleID {
            get {
                return null;
            }
            set {
            }
        }

        public object GetDesiredValue(string ID) {
            return null;
        }

        public object GetRawDesiredValue(string ID) {
            return null;
        }

        public IGroupDefinitions GroupDefinitions {
            get { return null; }
        }
       
        public string ID {
            get { return null; }
        }

        /// <summary>
        /// Both read-block checks always report blocked, even while IsReadable and IsWritable
        /// report true.
        /// </summary>
        public bool IsReadBlocked(string ParameterID) {
            return true;
        }

        public bool IsReadBlockedEx(string ParameterID, bool useCashing) {
            return true;
        }

        public bool IsReadable(string ParameterID) {
            return true;
        }

        public bool IsWritable(string ParameterID) {
            return true;
        }

        /// <summary>
        /// Always true, so every parameter reports write-blocked alongside IsWritable returning
        /// true.
        /// </summary>
        public bool IsWriteBlocked(string ParameterID) {
            return true;
        }

        public void PingModule() {
        }

        public object ReadWithoutDependency(string ID, ReadTypesEnum type) {
            return null;
        }

        /// <summary>
        /// Read, ReadWithAge and ReadWithoutDependency all return null for any id and read type.
        /// </summary>
        public object Read(string ID, ReadTypesEnum type) {
            return null;
        }
        
        public object ReadWithAge(string ID, ReadTypesEnum type, uint age) {
            return null;
        }

        public void SetDesiredValue(string ID, object WriteData) {
        }

        /// <summary>
        /// Returns null and does not use WriteData.
        /// </summary>
        public object Write(string ID, WriteTypesEnum type, object WriteData) {
            return null;
        }

        public object GetNewDataService() {
            return null;
        }
        #endregion
        
        private object ReadInternal(string id, ReadTypesEnum type, bool withoutDependency) {
            return null;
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
