// The presenter imports this namespace; no part declares it (the ECM services interop of the other
// parts is ECMSERVICESAPILib) and the presenter uses no type of it, so it is declared here, empty,
// for its using directive.

namespace ecmServicesAPILib
{
}
