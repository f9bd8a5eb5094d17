using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.MetadataServices;
using System.Runtime.CompilerServices;

namespace Torlalor.INSITE.Kernel.DataServices
{
  /// <summary>
  /// Carries what is needed to convert one array: the array itself, its Core II array information
  /// and its array definition.
  /// </summary>
  public class ArrayCoversionInfo
  {
    private IArray arrayToConvert;
    private ICoreIIArrayInformation coreIIArrayInfo;
    private IArrayDefinition arrayDefinition;

    public IArray ArrayToConvert
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => (IArray) null;
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
      }
    }

    public ICoreIIArrayInformation CoreIIArrayInfo
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => (ICoreIIArrayInformation) null;
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
      }
    }

    public IArrayDefinition ArrayDefinition
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => (IArrayDefinition) null;
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
      }
    }
  }
}
