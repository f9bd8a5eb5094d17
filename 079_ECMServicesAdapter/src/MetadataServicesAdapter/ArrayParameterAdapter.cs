namespace ECMServicesAdapter.MetadataServicesAdapter
{
    /// <summary>
    /// One parameter of an array definition: its position in the array and its id.
    /// </summary>
    public class ArrayParameterAdapter
    {
        public ArrayParameterAdapter(int index, string parameterId)
        {
            Index = index;
            ID = parameterId;
        }

        public int Index { get; }

        public string ID { get; }
    }
}
