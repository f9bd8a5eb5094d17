namespace Configuration
{
    /// <summary>
    /// The settings a profile carries (Profile.GetSettings/SetSettings); nothing reads a member of
    /// them yet.
    /// </summary>
    internal class GroupRegistry
    {
    }
}
