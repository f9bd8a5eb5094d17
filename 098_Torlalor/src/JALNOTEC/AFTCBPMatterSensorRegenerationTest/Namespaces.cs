// The presenter imports these namespaces; no part declares them and the presenter uses no type of
// theirs, so they are declared here, empty, for its using directives.

namespace Torlalor.JALNOTEC.CNL.Events.Proxies
{
}

namespace Torlalor.JALNOTEC.CNL.Tests
{
}
