/*
 * A typed list of IParameterValue exposed through IParameterValues. List<T> supplies all of its
 * behaviour, and the second constructor copies the given values into a new list.
 */
using System.Collections;
using System.Collections.Generic;

namespace Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;

public class ParameterValues : List<IParameterValue>, IParameterValues, IList<IParameterValue>, ICollection<IParameterValue>, IEnumerable<IParameterValue>, IEnumerable
{
    public ParameterValues()
    {
    }

    public ParameterValues(IEnumerable<IParameterValue> values) : base(values)
    {
    }
}
