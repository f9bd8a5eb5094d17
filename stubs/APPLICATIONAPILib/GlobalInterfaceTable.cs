namespace APPLICATIONAPILib
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Stand-in: the process's COM global interface table (Windows COM), kept in memory, where the shell keeps its kernel
    /// for the add-ins: the cookie it hands to IAddIn.Init gives the kernel back.
    /// </summary>
    public static class GlobalInterfaceTable
    {
        private static readonly Dictionary<int, object> objects = new Dictionary<int, object>();

        private static int lastCookie;

        public static int RegisterInterfaceInGlobal(object instance)
        {
            lock (objects)
            {
                objects[++lastCookie] = instance;
                return lastCookie;
            }
        }

        /// <summary>
        /// The object kept under the cookie.
        /// </summary>
        public static object GetInterfaceFromGlobal(int cookie)
        {
            lock (objects)
            {
                object instance;
                if (!objects.TryGetValue(cookie, out instance))
                {
                    throw new ArgumentException("No object is kept under the cookie " + cookie + ".", "cookie");
                }
                return instance;
            }
        }

        public static void RevokeInterfaceFromGlobal(int cookie)
        {
            lock (objects)
            {
                objects.Remove(cookie);
            }
        }
    }
}
