// The view and the model's contract name these namespaces in their using directives; nothing the
// part uses lives in them, so they are only declared here.
namespace CNLHelp
{
}

namespace Interop.ECMSERVICESAPILib
{
}
