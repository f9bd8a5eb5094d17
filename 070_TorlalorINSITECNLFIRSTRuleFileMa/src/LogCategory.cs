namespace Torlalor.INSITE.CNL.FIRSTRuleFileManager
{
    /// <summary>
    /// The trace logs of the rule-file manager: System for what went wrong, Diagnostic for the
    /// diagnostic codes the tool reports.
    /// </summary>
    public enum LogCategory
    {
        System,
        Diagnostic
    }
}
