/*
 * Mutable value type pairing a Counters.CounterKind source with a long size.
 */
namespace Spans
{
    struct SourceSpan
    {
        public Counters.CounterKind Source;

        public long Size;
    }
}
