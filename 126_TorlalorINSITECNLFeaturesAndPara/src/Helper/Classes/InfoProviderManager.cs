using System;
using System.Collections.Generic;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Classes;
using Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Interfaces;
using Torlalor.INSITE.Kernel;

namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Classes
{
    public class InfoProviderManager
    {
        /// <summary>
        /// Keyed by the int passed to GetInfoProvider, one provider per key.
        /// </summary>
        private readonly Dictionary<int, InfoProvider> modulesInfoProvider;
        /// <summary>
        /// Always empty; it is built but nothing adds to it.
        /// </summary>
        private readonly Dictionary<int, string> modulesDataIntegrity;
        private InfoProvider currentInfoProvider;
        private readonly IDataReader dataReader;

        [CLSCompliant(false)]
        public InfoProviderManager(IDataReader dataReader)
        {
            this.modulesInfoProvider = new Dictionary<int,InfoProvider>();
            this.modulesDataIntegrity = new Dictionary<int, string>();
            // Every provider this manager creates shares this one reader.
            this.dataReader = dataReader;
            this.currentInfoProvider = null;
        }

        /// <summary>
        /// A manager whose providers read the connection's modules through the kernel.
        /// </summary>
        [CLSCompliant(false)]
        public InfoProviderManager(IKernel kernel, string connectionId)
            : this(new EcmDataReader(kernel, connectionId))
        {
        }

        #region API
        /// <summary>
        /// Function to get the info provider class instance for the parameter id passed.
        /// </summary>
        /// <param name="parameterId">The feature/parameter for which the InfoProvider is required.</param>
        /// <returns>Instance of the InfoProvider class.</returns>
        public InfoProvider GetInfoProvider(int parameterId)
        {
            // Cleared first so the current provider always reflects the last request.
            this.currentInfoProvider = null;
            if (this.modulesInfoProvider.ContainsKey(parameterId))
            {
                this.currentInfoProvider = this.modulesInfoProvider[parameterId];
            }
            else
            {
                // A new key creates and stores a provider, so the second call with it returns the
                // same instance.
                this.currentInfoProvider = CreateInfoProviderClassObject(parameterId);
            }

            return this.currentInfoProvider;
        }

        //QNXCNLCCLAPI is using this.
        public InfoProvider GetInfoProvider()
        {
            // Null until GetInfoProvider(int) has been called at least once.
            return this.currentInfoProvider;
        }


        /// <summary>
        /// Function to create the instance of the InfoProvider class
        /// </summary>
        /// <returns>Created Instance of the InfoProvider class.</returns>
        public InfoProvider CreateInfoProviderClassObject(int parameterId)
        {
            var infoProviderObject = new InfoProvider(dataReader);
            // An existing key is replaced, so providers handed out earlier for it are no longer
            // returned by GetInfoProvider.
            if (this.modulesInfoProvider.ContainsKey(parameterId))
            {
                this.modulesInfoProvider[parameterId] = infoProviderObject;
            }
            else
            {
                this.modulesInfoProvider.Add(parameterId, infoProviderObject);
            }

            return infoProviderObject;
        }
        /// <summary>
        /// Index 0 is the data reader every provider reads through; any other index is the
        /// provider of that module.
        /// </summary>
        public object GetAnInfoProvider(int index)
        {
            return index == 0 ? (object)this.dataReader : this.GetInfoProvider(index);
        }
        #endregion //API

    }//class InfoProviderManager
}
