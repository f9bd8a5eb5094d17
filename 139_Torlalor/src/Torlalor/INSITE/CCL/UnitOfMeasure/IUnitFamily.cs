/*
 * Declares a COM-visible unit family with its id, default unit id, visibility flag and unit
 * collection.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Torlalor.INSITE.CCL.UnitOfMeasure;

[ComVisible(true)]
[Guid("5631EDA5-3618-4BE2-85DB-FA2DFE8EB304")]
public interface IUnitFamily
{
	int Id { get; }

	int DefaultUnitId { get; }

	IUnits Units { get; }

	bool IsVisible { get; }
}
