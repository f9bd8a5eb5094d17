// TEMPORARY empty declarations that let the build get past missing types; the 147 work replaces them and deletes this file.
namespace Torlalor.UpdateManager { public class UpdateInfo{} public class ProductVersion{} }
namespace Torlalor.UpdateManager.UpdateLib.Unmanaged { public enum RegAccessRights{} public enum SpecialFolders{} public enum CheckType{} }
namespace Torlalor.UpdateManager.UpdateLib.UpdateModel { public class Dummy{} }
namespace Torlalor.UpdateManager.UpdateModel { public class UpdateXmlDefinition{} public class ProductXmlDefinition{} public class DefCodeInfo{} public class ZipFileInformation : FileInformation{} }
namespace Torlalor.UpdateManager.UpdateModel.Xml { public interface IXmlParser{} public class ProductRegInformation{} }
namespace Torlalor.UpdateManager.UpdateModel.UpdatesDataContract { public class Dummy{} }
namespace Torlalor.UpdateManager.Utilities { public class LoggerSettings{} }
namespace Torlalor.UpdateManager.Resources { public class Dummy{} }
namespace Torlalor.UpdateManager.OEMUpdate { public class Dummy{} }
namespace Torlalor.UpdateManager.UpdateDatabase { public class Dummy{} }
namespace Torlalor.UpdateManager.EmbeddedResources { public class Dummy{} }
namespace Torlalor.UpdateManager.Configuration { public class Dummy{} }
namespace Xceed.Zip { public class Dummy{} } namespace Xceed.FileSystem { public class Dummy{} } namespace Xceed.Compression { public interface IAesAlgorithmManager{} }
