// The contract imports this namespace; no part declares it and the part uses no type of it, so it
// is declared here, empty, for its using directives.

namespace Torlalor.INSITE.Framework
{
}
