// The part's files import these namespaces, which no part of the code declares and from which they
// use nothing: they are declared here, empty, so that the imports stand.
namespace Service.Core { }
namespace Service.Core.Utility { }
namespace Service.Diagnostics.Core { }
namespace Torlalor.Common { }
namespace Torlalor.DataAccessObjects { }
namespace Torlalor.Diagnostics.Services { }
namespace Torlalor.Library { }
namespace Torlalor.Localization { }
namespace Torlalor.StandardService.OperationPages { }
namespace Torlalor.ThirdParty.Media.Actions { }
namespace Torlalor.ThirdParty.Media.Content { }
namespace Torlalor.Utilities { }
namespace Torlalor.Windows { }
