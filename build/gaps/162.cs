// TEMPORARY empty declarations that let the build get past missing types; the 162 work replaces them and deletes this file.
namespace Torlalor.ToolLicensing.Tll { public class Dummy{} }
namespace SharpBits.Base { public class BitsManager{} public class BitsJob{} public class JobNotificationEventArgs{} public class JobErrorNotificationEventArgs{} }
namespace Bits10_0 { public interface IBackgroundCopyJob{} public interface IBackgroundCopyJob4:IBackgroundCopyJob{} public struct BG_ERROR_CONTEXT{} public struct BITS_JOB_PROPERTY_ID{} }
