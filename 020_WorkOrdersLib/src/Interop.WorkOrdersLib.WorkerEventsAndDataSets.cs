/*
 * Declares the managed side of a COM worker's event interface and two creatable COM data-set
 * classes. The COM source calls the late-bound `_IWorkOrdersWorkerEvents` sink by DispId, and each
 * event has a matching delegate with the same parameters. Both data-set classes keep their items
 * in a list with an integer cursor. Callers append with the Add methods, reset with `moveFirst`,
 * check `getIfEOF` before reading the current item, and then call `moveNext`. Reading and
 * advancing are separate calls, so the read methods leave the cursor where it is.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace WorkOrdersLib
{
	/// <summary>
	/// Each delegate mirrors one method of `_IWorkOrdersWorkerEvents`, with the same parameter list
	/// and marshaling; `ComVisible(false)` keeps these managed-only types out of what COM clients
	/// see. `BStr` strings cross as COM BSTRs, and `Interface`/`IUnknown` parameters arrive as COM
	/// object references.
	/// </summary>
	[ComVisible (false)]
	public delegate void _IWorkOrdersWorkerEvents_SystemConnectedEventHandler ();

	[ComVisible (false)]
	public delegate void _IWorkOrdersWorkerEvents_SystemDisconnectedEventHandler ();

	[ComVisible (false)]
	public delegate void _IWorkOrdersWorkerEvents_WorkerErrorEventHandler ([In][MarshalAs (UnmanagedType.IUnknown)] object pErrorUnk, [In] int lUnused);

	[ComVisible (false)]
	public delegate void _IWorkOrdersWorkerEvents_ImageCreatedEventHandler ([In][MarshalAs (UnmanagedType.Interface)] ADODB.Recordset prsImage);

	[ComVisible (false)]
	public delegate void _IWorkOrdersWorkerEvents_ImageCreationFailedEventHandler ([In][MarshalAs (UnmanagedType.Interface)] ADODB.Recordset precImage, [In] int imageCreationResults);

	[ComVisible (false)]
	public delegate void _IWorkOrdersWorkerEvents_TemplateTransferredEventHandler ([In][MarshalAs (UnmanagedType.BStr)] string templateID, [In][MarshalAs (UnmanagedType.Interface)] COLLECTIONLib.BSTRCollection adjustmentFailures);

	[ComVisible (false)]
	public delegate void _IWorkOrdersWorkerEvents_TemplateTransferFailedEventHandler ([In][MarshalAs (UnmanagedType.BStr)] string templateID, [In] int workOrdersTemplateTransferResults);

	[ComVisible (false)]
	public delegate void _IWorkOrdersWorkerEvents_UpdateProgressMessageEventHandler ([In][MarshalAs (UnmanagedType.BStr)] string message);

	[ComVisible (false)]
	public delegate void _IWorkOrdersWorkerEvents_UpdateProgressPercentEventHandler ([In] int percentComplete);

	[ComVisible (false)]
	public delegate void _IWorkOrdersWorkerEvents_ConnectionInitializationFailedEventHandler ();

	[ComVisible (false)]
	public delegate void _IWorkOrdersWorkerEvents_SystemConnectedInvalidStateEventHandler ();

	[ComVisible (false)]
	public delegate void _IWorkOrdersWorkerEvents_UpgradeProgressUpdateEventHandler ([In] int percentComplete, [In] int itemsComplete);

	[ComVisible (false)]
	public delegate void _IWorkOrdersWorkerEvents_UpgradeTaskUpdateEventHandler ([In] int conversionTaskType);

	/// <summary>
	/// `plShouldPurge` is passed by reference, so whatever the handler leaves in it is what the
	/// event source reads back after the call.
	/// </summary>
	[ComVisible (false)]
	public delegate void _IWorkOrdersWorkerEvents_LegacyUpdateFailedEventHandler ([In] int lFailedTemplates, [In] int lFailedImages, [In] ref bool plShouldPurge);

	/// <summary>
	/// `pNonUpgradableData` is an out parameter, so every handler must assign it before returning,
	/// even if only to null.
	/// </summary>
	[ComVisible (false)]
	public delegate void _IWorkOrdersWorkerEvents_UpgradeCompletedEventHandler ([MarshalAs (UnmanagedType.IUnknown)] out object pNonUpgradableData);

	[ComVisible (false)]
	public delegate void _IWorkOrdersWorkerEvents_UpgradeFailedEventHandler ([In] WorkOrdersLib.WOUpgradeError enumWOUpgradeError);

	[ComVisible (false)]
	public delegate void _IWorkOrdersWorkerEvents_UpdateProgressExportAllEventHandler ([In] int percent, [In] bool vbCanceled);

	[ComVisible (false)]
	public delegate void _IWorkOrdersWorkerEvents_UnExportedImageListEventHandler ([MarshalAs (UnmanagedType.Interface)] COLLECTIONLib.BSTRCollection pColl);

	/// <summary>
	/// Both `plUserResponse` and `vbForAllFile` are out parameters that the handler must assign;
	/// they carry the reply back to the code that raised the event.
	/// </summary>
	[ComVisible (false)]
	public delegate void _IWorkOrdersWorkerEvents_DisplayImageConflictDialogEventHandler ([In][MarshalAs (UnmanagedType.BStr)] string szImageFileDescription, out int plUserResponse, out bool vbForAllFile);

	[ComVisible (false)]
	public delegate void _IWorkOrdersWorkerEvents_ActivateImageEventHandler ([In][MarshalAs (UnmanagedType.Interface)] ADODB.Recordset pImagesRecordset);

	[ComVisible (false)]
	public delegate void _IWorkOrdersWorkerEvents_SystemConnectionInterruptedEventHandler ();

	[ComVisible (false)]
	public delegate void _IWorkOrdersWorkerEvents_SystemConnectionRestoredEventHandler ();

	[ComVisible (false)]
	public delegate void _IWorkOrdersWorkerEvents_CloseProgressDialogEventHandler ();

	/// <summary>
	/// Dispatch-only event interface: because it is `InterfaceIsIDispatch`, calls arrive through
	/// IDispatch by the DispIds below (1 through 0x17, one per method, 23 in all), so each DispId
	/// must stay paired with its method.
	/// </summary>
	[TypeLibType (TypeLibTypeFlags.FDispatchable)]
	[Guid ("82C6C01E-D624-4616-8D11-46AB1C777294")]
	[InterfaceType (ComInterfaceType.InterfaceIsIDispatch)]
	[ComImport]
	public interface _IWorkOrdersWorkerEvents
	{
		[MethodImpl (MethodImplOptions.InternalCall)]
		[DispId (0x00000001)]
		void SystemConnected ();
		[MethodImpl (MethodImplOptions.InternalCall)]
		[DispId (0x00000002)]
		void SystemDisconnected ();
		[MethodImpl (MethodImplOptions.InternalCall)]
		[DispId (0x00000003)]
		void WorkerError ([In][MarshalAs (UnmanagedType.IUnknown)] object pErrorUnk, [In] int lUnused);
		[MethodImpl (MethodImplOptions.InternalCall)]
		[DispId (0x00000004)]
		void ImageCreated ([In][MarshalAs (UnmanagedType.Interface)] ADODB.Recordset prsImage);
		[MethodImpl (MethodImplOptions.InternalCall)]
		[DispId (0x00000005)]
		void ImageCreationFailed ([In][MarshalAs (UnmanagedType.Interface)] ADODB.Recordset precImage, [In] int imageCreationResults);
		[MethodImpl (MethodImplOptions.InternalCall)]
		[DispId (0x00000006)]
		void TemplateTransferred ([In][MarshalAs (UnmanagedType.BStr)] string templateID, [In][MarshalAs (UnmanagedType.Interface)] COLLECTIONLib.BSTRCollection adjustmentFailures);
		[MethodImpl (MethodImplOptions.InternalCall)]
		[DispId (0x00000007)]
		void TemplateTransferFailed ([In][MarshalAs (UnmanagedType.BStr)] string templateID, [In] int workOrdersTemplateTransferResults);
		[MethodImpl (MethodImplOptions.InternalCall)]
		[DispId (0x00000008)]
		void UpdateProgressMessage ([In][MarshalAs (UnmanagedType.BStr)] string message);
		[MethodImpl (MethodImplOptions.InternalCall)]
		[DispId (0x00000009)]
		void UpdateProgressPercent ([In] int percentComplete);
		[MethodImpl (MethodImplOptions.InternalCall)]
		[DispId (0x0000000A)]
		void ConnectionInitializationFailed ();
		[MethodImpl (MethodImplOptions.InternalCall)]
		[DispId (0x0000000B)]
		void SystemConnectedInvalidState ();
		[MethodImpl (MethodImplOptions.InternalCall)]
		[DispId (0x0000000C)]
		void UpgradeProgressUpdate ([In] int percentComplete, [In] int itemsComplete);
		[MethodImpl (MethodImplOptions.InternalCall)]
		[DispId (0x0000000D)]
		void UpgradeTaskUpdate ([In] int conversionTaskType);
		/// <summary>
		/// `plShouldPurge` is by reference here as well, so the sink's assignment is returned to
		/// the caller.
		/// </summary>
		[MethodImpl (MethodImplOptions.InternalCall)]
		[DispId (0x0000000E)]
		void LegacyUpdateFailed ([In] int lFailedTemplates, [In] int lFailedImages, ref bool plShouldPurge);
		/// <summary>
		/// The sink must assign `pNonUpgradableData`, which is marshaled back as a raw IUnknown.
		/// </summary>
		[MethodImpl (MethodImplOptions.InternalCall)]
		[DispId (0x0000000F)]
		void UpgradeCompleted ([MarshalAs (UnmanagedType.IUnknown)] out object pNonUpgradableData);
		[MethodImpl (MethodImplOptions.InternalCall)]
		[DispId (0x00000010)]
		void UpgradeFailed ([In] WorkOrdersLib.WOUpgradeError enumWOUpgradeError);
		[MethodImpl (MethodImplOptions.InternalCall)]
		[DispId (0x00000011)]
		void UpdateProgressExportAll ([In] int percent, [In] bool vbCanceled);
		[MethodImpl (MethodImplOptions.InternalCall)]
		[DispId (0x00000012)]
		void UnExportedImageList ([MarshalAs (UnmanagedType.Interface)] COLLECTIONLib.BSTRCollection pColl);
		/// <summary>
		/// Two out parameters hand the sink's answer back to the caller through the dispatch call.
		/// </summary>
		[MethodImpl (MethodImplOptions.InternalCall)]
		[DispId (0x00000013)]
		void DisplayImageConflictDialog ([In][MarshalAs (UnmanagedType.BStr)] string szImageFileDescription, out int plUserResponse, out bool vbForAllFile);
		[MethodImpl (MethodImplOptions.InternalCall)]
		[DispId (0x00000014)]
		void ActivateImage ([In][MarshalAs (UnmanagedType.Interface)] ADODB.Recordset pImagesRecordset);
		[MethodImpl (MethodImplOptions.InternalCall)]
		[DispId (0x00000015)]
		void SystemConnectionInterrupted ();
		[MethodImpl (MethodImplOptions.InternalCall)]
		[DispId (0x00000016)]
		void SystemConnectionRestored ();
		[MethodImpl (MethodImplOptions.InternalCall)]
		[DispId (0x00000017)]
		void CloseProgressDialog ();
	}

	/// <summary>
	/// Int-backed so each value passes as a plain 32-bit integer in COM calls.
	/// </summary>
	public enum conversionTaskType : int
	{
		CTT_Unknown = 0,
		CTT_Image = 1,
		CTT_Template = 2,
	}

	/// <summary>
	/// Creatable COM coclass that collects work orders and steps through them. Its server is this
	/// code: the work orders are kept in a list with a current position.
	/// </summary>
	[TypeLibType (TypeLibTypeFlags.FCanCreate)]
	[Guid ("D817E44F-3E13-4033-A3A4-02A51CEDBAA4")]
	[ClassInterface (ClassInterfaceType.None)]
	public class workOrderDataSetClass : IWorkOrderDataSet, workOrderDataSet
	{
		/// <summary>
		/// Items are kept in insertion order; the cursor indexes into this list.
		/// </summary>
		private readonly List<WorkOrderData> workOrders = new List<WorkOrderData> ();
		/// <summary>
		/// Cursor index, starting at 0 by default and ranging from 0 to `workOrders.Count`; a value
		/// equal to `Count` is the end-of-data state.
		/// </summary>
		private int position;

		/// <summary>
		/// Appends one `WorkOrderItem`, renaming COM-style parameters onto its properties
		/// (`bstrName` to `Name`, `lSysType` to `SysType`, and so on). The cursor is not touched:
		/// with two items and the cursor at 2 (EOF), adding a third makes `getIfEOF` false again.
		/// </summary>
		[DispId (0x00000001)]
		public virtual void AddWorkOrdersToDataList ([In][MarshalAs (UnmanagedType.BStr)] string WOID, [In] int WOSystemType, [In][MarshalAs (UnmanagedType.BStr)] string WOEngineSN, [In][MarshalAs (UnmanagedType.BStr)] string WorkorderRecordSetWOID, [In][MarshalAs (UnmanagedType.BStr)] string bstrName, [In] int lSysType, [In][MarshalAs (UnmanagedType.BStr)] string bstrCustomerName, [In][MarshalAs (UnmanagedType.BStr)] string bstrVUnitNumber, [In][MarshalAs (UnmanagedType.BStr)] string serialno, [In][MarshalAs (UnmanagedType.BStr)] string cssJobId, [In] DateTime repairdate, [In] DateTime modifieddate)
		{
			workOrders.Add (new WorkOrderItem { WOID = WOID, WOSystemType = WOSystemType, WOEngineSN = WOEngineSN, WorkorderRecordSetWOID = WorkorderRecordSetWOID, Name = bstrName, SysType = lSysType, CustomerName = bstrCustomerName, VUnitNumber = bstrVUnitNumber, SerialNo = serialno, CSSJobId = cssJobId, RepairDate = repairdate, ModifiedDate = modifieddate });
		}

		/// <summary>
		/// Rewinds the cursor to the first item; on an empty list the set is then immediately at
		/// EOF.
		/// </summary>
		[MethodImpl (MethodImplOptions.PreserveSig)]
		[DispId (0x00000002)]
		public virtual void moveFirst ()
		{
			position = 0;
		}
		/// <summary>
		/// Copies four fields of the item under the cursor into the out parameters without
		/// advancing; the caller pairs this with `moveNext` to step through the list.
		/// </summary>
		[DispId (0x00000003)]
		public virtual void getNext ([MarshalAs (UnmanagedType.BStr)] out string WOID, out int WOSystemType, [MarshalAs (UnmanagedType.BStr)] out string WOEngineSN, [MarshalAs (UnmanagedType.BStr)] out string WorkorderRecordSetWOID)
		{
			WorkOrderData workOrder = WorkOrderItem.Current (workOrders, position);
			WOID = workOrder.WOID;
			WOSystemType = workOrder.WOSystemType;
			WOEngineSN = workOrder.WOEngineSN;
			WorkorderRecordSetWOID = workOrder.WorkorderRecordSetWOID;
		}

		/// <summary>
		/// True once the cursor reaches or passes the count; for 3 items it is false at positions
		/// 0, 1 and 2, and true after the third `moveNext` brings it to 3.
		/// </summary>
		[MethodImpl (MethodImplOptions.PreserveSig)]
		[DispId (0x00000004)]
		public virtual bool getIfEOF ()
		{
			return position >= workOrders.Count;
		}

		[MethodImpl (MethodImplOptions.PreserveSig)]
		[DispId (0x00000005)]
		public virtual int getCount ()
		{
			return workOrders.Count;
		}
		/// <summary>
		/// Passes the current position to `WorkOrderItem.Current` before advancing, then moves the
		/// cursor one item forward.
		/// </summary>
		[DispId (0x00000006)]
		public virtual void moveNext ()
		{
			WorkOrderItem.Current (workOrders, position);
			position++;
		}
		/// <summary>
		/// Returns the item under the cursor, or null at EOF, so callers can loop until null. It
		/// does not advance; `moveNext` is still needed between reads.
		/// </summary>
		[MethodImpl (MethodImplOptions.PreserveSig)]
		[DispId (0x00000007)]
		[return: MarshalAs (UnmanagedType.Interface)]
		public virtual WorkOrderData getNextWorkOrderData ()
		{
			return getIfEOF () ? null : workOrders[position];
		}
	}

	/// <summary>
	/// Creatable COM coclass that collects work order images and steps through them, kept like
	/// workOrderDataSetClass.
	/// </summary>
	[TypeLibType (TypeLibTypeFlags.FCanCreate)]
	[Guid ("77E6C9FB-A088-4B29-8211-8802F17B0BD7")]
	[ClassInterface (ClassInterfaceType.None)]
	public class workorderImagesDataSetClass : IWorkOrderImagesDataSet, workorderImagesDataSet
	{
		/// <summary>
		/// Image items in insertion order; items built here and items handed in through
		/// `AddWorkOrderImageToDataList` share this one list.
		/// </summary>
		private readonly List<workOrderImagesData> images = new List<workOrderImagesData> ();
		/// <summary>
		/// Cursor with the same 0-to-Count range and EOF meaning as in the work-order set.
		/// </summary>
		private int position;

		/// <summary>
		/// Builds a `WorkOrderImageItem` from the parameters and appends it without moving the
		/// cursor.
		/// </summary>
		[DispId (0x00000001)]
		public virtual void AddWorkOrderImageDataToList ([In][MarshalAs (UnmanagedType.BStr)] string bstrWOID, [In][MarshalAs (UnmanagedType.BStr)] string bstrFileName, [In][MarshalAs (UnmanagedType.BStr)] string bstrFilePath, [In] int lECMType, [In][MarshalAs (UnmanagedType.BStr)] string bstrSourceAddress, [In] int lType, [In] int lState, [In] DateTime startDate, [In][MarshalAs (UnmanagedType.BStr)] string bstrImageIdentifier, [In][MarshalAs (UnmanagedType.BStr)] string bstrVersion, [In][MarshalAs (UnmanagedType.BStr)] string bstrImageName, [In][MarshalAs (UnmanagedType.BStr)] string bstrServiceECMMktName, [In][MarshalAs (UnmanagedType.BStr)] string ecmName, [In][MarshalAs (UnmanagedType.BStr)] string bstrName)
		{
			images.Add (new WorkOrderImageItem { WOID = bstrWOID, FileName = bstrFileName, FilePath = bstrFilePath, ECMType = lECMType, SourceAddress = bstrSourceAddress, Type = lType, State = lState, StartDate = startDate, ImageIdentifier = bstrImageIdentifier, Version = bstrVersion, ImageName = bstrImageName, ServiceECMMktName = bstrServiceECMMktName, ECMName = ecmName, Name = bstrName });
		}

		[MethodImpl (MethodImplOptions.PreserveSig)]
		[DispId (0x00000002)]
		public virtual void moveFirst ()
		{
			position = 0;
		}

		/// <summary>
		/// Same end test as the work-order set: `position &gt;= images.Count`.
		/// </summary>
		[DispId (0x00000003)]
		[MethodImpl (MethodImplOptions.PreserveSig)]
		public virtual bool getIfEOF ()
		{
			return position >= images.Count;
		}

		[MethodImpl (MethodImplOptions.PreserveSig)]
		[DispId (0x00000004)]
		public virtual int getCount ()
		{
			return images.Count;
		}
		/// <summary>
		/// Like the work-order set, passes the current position to `WorkOrderItem.Current` before
		/// incrementing the cursor.
		/// </summary>
		[DispId (0x00000005)]
		public virtual void moveNext ()
		{
			WorkOrderItem.Current (images, position);
			position++;
		}

		/// <summary>
		/// Returns the image under the cursor without advancing, or null once the cursor has
		/// reached the count.
		/// </summary>
		[MethodImpl (MethodImplOptions.PreserveSig)]
		[DispId (0x00000006)]
		[return: MarshalAs (UnmanagedType.Interface)]
		public virtual workOrderImagesData getNextWorkOrderImagesData ()
		{
			return getIfEOF () ? null : images[position];
		}

		/// <summary>
		/// Builds a new, independent set whose list holds references to the same items whose `WOID`
		/// equals `bstrWOID`. Matching uses C# string `==`, which is exact and case-sensitive, and
		/// the new set's cursor starts at 0. If nothing matches, the result is an empty set that is
		/// at EOF right away.
		/// </summary>
		[DispId (0x00000007)]
		[MethodImpl (MethodImplOptions.PreserveSig)]
		[return: MarshalAs (UnmanagedType.Interface)]
		public virtual workorderImagesDataSet getImageDataForWorkOrder ([MarshalAs (UnmanagedType.BStr)] string bstrWOID)
		{
			workorderImagesDataSetClass imagesOfWorkOrder = new workorderImagesDataSetClass ();
			imagesOfWorkOrder.images.AddRange (images.FindAll (image => image.WOID == bstrWOID));
			return imagesOfWorkOrder;
		}
		/// <summary>
		/// Appends a caller-supplied image object as-is, unlike `AddWorkOrderImageDataToList`,
		/// which builds a new item. Later changes to that object therefore show through this set.
		/// </summary>
		[DispId (0x00000008)]
		public virtual void AddWorkOrderImageToDataList ([MarshalAs (UnmanagedType.Interface)] workOrderImagesData workOrderImagesData)
		{
			images.Add (workOrderImagesData);
		}
	}
}
