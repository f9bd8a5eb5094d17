/*
 * Groups static conversions that turn connection, address and id values plus parameter values into
 * IArray, IStructure and ITable objects. The class is abstract and holds only static members, so
 * callers use it without creating an instance. Each conversion that returns a value returns null
 * in the code here, so callers must handle null.
 */
using Torlalor.INSITE.Kernel.DataServices.DataDefinitions;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using System;
using System.Runtime.CompilerServices;

namespace Torlalor.INSITE.Kernel.DataServices
{
  internal abstract class DataConverter
  {
    private static IMetadataServices metadataServices;

    public static IMetadataServices MetadataServices
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => (IMetadataServices) null;
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
      }
    }

    /// <summary>
    /// Builds an array from an IGroup, where the other overload below takes a single
    /// IParameterValue.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static IArray ConvertToArray(
      int connectionId,
      int sourceAddress,
      int arrayId,
      IGroup group,
      ParameterFactory parameterFactory)
    {
      return (IArray) null;
    }

    /// <summary>
    /// Returns nothing; it works on the DataDefinitions.Array passed in rather than creating a new
    /// one.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void ConvertToArray(
      DataDefinitions.Array array,
      IParameterValue arrayValue,
      ParameterFactory parameterFactory)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static IArray ConvertToArray(
      int connectionId,
      int sourceAddress,
      int arrayId,
      IParameterValue arrayValue,
      ParameterFactory parameterFactory)
    {
      return (IArray) null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static IStructure ConvertToStructure(
      int connectionId,
      int sourceAddress,
      int parameterId,
      IParameterValue structureValue,
      ParameterFactory parameterFactory)
    {
      return (IStructure) null;
    }

    /// <summary>
    /// The z values form a two-dimensional grid; xCount and yCount are shorts, so each is at most
    /// 32767.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static ITable ConvertToTable(
      int connectionId,
      int sourceAddress,
      int parameterId,
      IParameterValue[,] zValuesOf2DParameter,
      short xCount,
      short yCount)
    {
      return (ITable) null;
    }
  }
}
