/*
 * Contract for the CSS add-in model: it is initialized with kernel and shell objects, stores and
 * returns the CSS arguments, builds CSS data as a string for the first or second request, tracks
 * work order image names, and reports connection type, core and module state and module count.
 */
using System.Collections.Generic;
using CONMANEVENTSLib;
using Torlalor.INSITE.AddIns.CSS.Helper;
using Torlalor.JALNOTEC.AddIns.CSS.Helper;
using Torlalor.INSITE.CNL.FaultDataProvider;
using ECMSERVICESAPILib;

namespace Torlalor.INSITE.AddIns.CSS.Model;

public interface ICSSModel
{
	List<string> ImagesListToExport { get; set; }

	List<string> DeletedImagesName { get; set; }

	void Initialize(object kernel, object shell);

	void SetCSSArguments(CSSArgument cssArgument);

	CSSArgument GetCSSArguments();

	string GetCSSData(bool bFirstRequest);

	void ClearCSSData();

	ConnectionTypesEnum GetConnectionType();

	/// <summary>
	/// The name is spelled IsModuldeCoreII, and implementers and callers must use it exactly.
	/// </summary>
	bool IsModuldeCoreII();

	bool IsModuleRomBooted();

	ModuleState GetModuleState();

	void SetConnectionId(int connectionId);

	void SetWOImageName(string imageName);

	void ClearWOImageName(string imageName);

	void SetConnectionStatus(ConnectionStatusEnum connectionStatus);

	string GetToolInstance();

	void RecollectFCAData();

	List<PrognosticsPopupData> GetPrognosticsData();

	bool GetPrognosticsFlag();

	int GetModuleCount();
}
