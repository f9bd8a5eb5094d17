/*
 * Declares a static dictionary that maps an array id to a map of field-id integer pairs, and a
 * lookup by array and field id that returns 0 for any input.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Torlalor.INSITE.Kernel.DataServices
{
  public abstract class LegacyCoreIIArrayMappings
  {
    private static Dictionary<int, Dictionary<int, int>> legacyMappings;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int GetLegacyArrayParameterId(int arrayId, int actualFieldId)
    {
      return 0;
    }
  }
}
