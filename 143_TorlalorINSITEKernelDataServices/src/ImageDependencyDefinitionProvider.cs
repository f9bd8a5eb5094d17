/*
 * Answers every dependency-evaluator query with a fixed result that ignores its arguments. Read
 * and write checks report blocked, limits and dependency lists come back null, and desired-value
 * calls report success without storing anything. No member reads the fields, so calls need no
 * particular order and hold no state between them.
 */
using Torlalor.INSITE.Kernel.CommunicationServicesPreGTIS45;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using Torlalor.INSITE.Kernel.ICLServices;
using Torlalor.INSITE.Kernel.INSITEImageReaderPreGTIS45;
using System.Collections.Generic;

namespace Torlalor.INSITE.Kernel.DataServicesPreGTIS45
{
  internal class ImageDependencyDefinitionProvider : IDependencyEvaluator
  {
    private int EventNumber;
    private IINSITEImagePreGTIS45 Image;
    private IICLMetadataProvider iclMetadataProvider;
    private int ConnectorId;

    /// <summary>
    /// Always 0, whatever connection was passed to the constructor.
    /// </summary>
    public int ConnectionId => 0;

    public IReader Reader
    {
      // The getter always yields null and the setter discards the assigned reader, so a reader set
      // here cannot be read back.
      get { return (IReader) null; }
      set { }
    }

    public bool IsReadBlocked(int sourceAddress, int parameterId) => true;

    public bool IsReadBlocked(int parameterId, out int actualSourceAddress)
    {
      // The out parameter is assigned before returning, as C# requires, so callers always receive
      // source address 0.
      actualSourceAddress = 0;
      return true;
    }

    public bool IsWriteBlocked(int sourceAddress, int parameterId) => true;

    /// <summary>
    /// Returns true even though IsWriteBlocked also returns true for the same arguments.
    /// </summary>
    public bool IsWritable(int sourceAddress, int parameterId) => true;

    public IParameterValue GetLowerLimit(int sourceAddress, int parameterId) => (IParameterValue) null;

    public IParameterValue GetUpperLimit(int sourceAddress, int parameterId) => (IParameterValue) null;

    public IList<IDependencyDefinition> CheckDependencies(int parameterId, int sourceAddress) => (IList<IDependencyDefinition>) null;

    public IList<int> CheckGroupReadDependencies(
      int sourceAddress,
      ref IList<int> parameterIds)
    {
      return (IList<int>) null;
    }

    public bool HasDesiredValue(int sourceAddress, int parameterId) => true;

    public bool ClearDesiredValue(int sourceAddress, int parameterId) => true;

    public bool SetDesiredValue<T>(int sourceAddress, int parameterId, T desiredValue) => true;

    /// <summary>
    /// Yields 0 for numeric T and null for reference T, regardless of any earlier SetDesiredValue
    /// call.
    /// </summary>
    public T GetDesiredValue<T>(int sourceAddress, int parameterId) => default (T);

    /// <summary>
    /// The connection argument is ignored, so all four fields keep their defaults of 0 or null.
    /// </summary>
    public ImageDependencyDefinitionProvider(IConnection connection)
    {
    }
  }
}
