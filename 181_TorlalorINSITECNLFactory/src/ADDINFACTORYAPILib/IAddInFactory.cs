namespace ADDINFACTORYAPILib
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The host's add-in factory: the object of a registered class, by its CLSID ("{...}") or ProgId.
    /// </summary>
    [ComVisible(true)]
    public interface IAddInFactory
    {
        object this[string classId] { get; }
    }
}
