/*
 * Declares a COM-visible unit collection, read through Count and indexed Item.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Torlalor.INSITE.CCL.UnitOfMeasure;

[ComVisible(true)]
[Guid("04E2C2A4-C39F-4466-B953-EC23675FAD2B")]
public interface IUnits
{
	int Count { get; }

	IUnit Item(int index);
}
