/*
 * Public provider contract exposed to COM, which receives its setup, workspace path and ECM
 * information and then starts a search or shows a search dialog.
 */
using System;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.CNL.CalibrationProvider;

/// <summary>
/// COM clients bind to this interface by its Guid and member order, so changing either breaks
/// existing callers.
/// </summary>
[ComVisible(true)]
[Guid("A40EA10C-F206-40D6-9262-B260B60DA43D")]
public interface ICalibrationProvider
{
    /// <summary>
    /// kernel and shell are typed as object, so any COM object can be passed in.
    /// </summary>
    void Initialize(object kernel, object shell, string toolInstance);

    void SetCalibrationWorkspacePath(string calWorkspacePath);

    void SetECMsInformation(IECMsInformation ecmsInformation);

    void StartSearch(bool bIsConnectFromConMan);

    void ShowCalibrationSearchDialog();
}
