/*
 * Declares a COM-visible unit group with read-only name, resource, group-id and locale strings, a
 * custom flag, and its families.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Torlalor.INSITE.CCL.UnitOfMeasure;

[ComVisible(true)]
[Guid("2836610F-9A2A-4CFC-8E3F-0DF3DFBBF73B")]
public interface IUnitGroup
{
	bool IsCustom { get; }

	string Name { get; }

	string ResourceID { get; }

	string UnitGroupID { get; }

	IUnitFamilies UnitFamilies { get; }

	string LocaleName { get; }
}
