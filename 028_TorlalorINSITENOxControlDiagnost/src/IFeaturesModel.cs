/*
 * Defines the model contract. The model is set up with a registry path, kernel, connection id and
 * module id. It returns three event logs as collections of FeatureLogParameters and answers
 * raw-value and support queries by integer id. It reports failures through ErrorOccurred as an
 * integer code.
 */
using System;
using System.Collections.Generic;

namespace Torlalor.INSITE.NOxControlDiagnosticHistory
{
    public interface IFeaturesModel
    {
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;
        ICollection<FeatureLogParameters> InternalReadSelectiveCatalystErrorEventArray();
        ICollection<FeatureLogParameters> InternalReadDiselExhaustFluidQualitySensorErrorEventArray();
        ICollection<FeatureLogParameters> InternalReadDiselExhaustFluidTankManagerErrorEventArray();
        void SetKernel(string registryPath, object kernel,string bstrConnetionId, int ModuleID);
        string GetParameterRawValue(int parameterId);
        bool IsTISSupported(int tisId);
    }
}
