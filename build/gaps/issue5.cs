// Temporary: namespaces that ECMServices (105) imports and whose parts come with the kernel-services issue.
namespace Torlalor.INSITE.Kernel.DataServices { }
namespace Torlalor.INSITE.Kernel.EvaluatorServices { }
namespace Torlalor.INSITE.Kernel.ImageServices { }
namespace Torlalor.INSITE.Kernel.MonitorServices { }
namespace Torlalor.INSITE.Kernel.SimulatorServices { }
namespace Torlalor.INSITE.Kernel.MetadataServices.GTIS40 { }
namespace Torlalor.INSITE.Kernel.MetadataServices.GTIS45 { }
namespace Torlalor.INSITE.Kernel.ConnectionServices.GTIS40 { }
