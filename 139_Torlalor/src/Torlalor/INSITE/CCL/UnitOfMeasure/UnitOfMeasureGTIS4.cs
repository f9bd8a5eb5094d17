using System;
using System.Collections.Generic;
using System.Globalization;

namespace Torlalor.INSITE.CCL.UnitOfMeasure;

/// <summary>
/// Converts values between the units of a unit family, and to the unit the current unit group
/// (Metric or English) shows for the family. Each unit is a factor and an offset to the family's
/// base unit: base = value * factor + offset. A family or unit not in the table is not converted.
/// </summary>
public class UnitOfMeasureGTIS4 : IUOMGTIS4
{
	public const string MetricGroup = "Metric";

	public const string EnglishGroup = "English";

	private sealed class Unit
	{
		public readonly int FamilyId;

		public readonly double Factor;

		public readonly double Offset;

		public Unit(int familyId, double factor, double offset)
		{
			FamilyId = familyId;
			Factor = factor;
			Offset = offset;
		}
	}

	/// <summary>Unit id to its family, factor and offset.</summary>
	private static readonly Dictionary<int, Unit> s_units = new Dictionary<int, Unit>
	{
		{ 1, new Unit(1, 1.0, 0.0) },                         // rpm
		{ 3, new Unit(2, 1.0, 0.0) },                         // deg C
		{ 4, new Unit(2, 5.0 / 9.0, -32.0 * 5.0 / 9.0) },     // deg F
		{ 5, new Unit(4, 1.0, 0.0) },                         // %
		{ 6, new Unit(3, 1.0, 0.0) },                         // kPa
		{ 7, new Unit(3, 6.894757, 0.0) },                    // psi
		{ 8, new Unit(3, 100.0, 0.0) },                       // bar
		{ 9, new Unit(5, 1.0, 0.0) },                         // km/h
		{ 10, new Unit(5, 1.609344, 0.0) },                   // mph
		{ 11, new Unit(6, 1.0, 0.0) },                        // km
		{ 12, new Unit(6, 1.609344, 0.0) },                   // mi
		{ 13, new Unit(7, 1.0, 0.0) },                        // l
		{ 14, new Unit(7, 3.785411784, 0.0) },                // gal
		{ 15, new Unit(8, 1.0, 0.0) },                        // s
		{ 16, new Unit(8, 60.0, 0.0) },                       // min
		{ 17, new Unit(8, 3600.0, 0.0) }                      // h
	};

	/// <summary>Unit group to the unit it shows for each family.</summary>
	private static readonly Dictionary<string, Dictionary<int, int>> s_groups = new Dictionary<string, Dictionary<int, int>>
	{
		{ MetricGroup, new Dictionary<int, int> { { 2, 3 }, { 3, 6 }, { 5, 9 }, { 6, 11 }, { 7, 13 } } },
		{ EnglishGroup, new Dictionary<int, int> { { 2, 4 }, { 3, 7 }, { 5, 10 }, { 6, 12 }, { 7, 14 } } }
	};

	private string _currentGroup = MetricGroup;

	/// <summary>
	/// The unit group values are shown in; an unknown group throws ArgumentException.
	/// </summary>
	public string CurrentGroup
	{
		get { return _currentGroup; }
		set
		{
			if (!s_groups.ContainsKey(value))
			{
				throw new ArgumentException("Unknown unit group " + value, "value");
			}
			_currentGroup = value;
		}
	}

	public int GetCurrentUnitId(int familyId, int sourceUnitId)
	{
		int unitId;
		if (IsInFamily(familyId, sourceUnitId) && s_groups[_currentGroup].TryGetValue(familyId, out unitId))
		{
			return unitId;
		}
		return sourceUnitId;
	}

	/// <summary>
	/// The value in the destination unit; both units must be of the family unless they are the
	/// same unit (ArgumentException).
	/// </summary>
	public object Convert(int familyId, int sourceUnitId, int destinationUnitId, double value)
	{
		if (sourceUnitId == destinationUnitId)
		{
			return value;
		}
		if (!IsInFamily(familyId, sourceUnitId) || !IsInFamily(familyId, destinationUnitId))
		{
			throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Units {0} and {1} are not both of unit family {2}", sourceUnitId, destinationUnitId, familyId));
		}
		Unit source = s_units[sourceUnitId];
		Unit destination = s_units[destinationUnitId];
		return ((value * source.Factor + source.Offset) - destination.Offset) / destination.Factor;
	}

	public object ConvertToCurrentUnit(int familyId, int sourceUnitId, double value)
	{
		return Convert(familyId, sourceUnitId, GetCurrentUnitId(familyId, sourceUnitId), value);
	}

	/// <summary>
	/// The current unit's id as text; the flag tells whether the family has units to convert
	/// between.
	/// </summary>
	public string GetUnitId(int unitFamilyId, int sourceUnitId, ref bool isConvertableUnitFamily)
	{
		isConvertableUnitFamily = IsInFamily(unitFamilyId, sourceUnitId) && s_groups[_currentGroup].ContainsKey(unitFamilyId);
		return GetCurrentUnitId(unitFamilyId, sourceUnitId).ToString(CultureInfo.InvariantCulture);
	}

	private static bool IsInFamily(int familyId, int unitId)
	{
		Unit unit;
		return s_units.TryGetValue(unitId, out unit) && unit.FamilyId == familyId;
	}
}
