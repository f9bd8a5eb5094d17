/*
 * Describes a system by its type, primary product id and primary ECU id, which are all fixed at
 * construction. It also holds two lists of secondary ids. Both lists start empty. Each setter
 * replaces its list with a fresh copy of the input, while each getter hands back the stored list
 * itself.
 */
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using System.Collections.Generic;

namespace Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions
{
	internal class SystemInformation : ISystemInformation
	{
		private int systemType;

		private string primaryProductId;

		private string primaryEcuId;

		private List<string> secondaryProductIds;

		private List<string> secondaryEcuIds;

		public int SystemType
		{
			get
			{
				return systemType;
			}
		}

		public string PrimaryProductId
		{
			get
			{
				return primaryProductId;
			}
		}

		public string PrimaryECUId
		{
			get
			{
				return primaryEcuId;
			}
		}

		/// <summary>
		/// The getter returns the stored list, so callers can add or remove entries directly.
		/// </summary>
		public IList<string> SecondaryProductIds
		{
			get
			{
				return secondaryProductIds;
			}
			// The value is copied into a new list, so later changes to the caller's collection do
			// not reach this object. A null value makes the List<string> constructor throw
			// ArgumentNullException.
			internal set
			{
				secondaryProductIds = new List<string>(value);
			}
		}

		public IList<string> SecondaryECUIds
		{
			get
			{
				return secondaryEcuIds;
			}
			// This setter copies its input in the same way as SecondaryProductIds.
			internal set
			{
				secondaryEcuIds = new List<string>(value);
			}
		}

		/// <summary>
		/// Both secondary lists start empty rather than null, so the getters always return a list.
		/// </summary>
		public SystemInformation(int systemType, string primaryProductId, string primaryECUId)
		{
			this.systemType = systemType;
			this.primaryProductId = primaryProductId;
			this.primaryEcuId = primaryECUId;
			this.secondaryProductIds = new List<string>();
			this.secondaryEcuIds = new List<string>();
		}
	}
}
