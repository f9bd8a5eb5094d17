namespace Torlalor.JALNOTEC.CNL.Factory
{
    using Torlalor.INSITE.CNL.Factory;

    /// <summary>
    /// Hands out one object of the common-layer class behind T (an interface or a class), created
    /// at the first Create.
    /// </summary>
    public class GetSingleFactory<T>
    {
        private static readonly GetSingleFactory<T> instance = new GetSingleFactory<T>();

        private readonly object syncObj = new object();

        private object created;

        public static GetSingleFactory<T> Instance()
        {
            return instance;
        }

        public T Create()
        {
            lock (this.syncObj)
            {
                if (this.created == null)
                {
                    this.created = CNL_Factory.Singleton.CreateObject(typeof(T));
                }

                return (T)this.created;
            }
        }
    }
}
