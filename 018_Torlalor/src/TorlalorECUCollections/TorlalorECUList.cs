using System.Collections.Generic;

using Torlalor.INSITE.Kernel.ECMServicesAPI;


namespace TorlalorECUCollections
{
    internal class TorlalorECUList : List<ITorlalorECU>, ITorlalorECUs
    {
        /// <summary>
        /// Hides List.Count so the ITorlalorECUs interface reads the number of stored units from the
        /// base list.
        /// </summary>
        public int Count { get { return base.Count; } }

        int qst30ActaulCount = 0;
        /// <summary>
        /// Nothing in this class changes the backing field, so this stays 0 whatever the list
        /// holds.
        /// </summary>
        public int QST30ActualCount { get { return qst30ActaulCount; } }
    }
}
