// TEMPORARY empty declarations that let the build get past missing types; the 163 work replaces them and deletes this file.
namespace Torlalor.UpdateManager.PushApp.Properties { public class Settings{} }
namespace Torlalor.UpdateManager.OS { public class Dummy{} }
namespace LookupStrings { public static class StringTable{ public static string GetString(int n)=>"#"+n; } }
