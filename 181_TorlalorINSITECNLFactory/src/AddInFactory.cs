namespace Torlalor.INSITE.CNL.Factory
{
    using ADDINFACTORYAPILib;

    /// <summary>
    /// The add-in factory over CNL_Factory: creates the object of a CLSID, ProgId or class name.
    /// </summary>
    public class AddInFactory : IAddInFactory
    {
        public object this[string classId]
        {
            get { return CNL_Factory.Singleton.CreateObject(classId); }
        }
    }
}
