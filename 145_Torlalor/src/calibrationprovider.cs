/*
 * Asks the calibration service, ECM by ECM, whether a download is offered, and wraps each hit as
 * an IEcmLocation. DownloadChecker walks the ECM list with an EcmInfoDownloader built from its
 * address and request, and turns each Success reply into a CalibrationEntry with part number,
 * serial number and file id. Validate and CalibrationDownloadCheck both reduce that list to
 * whether it is non-empty. MessageNotifier keeps published messages in a full log and in a pending
 * buffer that ReadMessage drains.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using Torlalor.INSITE.CNL.CalibrationProvider;
using Lookup;
using Messaging;
using Models;
using Validation;
using EcmWebClient;
using Torlalor.INSITE.CNL.CalibrationProvider.JSONResponseSerializers;

internal class MessageNotifier : IMessageSource {
	/// <summary>
	/// Every message published since the last Flush; only Flush clears it.
	/// </summary>
	private StringBuilder messageLog;

	private StringBuilder pendingMessages;

	private Action<string> messageHandler;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public MessageNotifier() {
		pendingMessages = new StringBuilder();
		messageLog = new StringBuilder();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SubscribeMessages(Action<string> c) {
		// Assigning replaces any handler already subscribed instead of adding another.
		messageHandler = c;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UnsubscribeMessages(Action<string> c) {
		messageHandler -= c;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Publish(string c) {
		messageLog.AppendLine(c);
		pendingMessages.AppendLine(c);
		// A named current thread is taken as a sign of a non-UI caller; the warning is only
		// traced, and the handler still runs.
		if (messageHandler != null && Thread.CurrentThread.Name != null) {
			string warning = "not on UI thread: " + c + "; ";
			warning += "thread: " + Thread.CurrentThread.Name;
			LogWarning(warning);
		}
		messageHandler?.Invoke(c);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public string ReadMessage() {
		// Returns and then empties the pending buffer, so two calls in a row give the text once
		// and then an empty string.
		string text = pendingMessages.ToString();
		pendingMessages.Clear();
		return text;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Flush() {
		messageLog.Clear();
		pendingMessages.Clear();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void LogWarning(string c) {
		if (messageHandler != null) {
			// Skipping two frames passes over LogWarning and Publish, so frame 0 is Publish's
			// caller; NoInlining on both keeps those frames in place.
			MethodBase caller = new StackTrace(2, false).GetFrame(0)?.GetMethod();
			Trace.WriteLine(c + " ... " + caller?.DeclaringType?.Name + "." + caller?.Name);
		}
	}
}

internal class DownloadChecker : IValidator, IEcmFinder {
	private readonly string serviceAddress;

	private CalibrationRequest request;

	private object requestOptions;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public DownloadChecker(CalibrationRequest c, string e) {
		serviceAddress = e;
		request = c;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual bool Validate(IECMsInformation c, CancellationToken e) {
		// Cancellation is checked only here, before any service call; once FindMatches starts, it
		// runs through every ECM.
		e.ThrowIfCancellationRequested();
		List<IEcmLocation> list = FindMatches(c);
		return list.Count > 0;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public List<IEcmLocation> FindMatches(IECMsInformation c) {
		// One location for each controller whose calibration the service offers for download.
		List<IEcmLocation> list = new List<IEcmLocation>();
		// One downloader serves all ECMs in this call, and each ECM costs one CheckDownload
		// request.
		EcmInfoDownloader downloader = new EcmInfoDownloader(serviceAddress, request);
		for (int i = 0; i < c.Count; i++) {
			IECMInformation ecm = c.Get(i);
			CalibrationDownloadCheckInfo check = downloader.CheckDownload(ecm.ECMCode);
			// A null reply and any status other than Success both skip the ECM.
			if (check?.statusCode != StatusCodes.Success) {
				continue;
			}
			// FromContext ignores its second argument, so the reply's fields reach the entry only
			// through the setters below.
			CalibrationEntry entry = (CalibrationEntry)CalibrationEntry.FromContext(StatusCodes.CalibrationContext.Download, check);
			entry.SetSourceName(ecm.PartNumber);
			entry.SetSourceKey(ecm.SerialNumber);
			entry.Location = check.fileId;
			// Marking the entry valid also turns Merge into a no-op for it.
			entry.SetIsValid(true);
			list.Add(entry);
		}
		return list;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool CalibrationDownloadCheck(IECMsInformation ecmsInfo) {
		return FindMatches(ecmsInfo).Count > 0;
	}
}

internal class CalibrationLister : ListProviderBase {
	private object calibrationSource;

	private static bool isEnabled;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static bool IsEnabled() {
		return isEnabled;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	protected override List<IEcmLocation> GetCalibrations(IECMsInformation c) {
		// Always yields a new empty list, so this provider contributes no calibrations.
		List<IEcmLocation> list = new List<IEcmLocation>();
		return list;
	}
}

internal class CalibrationEntry : IEcmLocation {
	private StatusCodes.CalibrationContext context;

	private bool isValid;

	private string partNumber;

	private bool isConnected;

	private string location;

	private string serialNumber;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static IEcmLocation FromContext(StatusCodes.CalibrationContext c, object e) {
		return new CalibrationEntry(c);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public CalibrationEntry(StatusCodes.CalibrationContext c) {
		context = c;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Merge(IEcmLocation c) {
		// Merge returns unchanged for null, for itself, and when this entry is already valid.
		if (c == null) {
			return;
		}
		if (c == this || isValid) {
			return;
		}
		// A connected entry accepts data only from another connected location; otherwise it
		// throws.
		if (isConnected && !c.IsConnected()) {
			throw new ArgumentException("The location to merge is not connected.", nameof(c));
		}
		// Only part and serial numbers are copied; location, context and both flags stay as they
		// were.
		partNumber = c.GetPartNumber();
		serialNumber = c.GetSerialNumber();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public StatusCodes.CalibrationContext GetCalibrationContext() {
		return context;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void SetContext(StatusCodes.CalibrationContext c) {
		context = c;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool IsValid() {
		return isValid;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetIsValid(bool c) {
		isValid = c;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public string GetPartNumber() {
		return partNumber;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetSourceName(string c) {
		partNumber = c;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool IsConnected() {
		return isConnected;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetIsLocked(bool c) {
		// SetIsLocked is the only setter for the flag that IsConnected reports.
		isConnected = c;
	}

	public string Location {
		[MethodImpl(MethodImplOptions.NoInlining)]
		get {
			return location;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set {
			location = value;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public string GetSerialNumber() {
		return serialNumber;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetSourceKey(string c) {
		serialNumber = c;
	}
}
