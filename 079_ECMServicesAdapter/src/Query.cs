namespace ECMServicesAdapter
{
    /// <summary>
    /// A query a group definition keeps (its queryManager); nothing in the code makes one yet.
    /// </summary>
    public class Query<T>
    {
    }
}
