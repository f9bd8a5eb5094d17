/*
 * Model contract for the feature. It reads feature log rows through a kernel connection, reports
 * problems through the ErrorOccurred event, and exposes the connection type.
 */
using Torlalor.JALNOTEC.CNL.Errors;
using Torlalor.JALNOTEC.CNL.Localization;
using ECMSERVICESAPILib;
using System;
using System.Collections.Generic;

namespace Torlalor.JALNOTEC.LOMMetricHistory
{
    public interface IFeaturesModel
    {
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;
        ConnectionTypesEnum ConnectionType { get; }
        /// <summary>
        /// The row count comes back through the out parameter alongside the collection, and the
        /// localized string provider is passed in per call.
        /// </summary>
        ICollection<FeatureLogParameters> InternalReadLogArray(ILocalizedStringProvider stringProvider, out int numberOfRows);
        /// <summary>
        /// The registry path, kernel, connection id and module id are supplied together here.
        /// </summary>
        void SetKernel(string registryPath, object kernel, string bstrConnetionId, int ModuleID);
        bool CheckFeatureEnable(int parameter);
        int ExecuteOperation();
    }
}
