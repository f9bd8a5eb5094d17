// The part's files import this namespace, which no part of the code declares and from which they
// use nothing: it is declared here, empty, so that the imports stand.
namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer.Common { }
