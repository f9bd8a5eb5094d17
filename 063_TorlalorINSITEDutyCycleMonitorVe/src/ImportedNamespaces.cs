// The model imports these namespaces, which no part of the code declares and from which it uses
// nothing: declared empty so that its imports stand.
namespace CMMNLib { }
namespace CommonFeatureMessages { }
namespace Interop.VersionServiceLib { }
namespace Torlalor.INSITE.CNL.Services { }
namespace Torlalor.INSITE.Kernel.Component.Base { }
