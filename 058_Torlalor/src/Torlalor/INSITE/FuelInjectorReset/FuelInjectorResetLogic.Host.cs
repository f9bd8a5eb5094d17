namespace Torlalor.INSITE.FuelInjectorReset
{
    public partial class FuelInjectorResetLogic
    {
        private ECMObject ecmObject;

        /// <summary>
        /// The ECM the feature works on, made once the helper has its kernel; null before.
        /// </summary>
        public ECMObject ECMObject
        {
            get
            {
                if (ecmObject == null && ECMServices != null)
                {
                    ecmObject = new ECMObject(this);
                }
                return ecmObject;
            }
        }

        /// <summary>
        /// The source addresses of the ECMs selected for the feature: the helper's ECM; null when
        /// there is none.
        /// </summary>
        public string[] SelectedSAIDs
        {
            get { return ECMObject == null || ECMObject.SourceAddressId == null ? null : new[] { ECMObject.SourceAddressId }; }
        }

        /// <summary>
        /// The kind of device selected: this host opens features on ECMs.
        /// </summary>
        public DeviceType SelectedDeviceFlags
        {
            get { return DeviceType.ECM; }
        }
    }
}
