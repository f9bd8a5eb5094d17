using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.JALNOTEC.CNL.SpecialFeatures.ParameterHelper
{
    /// <summary>
    /// A group of parameters read from the ECM, as the JALNOTEC test contracts name it: the
    /// kernel's group.
    /// </summary>
    public interface IGroup : Torlalor.INSITE.Kernel.ECMServicesAPI.IGroup
    {
    }

    /// <summary>
    /// Parameter ids and the values to write to them, as the JALNOTEC test contracts name it: the
    /// kernel's parameter value group.
    /// </summary>
    public interface IParameterValueGroup : Torlalor.INSITE.Kernel.ECMServicesAPI.IParameterValueGroup
    {
    }

    /// <summary>
    /// The parameters of a group read, with the status of the read.
    /// </summary>
    public class Group : List<IParameter>, IGroup
    {
        public Group(IEnumerable<IParameter> parameters, ECMServicesErrorCodes lastStatus) : base(parameters)
        {
            LastStatus = lastStatus;
        }

        public ECMServicesErrorCodes LastStatus { get; private set; }
    }

    /// <summary>
    /// Parameter ids and their values, to write.
    /// </summary>
    public class ParameterValueGroup : Torlalor.INSITE.Kernel.DataServices.ParameterValueGroup, IParameterValueGroup
    {
    }
}
