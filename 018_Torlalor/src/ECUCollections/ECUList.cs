/*
 * List of IECU objects exposed as an IECUs collection, with no added behavior.
 */
using System.Collections.Generic;

using Torlalor.INSITE.Kernel.ECMServicesAPI;


namespace ECUCollections
{
  class ECUList : List<IECU>, IECUs
  {
  }
}
