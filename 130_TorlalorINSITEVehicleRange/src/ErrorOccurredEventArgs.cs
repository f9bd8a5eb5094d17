using System;

namespace Torlalor.INSITE.VehicleRange
{
    /// <summary>
    /// Class to carry the error data from the Vehicle Range feature module
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        /// <summary>
        /// The CNL level error
        /// </summary>
        /// The part's own FeatureError (a value, so it starts as None).
        private FeatureError m_Error = FeatureError.None;

        /// <summary>
        /// Gets the error that ocurred 
        /// </summary>
        /// <returns>A FeatureError value object containing information about the error</returns>
        public FeatureError Error
        {
            // The setter is private, so the error can only be set from inside this class and stays
            // fixed after construction.
            get { return m_Error; }
            private set { m_Error = value; }
        }
        /// <summary>
        /// The constructor for the object
        /// </summary>
        /// <param name="error">A CNL.Errors.FeatureError with the error that occurred</param>
        public ErrorOccurredEventArgs(FeatureError error)
        {
            Error = error;
        }
    }
}
