namespace Counters
{
    /// <summary>
    /// The kind of counter a source span comes from (Spans.SourceSpan.Source). The part names no
    /// kinds: nothing sets or reads one.
    /// </summary>
    enum CounterKind
    {
    }
}
