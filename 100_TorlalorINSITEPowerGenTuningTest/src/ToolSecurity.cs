namespace Torlalor.INSITE.CNL.Security
{
    /// <summary>
    /// The security context of a tool, which the tuning logic keeps a field of; no part declares
    /// it and the logic calls none of its members.
    /// </summary>
    public class ToolSecurity
    {
    }
}
