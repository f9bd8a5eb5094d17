using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Torlalor.INSITE.InjectorPerformanceTest;

/// <summary>
/// Provides an object that can be used to provide updated service results. Because
/// there are multiple test points, each one gets in its turn. This event gets pushed
/// after each test point though each though it is skipped
/// </summary>
public class ServiceResultUpdatedEventArgs : EventArgs
{
    /// <summary>
    /// Creates an instance of the event arguments class
    /// </summary>
    /// <param name="serviceResult">the service results to provide</param>
    /// <param name="numTestPoints">the number of test points</param>
    public ServiceResultUpdatedEventArgs(
        List<Dictionary<string, string>> serviceResult,
        int numTestPoints)
    {
        // The list is stored as given, not copied, so changes the raiser makes to it or its
        // dictionaries after raising are seen by every handler. A null list is accepted here too.
        ServiceResult = serviceResult;
        // Nothing checks this against the list's count; handlers that need the test point count
        // should read it from here rather than assume the two match.
        NumTestPoints = numTestPoints;
    }

    /// <summary>
    /// The service result
    /// </summary>
    public List<Dictionary<string, string>> ServiceResult { get; set; }
        
    /// <summary>
    /// The number of test points
    /// </summary>
    public int NumTestPoints { get; set; }
}
