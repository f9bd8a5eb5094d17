/*
 * Declares a COM-visible interface for showing, initializing and closing a prioritized fault view
 * per connection ID.
 */
using System;
using System.Runtime.InteropServices;
using Torlalor.INSITE.CNL.Common;

namespace Torlalor.INSITE.CNL.PrioritizedFaultComponent
{
  /// <summary>
  /// The fixed GUID gives COM clients a constant interface ID across builds.
  /// </summary>
  [Guid("5E5BAD7C-654A-4D39-920F-FF69FA91127C")]
  [ComVisible(true)]
  public interface IPrioritizedFaults
  {
    void ShowFaults(int connectionID);

    bool InitializeFaultPackage(object kernel, object shell);

    void ClosePrioritizedFaultsView(bool synchronous);

    void UnsubscribeEvents();

    void InitOnConnect(int connectionID);
  }
}
