/*
 * Declares a COM dispatch callback that reports template transfer status together with a
 * completion percentage.
 */
using System;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    [ComVisible(true)]
    [Guid("FB1B1510-2A41-4A9A-BEB2-4792731AA90F")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITemplateEvents
    {
        void OnTransferringTemplate(TemplateTransferStatus status,  int percentComplete);
    }
}
