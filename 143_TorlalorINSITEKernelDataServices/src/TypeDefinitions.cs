/*
 * Declares a contract for reading, updating and creating parameters addressed by connection id,
 * source address and parameter id, plus a value type bundling a protocol, a source address and an
 * untyped parameter list.
 */
using System.Collections.Generic;

namespace Torlalor.INSITE.Kernel.DataServicesPreGTIS45;

public interface IParameterFactory
{
    Torlalor.INSITE.Kernel.ECMServicesAPI.IParameter GetParameter(int connectionId, int sourceAddress, int parameterId);

    void AddLogicalParameter<T>(int connectionId, int sourceAddress, int parameter, T parameterValue);

    Torlalor.INSITE.Kernel.ECMServicesAPI.IParameter UpdateParameter(int connectionId, int sourceAddress, int parameterId, object paramValue);

    Torlalor.INSITE.Kernel.ECMServicesAPI.IParameter UpdateParameter(int connectionId, int sourceAddress, int parameterId, object paramValue, bool applyDecimalPrecision);

    Torlalor.INSITE.Kernel.ECMServicesAPI.IParameter CreateLogicalParameter(int connectionId, int sourceAddress, int parameterId, object paramValue, bool applyDecimalPrecision);
}

/// <summary>
/// As a struct, copies share one Parameters list reference, and a default instance has Parameters
/// null until assigned.
/// </summary>
internal struct SubGroup
{
    public Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45.Protocol Protcol;

    public int SourceAddress;

    public List<object> Parameters;
}
