// Temporary (helper IMG): types of other helpers that the image services use; the lead replaces
// them with the owners' versions at merge.

// DATA: the structure parameter; the pre-GTIS4.5 image builder only names it.
namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    public interface IStructure { }
}

// PREDATA: 150 imports the pre-GTIS4.5 data services (143).
namespace Torlalor.INSITE.Kernel.DataServicesPreGTIS45 { }
