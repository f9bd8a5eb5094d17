// The test's contract file imports these namespaces; no part declares them and the file uses no
// type of theirs, so they are declared here, empty, for its using directives.

namespace Torlalor.JALNOTEC.CNL.General
{
}

namespace Torlalor.JALNOTEC.ECM.Services
{
}

namespace Torlalor.JALNOTEC.Kernel.IteUI
{
}
