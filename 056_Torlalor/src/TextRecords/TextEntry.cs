/*
 * Value type pairing a key and value with a label, resettable in place.
 */
namespace TextRecords
{
    internal struct TextEntry
    {
        public string Key;
        public string Value;
        public string Label;

        public void Clear()
        {
            this = default(TextEntry);
        }
    }
}
