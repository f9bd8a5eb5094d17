using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace WorkOrdersLib
{
	/// <summary>
	/// The work-orders worker's interface. Its server is the native work-orders component, which
	/// is not in this code; nothing here calls it through this interface.
	/// </summary>
	public interface IWorkOrdersWorker
	{
	}

	/// <summary>
	/// The worker's coclass interface, which WorkOrdersWorkerClass implements.
	/// </summary>
	public interface WorkOrdersWorker : IWorkOrdersWorker
	{
	}

	/// <summary>
	/// The events of _IWorkOrdersWorkerEvents for managed subscribers; the worker's coclass
	/// declares none of them.
	/// </summary>
	[ComVisible (false)]
	public interface _IWorkOrdersWorkerEvents_Event
	{
	}

	/// <summary>
	/// Why an upgrade of the work orders failed (UpgradeFailed).
	/// </summary>
	public enum WOUpgradeError
	{
		WOUE_Unknown = 0
	}

	/// <summary>
	/// One work order, with the values AddWorkOrdersToDataList takes.
	/// </summary>
	public interface WorkOrderData
	{
		string WOID { get; }

		int WOSystemType { get; }

		string WOEngineSN { get; }

		string WorkorderRecordSetWOID { get; }

		string Name { get; }

		int SysType { get; }

		string CustomerName { get; }

		string VUnitNumber { get; }

		string SerialNo { get; }

		string CSSJobId { get; }

		DateTime RepairDate { get; }

		DateTime ModifiedDate { get; }
	}

	/// <summary>
	/// One image of a work order, with the values AddWorkOrderImageDataToList takes.
	/// </summary>
	public interface workOrderImagesData
	{
		string WOID { get; }

		string FileName { get; }

		string FilePath { get; }

		int ECMType { get; }

		string SourceAddress { get; }

		int Type { get; }

		int State { get; }

		DateTime StartDate { get; }

		string ImageIdentifier { get; }

		string Version { get; }

		string ImageName { get; }

		string ServiceECMMktName { get; }

		string ECMName { get; }

		string Name { get; }
	}

	/// <summary>
	/// The work-order list's interface.
	/// </summary>
	public interface IWorkOrderDataSet
	{
		void AddWorkOrdersToDataList (string WOID, int WOSystemType, string WOEngineSN, string WorkorderRecordSetWOID, string bstrName, int lSysType, string bstrCustomerName, string bstrVUnitNumber, string serialno, string cssJobId, DateTime repairdate, DateTime modifieddate);

		void moveFirst ();

		void getNext (out string WOID, out int WOSystemType, out string WOEngineSN, out string WorkorderRecordSetWOID);

		bool getIfEOF ();

		int getCount ();

		void moveNext ();

		WorkOrderData getNextWorkOrderData ();
	}

	/// <summary>
	/// The work-order list's coclass interface, which workOrderDataSetClass implements.
	/// </summary>
	public interface workOrderDataSet : IWorkOrderDataSet
	{
	}

	/// <summary>
	/// The work-order image list's interface.
	/// </summary>
	public interface IWorkOrderImagesDataSet
	{
		void AddWorkOrderImageDataToList (string bstrWOID, string bstrFileName, string bstrFilePath, int lECMType, string bstrSourceAddress, int lType, int lState, DateTime startDate, string bstrImageIdentifier, string bstrVersion, string bstrImageName, string bstrServiceECMMktName, string ecmName, string bstrName);

		void moveFirst ();

		bool getIfEOF ();

		int getCount ();

		void moveNext ();

		workOrderImagesData getNextWorkOrderImagesData ();

		workorderImagesDataSet getImageDataForWorkOrder (string bstrWOID);

		void AddWorkOrderImageToDataList (workOrderImagesData workOrderImagesData);
	}

	/// <summary>
	/// The image list's coclass interface, which workorderImagesDataSetClass implements.
	/// </summary>
	public interface workorderImagesDataSet : IWorkOrderImagesDataSet
	{
	}

	/// <summary>
	/// A work order kept in a workOrderDataSetClass.
	/// </summary>
	internal class WorkOrderItem : WorkOrderData
	{
		public string WOID { get; set; }

		public int WOSystemType { get; set; }

		public string WOEngineSN { get; set; }

		public string WorkorderRecordSetWOID { get; set; }

		public string Name { get; set; }

		public int SysType { get; set; }

		public string CustomerName { get; set; }

		public string VUnitNumber { get; set; }

		public string SerialNo { get; set; }

		public string CSSJobId { get; set; }

		public DateTime RepairDate { get; set; }

		public DateTime ModifiedDate { get; set; }

		/// <summary>
		/// The entry at the position of a list; past the last one the call fails as the COM
		/// server's does (E_FAIL).
		/// </summary>
		internal static T Current<T> (List<T> list, int position)
		{
			if (position >= list.Count)
			{
				throw new COMException ("The list is at its end: there is no current entry.", unchecked ((int)0x80004005));
			}
			return list[position];
		}
	}

	/// <summary>
	/// A work-order image kept in a workorderImagesDataSetClass.
	/// </summary>
	internal class WorkOrderImageItem : workOrderImagesData
	{
		public string WOID { get; set; }

		public string FileName { get; set; }

		public string FilePath { get; set; }

		public int ECMType { get; set; }

		public string SourceAddress { get; set; }

		public int Type { get; set; }

		public int State { get; set; }

		public DateTime StartDate { get; set; }

		public string ImageIdentifier { get; set; }

		public string Version { get; set; }

		public string ImageName { get; set; }

		public string ServiceECMMktName { get; set; }

		public string ECMName { get; set; }

		public string Name { get; set; }
	}
}
