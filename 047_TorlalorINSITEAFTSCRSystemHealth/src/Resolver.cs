using System;
using System.Collections.Generic;

namespace Torlalor.INSITE.CNL.Factory
{
  /// <summary>
  /// The services a feature registers for the process, one object for each interface; a later
  /// registration replaces the earlier one.
  /// </summary>
  public static class Resolver
  {
    private static readonly Dictionary<Type, object> mServices = new Dictionary<Type, object>();

    public static void Register(Type serviceType, object service)
    {
      lock (mServices)
      {
        mServices[serviceType] = service;
      }
    }
  }
}
