// TEMPORARY empty declarations that let the build get past missing types; the 086 work replaces them and deletes this file.
namespace Torlalor.UpdateManager.UpdateProcess { public interface IUpdateDownloader{} public interface IUpdateProcessInstaller{} }
namespace Torlalor.UpdateManager.UpdateProcess.Interfaces { public interface IUpdateManagerInstallationLogs{} }
namespace Torlalor.UpdateManager.UpdateProcess.Properties { public class Resources{} }
namespace Torlalor.UpdateManager.Common { public class Dummy{} }
namespace Torlalor.UpdateManager.SaveDAO { public class Dummy{} }
namespace Xceed.Grid { public class GridControl{} public class GroupByRow{} public class ColumnManagerRow{} public class DataRow{} } namespace Xceed.Grid.Viewers { public class Dummy{} } namespace Xceed.Grid.Editors { public class Dummy{} }
