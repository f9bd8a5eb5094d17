// Stand-in for the COLLECTIONLib COM type library (a collection of BSTR strings), whose server is
// neither in this code nor served. Only the members that the build calls are here.
using System.Collections.Generic;

namespace COLLECTIONLib
{
    /// <summary>A collection of strings handed between COM components.</summary>
    public class BSTRCollection : List<string>
    {
    }

    /// <summary>The collection's COM interface: the string at a position.</summary>
    public interface IBSTRCollection
    {
        string get_Item(int Item);
    }
}
