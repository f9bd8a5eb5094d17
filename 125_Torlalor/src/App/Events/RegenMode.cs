namespace App.Events
{
    /// <summary>
    /// The regeneration mode that App.Events.ValueChangedEventArgs carries. No part declares it
    /// and nothing in the part names its values, so it has none of its own here.
    /// </summary>
    internal enum RegenMode
    {
    }
}
