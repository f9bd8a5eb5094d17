/*
 * Declares lookups and conversions keyed by family and unit ids; conversion results come back as
 * object rather than double.
 */
using System;
using System.Runtime.InteropServices.ComTypes;

namespace Torlalor.INSITE.CCL.UnitOfMeasure;

public interface IUOMGTIS4
{
	int GetCurrentUnitId(int familyId, int sourceUnitId);

	object Convert(int familyId, int sourceUnitId, int destinationUnitId, double value);

	object ConvertToCurrentUnit(int familyId, int sourceUnitId, double value);

	/// <summary>
	/// The ref flag is set alongside the returned string id.
	/// </summary>
	string GetUnitId(int unitFamilyId, int sourceUnitId, ref bool isConvertableUnitFamily);
}
