namespace Torlalor.INSITE.ChargeSessionHistory {
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Event data that hands the created model object from the sender to whoever handles the event.
    /// </summary>
    public class ModelArgs : System.EventArgs {
        #region 
        private IFeaturesModel mModelObject;
        #endregion

        /// <summary>
        /// to initial the IFeatures model object
        /// </summary>
        /// <param name="Modelobj">IFeature model object as a parameter</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ModelArgs(IFeaturesModel Modelobj) {
            // The reference is stored as given; a null model reaches the handler unchanged.
            mModelObject = Modelobj;
        }

        /// <summary>
        /// Getting the IFeatures Model Object
        /// </summary>
        public IFeaturesModel ModelObject {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return mModelObject;
            }
        }
    }
}
