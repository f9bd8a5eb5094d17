/*
 * Contract for the CSS add-in presenter, driven by host callbacks: ECM connection established,
 * terminated, interrupted and restored; work order data available, cancelled or deleted;
 * calibration selection and PDD calibration download begin and end; plus a check and a callback
 * for sending to CSS.
 */
using CONMANEVENTSLib;

namespace Torlalor.INSITE.AddIns.CSS.Presenter;

public interface ICSSPresenter
{
	object Kernel { get; set; }

	int Coockies { get; set; }

	void ECMConnectionEstablished(string connectionId, ConnectionStatusEnum status);

	void ECMConnectionTerminated(string connectionId);

	void ECMConnectionInterrupted();

	void ECMConnectionRestored();

	bool CanSendToCSS();

	void SendToCSSCallback();

	void WorkOrderDataAvailable(string connectionId, string imageName);

	void WorkOrderCancelled(string connectionId, string imageName);

	void WorkOrderDeleted(string connectionId, string[] imageName);

	void CloseInProgressOperations();

	void InitApplication(object application);

	void CalSelectionBegin();

	void CalSelectionEnd();

	void CalSelectionAbort();

	bool setCssJobIdSettings(string cJobId);

	void PDDCalDownloadBegin();

	void PDDCalDownloadEnd();
}
