// TEMPORARY empty declarations that let the build get past missing types; the 167 work replaces them and deletes this file.
namespace Torlalor.UpdateManager.UpdateServiceShared { public enum ServiceCommands{} }
namespace Torlalor.UpdateManager.UpdateService { public class UpdateInstaller{} }
