using System;

namespace Torlalor.JALNOTEC.LOMMetricHistory
{
    /// <summary>
    /// Hands the page's model (its helper) to the presenter.
    /// </summary>
    public class ModelArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the ModelArgs class.
        /// </summary>
        /// <param name="modelObject">The feature model.</param>
        public ModelArgs(IFeaturesModel modelObject)
        {
            ModelObject = modelObject;
        }

        /// <summary>
        /// The feature model.
        /// </summary>
        public IFeaturesModel ModelObject { get; private set; }
    }
}
