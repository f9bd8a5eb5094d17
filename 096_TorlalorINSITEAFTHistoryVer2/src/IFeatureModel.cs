/*
 * Defines the data side of the feature: reading log entries as collections of parameters, giving
 * display text for a parameter, and raising an event when an error occurs.
 */
using Torlalor.INSITE.CNL.Errors;
using System;
using System.Collections.Generic;

namespace Torlalor.INSITE.AFTHistoryVer2
{
  public interface IFeatureModel
  {
    event EventHandler<FeatureErrorOccurredEventArgs> ErrorOccurred;

    ICollection<FeatureParameters> InternalReadLogArray();

    ICollection<FeatureParameters> InternalReadLogStruct(int SelectedParameterIndex);

    string GetParameterDisplayInfo(int parameterId);
    void setKernel(string registryPath, object kernel, string bstrConnetionId, int ModuleID);
  }
}
