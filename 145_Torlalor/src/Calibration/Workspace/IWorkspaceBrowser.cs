/*
 * Contract for browsing a workspace, which passes status messages as strings to callbacks
 * registered and removed through its listener methods.
 */
using System;

namespace Calibration.Workspace;

internal interface IWorkspaceBrowser
{
	void AddStatusListener(Action<string> listener);

	void RemoveStatusListener(Action<string> listener);

	void OpenFile(string path);

	string GetSelectedPath();

	void Refresh();
}
