/*
 * Mutable value type holding one record's text fields and its step and error lists; Clear resets
 * it in place.
 */
namespace DataModels
{
    using System.Collections.Generic;

    internal struct FatRecord
    {
        public bool IsValid;
        public string Name;
        public string Title;
        public string Path;
        public string Owner;
        public string Description;
        public string Category;
        public List<string> Steps;
        public List<string> Errors;

        public void Clear()
        {
            // Sets IsValid to false and every string and list to null, so Steps and Errors need
            // new lists before adding.
            this = default(FatRecord);
        }
    }
}
