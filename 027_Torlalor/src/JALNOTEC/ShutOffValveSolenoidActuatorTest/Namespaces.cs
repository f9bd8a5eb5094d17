// The presenter imports this namespace; no part declares it and the presenter uses no type of it,
// so it is declared here, empty, for its using directive.

namespace Torlalor.JALNOTEC.CNL.CSSHelperComponent
{
}
