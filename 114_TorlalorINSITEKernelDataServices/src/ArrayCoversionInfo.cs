/*
 * Bundles an IArray, its ICoreIIArrayInformation and its IArrayDefinition as three plain
 * read-write properties, each backed by a private field. Nothing is checked on assignment, so any
 * property may be null and they can be set in any order. Every accessor is NoInlining, so each
 * stays a separate call.
 */
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.MetadataServices;
using System.Runtime.CompilerServices;

namespace Torlalor.INSITE.Kernel.DataServices
{
  public class ArrayCoversionInfo
  {
    private IArray arrayToConvert;
    private ICoreIIArrayInformation coreIIArrayInfo;
    private IArrayDefinition arrayDefinition;

    public IArray ArrayToConvert
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => arrayToConvert;
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        arrayToConvert = value;
      }
    }

    public ICoreIIArrayInformation CoreIIArrayInfo
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => coreIIArrayInfo;
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        coreIIArrayInfo = value;
      }
    }

    public IArrayDefinition ArrayDefinition
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => arrayDefinition;
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        arrayDefinition = value;
      }
    }
  }
}
