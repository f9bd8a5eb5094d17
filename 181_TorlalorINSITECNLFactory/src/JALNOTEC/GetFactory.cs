namespace Torlalor.JALNOTEC.CNL.Factory
{
    using Torlalor.INSITE.CNL.Factory;

    /// <summary>
    /// Creates a new object of the common-layer class behind T (an interface or a class) at each Create.
    /// </summary>
    public class GetFactory<T>
    {
        private static readonly GetFactory<T> instance = new GetFactory<T>();

        public static GetFactory<T> Instance()
        {
            return instance;
        }

        public T Create()
        {
            return (T)CNL_Factory.Singleton.CreateObject(typeof(T));
        }
    }
}
