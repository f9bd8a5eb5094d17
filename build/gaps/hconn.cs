// Temporary declarations for hconn (078, 018): namespaces its parts import that come with parts of
// others. The lead deletes this file at merge.

// 094 (INSITEImageReader): imported by 078's Connection.cs.
namespace Torlalor.INSITE.Kernel.INSITEImageReader
{
}
