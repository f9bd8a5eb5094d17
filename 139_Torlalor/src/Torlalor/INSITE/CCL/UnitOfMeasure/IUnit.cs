/*
 * Declares a COM-visible unit that exposes only a read-only integer id.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Torlalor.INSITE.CCL.UnitOfMeasure;

[ComVisible(true)]
[Guid("C5A2432E-E322-4A66-B695-2A3257DE3040")]
public interface IUnit
{
	int Id { get; }
}
