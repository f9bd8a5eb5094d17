/*
 * Adds Torlalor-specific ECM data to the base ECU and keeps such ECUs in a list that can count one
 * kind of ECM.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.ConnectionServicesPreGTIS45
{
    internal class TorlalorECU : ECU, ITorlalorECU
    {
        #region Fields

        /// <summary>
        /// -1 marks harness key values that have not been set; the marketing name starts empty
        /// rather than null.
        /// </summary>
        protected int _harnessKeyECMInstance = -1;
        protected int _harnessKeyStatus = -1;
        protected string _serviceECMMarketingName = "";
        protected bool _visible;

        #endregion

        public TorlalorECU(int Id) : base(Id)
        {
        }

        #region Properties

        public int HarnessKeyECMInstance { get { return _harnessKeyECMInstance; } internal set { _harnessKeyECMInstance = value; } }

        public int HarnessKeyStatus { get { return _harnessKeyStatus; } internal set { _harnessKeyStatus = value; } }

        public string ServiceECMMarketingName { get { return _serviceECMMarketingName; } internal set { _serviceECMMarketingName = value; } }

        public bool Visible { get { return _visible; } internal set { _visible = value; } }

        public ECMType ECMType { get; internal set; }

        /// <summary>
        /// Vehicle identification number kept in the ECM, or null when it gave none.
        /// </summary>
        public string VIN { get; internal set; }

        #endregion

    }

    internal class TorlalorECUs : List<ITorlalorECU>, ITorlalorECUs
    {

        #region Properties

        public int Count { get { return base.Count; } }

        /// <summary>
        /// OfType skips list entries that are not the concrete TorlalorECU; each counted entry must
        /// be QST and have a VIN whose check digit from GetCheckDigitInVin equals 3, so VIN must be
        /// set on QST entries.
        /// </summary>
        public int QST30ActualCount { get { return this.OfType<TorlalorECU>().Count(physEcu => physEcu.ECMType == ECMType.QST && physEcu.VIN.GetCheckDigitInVin() == 3); } }

        #endregion


    }


}
