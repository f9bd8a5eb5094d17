using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.Api
{
    /// <summary>
    /// The INSITE kernel as the add-ins reach it: the kernel the host handed the feature, and the
    /// kernel's class registry, its managed objects (the localized string provider by class id,
    /// the kernel services by name, and objects created by CLSID that work on the kernel's active
    /// connection).
    /// </summary>
    public static class KernelInitializer
    {
        /// <summary>
        /// The class id of the localized string provider.
        /// </summary>
        public const int LocalizedStringProviderClassId = 160;

        private static readonly ConditionalWeakTable<IECMServices, Dictionary<string, object>> kernelServices = new ConditionalWeakTable<IECMServices, Dictionary<string, object>>();

        /// <summary>
        /// The kernel of the feature that was opened last.
        /// </summary>
        public static IECMServices Kernel { get; set; }

        /// <summary>
        /// A managed object of the kernel by its class id.
        /// </summary>
        public static object GetManagedObject(this IECMServices kernel, int classId)
        {
            if (classId != LocalizedStringProviderClassId)
            {
                throw new ArgumentOutOfRangeException("classId", classId, "The kernel has no managed object of this class id.");
            }
            return CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0));
        }

        /// <summary>
        /// One of the kernel's services by name (ECM.KERNEL_SERVICES_ARGS): "INSITESecurity" or
        /// "MessageLogger", one of each for a kernel.
        /// </summary>
        public static object GetManagedObject(this IECMServices kernel, string args, string name)
        {
            if (args != ECM.KERNEL_SERVICES_ARGS)
            {
                throw new ArgumentException("Not the kernel services' arguments: " + args, "args");
            }
            Dictionary<string, object> services = kernelServices.GetOrCreateValue(kernel);
            lock (services)
            {
                object service;
                if (!services.TryGetValue(name, out service))
                {
                    switch (name)
                    {
                        case "INSITESecurity":
                            service = new INSITESecurity();
                            break;
                        case "MessageLogger":
                            service = new LogManager();
                            break;
                        default:
                            throw new ArgumentException("The kernel has no service " + name, "name");
                    }
                    services.Add(name, service);
                }
                return service;
            }
        }

        /// <summary>
        /// Creates an object by its CLSID; one that works on a connection (a page helper) gets
        /// the kernel, its active connection and that connection's primary ECU.
        /// </summary>
        public static object CreateManagedObject(this IECMServices kernel, string clsid)
        {
            object managedObject = CNL_Factory.Singleton.CreateObject(clsid);
            IECMPropertyPageHelper helper = managedObject as IECMPropertyPageHelper;
            if (helper != null)
            {
                IConnection connection = kernel.Connections.Get(kernel.Connections.ActiveConnectionId);
                helper.SetKernel(null, kernel, connection.ConnectionId.ToString(CultureInfo.InvariantCulture), connection.Systems[0].PrimaryECUId);
                helper.Init(null);
            }
            return managedObject;
        }

        /// <summary>
        /// Gives back an object CreateManagedObject made: a page helper lets go of its services.
        /// </summary>
        public static void ReleaseManagedObject(this IECMServices kernel, object managedObject)
        {
            IECMPropertyPageHelper helper = managedObject as IECMPropertyPageHelper;
            if (helper != null)
            {
                helper.UnLoad();
            }
        }
    }
}
