// Temporary (MON): types the monitor services (106, 055) use whose owners write them at the same
// time; the lead replaces each with the owner's version at merge.

// DATA (114): the parameter factory, shaped after 143's ParameterFactoryProxy; only the calls of
// the monitor services.
namespace Torlalor.INSITE.Kernel.EvaluatorServices
{
    public interface IParameterFactory
    {
        Torlalor.INSITE.Kernel.ECMServicesAPI.IParameter GetParameter(int connectionId, int sourceAddress, int parameterId);

        Torlalor.INSITE.Kernel.ECMServicesAPI.IParameter UpdateParameter(int connectionId, int sourceAddress, int parameterId, object paramValue);
    }
}

// META (123): the user action on a non-standard entity.
namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    public enum NonStandardEntityUserAction
    {
    }
}

// PREDATA (143): the namespace 055 imports.
namespace Torlalor.INSITE.Kernel.DataServicesPreGTIS45
{
}
