/*
 * Declares a COM-visible group collection, read through Count and indexed Item.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Torlalor.INSITE.CCL.UnitOfMeasure;

[ComVisible(true)]
[Guid("7195A3CC-471F-4986-AE24-4C7639029420")]
public interface IUnitGroups
{
	int Count { get; }

	IUnitGroup Item(int index);
}
