/*
 * Declares a COM-visible family collection, reached by position through Item or by family id
 * through Get.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Torlalor.INSITE.CCL.UnitOfMeasure;

[ComVisible(true)]
[Guid("982F1DCE-9FBF-4B80-80BD-D8E7CC8DEB8E")]
public interface IUnitFamilies
{
	int Count { get; }

	IUnitFamily Item(int index);

	IUnitFamily Get(int familyId);
}
