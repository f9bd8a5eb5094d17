/*
 * Model contract: raw values are read by integer parameter id but display info by string id, and
 * BeginMonitoring returns nothing, so updates and errors arrive through the two events.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.CNL.Errors;
using ECMSERVICESAPILib;
using Torlalor.INSITE.CNL.Localization;

namespace Torlalor.INSITE.AFTDPFAbsenceHistory
{
    public interface IFeatureModel
    {
        void BeginMonitoring();
        
        string GetParameterRawValue(int parameterId);

        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

        ICollection<FeatureLogParameters> InternalReadRDPFAEIParmArray();
        

        /// <summary>
        /// The kernel arrives typed only as object, alongside its registry path, connection id and
        /// module id.
        /// </summary>
        void SetKernel(string registryPath, object kernel, string bstrConnetionId, int ModuleID);
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;
    }
}
