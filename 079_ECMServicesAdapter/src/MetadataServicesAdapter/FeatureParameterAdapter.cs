namespace ECMServicesAdapter.MetadataServicesAdapter
{
    /// <summary>
    /// One parameter of a feature definition: its position in the feature and its id.
    /// </summary>
    public class FeatureParameterAdapter
    {
        public FeatureParameterAdapter(int index, string parameterId)
        {
            Index = index;
            ID = parameterId;
        }

        public int Index { get; }

        public string ID { get; }
    }
}
