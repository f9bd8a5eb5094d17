/*
 * Declares a COM-visible manager that holds a settable current group, lists all groups, edits
 * custom groups by name, and maps ids between GTIS4 and pre-GTIS4 numbering.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Torlalor.INSITE.CCL.UnitOfMeasure;

/// <summary>
/// The fixed Guid gives this COM interface a stable identity for callers.
/// </summary>
[ComVisible(true)]
[Guid("DA49A34A-1735-46D0-8B93-F18C75585482")]
public interface IUOMManager
{
	IUnitGroup CurrentGroup { get; set; }

	IUnitGroups Groups { get; }

	void AddCustomGroup(string newGroupName, string basedOn);

	void UpdateCustomGroup(string groupName, int familyId, int unitId);

	void DeleteCustomGroup(string groupName);

	int GetPreGTIS4UnitId(int gtis4UnitId);

	int GetPreGTIS4FamilyId(int gtis4FamilyId);

	int GetGTIS4FamilyId(int pregtis4FamilyId);

	int GetUnitGroupId(string groupName);

	int GetGTIS4UnitId(int pregtis4UnitId);

	void AddResourceString(int resourceId, string translatedString);

	int GetCurrentUnitId(int familyId, int sourceUnitId);
}
