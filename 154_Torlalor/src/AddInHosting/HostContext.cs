namespace AddInHosting
{
    /// <summary>
    /// The context the shell hosts the add-in in. The add-in keeps a field of it and uses none of
    /// its members.
    /// </summary>
    public class HostContext
    {
    }
}
