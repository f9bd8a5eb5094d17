namespace ADDINFACTORYAPILib
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// An add-in as the host loads it: Init with the cookie under which the host keeps its kernel,
    /// then Load; Unload before the host lets it go.
    /// </summary>
    [ComVisible(true)]
    public interface IAddIn
    {
        void Init(int GITCookie);

        void Load();

        void Unload();
    }
}
