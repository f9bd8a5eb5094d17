namespace Torlalor.INSITE.CNL.Factory
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using Torlalor.INSITE.CNL.Factory.Exceptions;

    /// <summary>
    /// Creates the common layer's objects by class id, and add-ins and their parts by ProgId, CLSID
    /// ("{...}") or class name, from the public classes of the assemblies loaded in the process. A
    /// class it creates needs a public parameterless constructor.
    /// </summary>
    public sealed class CNL_Factory
    {
        private static readonly CNL_Factory singleton = new CNL_Factory();

        /// <summary>
        /// The class behind each class id and the interface version it offers.
        /// </summary>
        private static readonly Dictionary<ClassIDs, KeyValuePair<string, Version>> classes = new Dictionary<ClassIDs, KeyValuePair<string, Version>>
        {
            { ClassIDs.LocalizedStringProvider, new KeyValuePair<string, Version>("Torlalor.INSITE.CNL.Localization.LocalizedStringProvider", new Version(1, 0)) }
        };

        private readonly Dictionary<string, Type> types = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

        private CNL_Factory()
        {
        }

        public static CNL_Factory Singleton
        {
            get { return singleton; }
        }

        /// <summary>
        /// Creates a common-layer object that offers at least the given version of its interface
        /// (same major version, minor at least the one asked for).
        /// </summary>
        public object CreateObject(ClassIDs classId, Version version)
        {
            KeyValuePair<string, Version> entry = classes[classId];
            if (version != null && (version.Major != entry.Value.Major || version.Minor > entry.Value.Minor))
            {
                throw new FactoryException(string.Format("{0} offers version {1}, not {2}.", classId, entry.Value, version));
            }

            return this.CreateObject(entry.Key);
        }

        /// <summary>
        /// Creates an object by the ProgId or CLSID of its class, or by the class's full or short name.
        /// </summary>
        public object CreateObject(string progIdOrClassName)
        {
            if (string.IsNullOrEmpty(progIdOrClassName))
            {
                throw new ArgumentNullException("progIdOrClassName");
            }

            Type type = this.FindType(progIdOrClassName);
            if (type.GetConstructor(Type.EmptyTypes) == null)
            {
                throw new FactoryException(string.Format("{0} ('{1}') has no public parameterless constructor.", type.FullName, progIdOrClassName));
            }

            return Activator.CreateInstance(type);
        }

        /// <summary>
        /// Creates an object of a class, or of the one common-layer class that implements an
        /// interface (the one in the interface's namespace where there are several).
        /// </summary>
        public object CreateObject(Type classOrInterface)
        {
            if (classOrInterface == null)
            {
                throw new ArgumentNullException("classOrInterface");
            }

            if (!classOrInterface.IsInterface && !classOrInterface.IsAbstract)
            {
                return Activator.CreateInstance(classOrInterface);
            }

            List<Type> implementors = new List<Type>();
            foreach (Type type in LoadedClasses())
            {
                if (classOrInterface.IsAssignableFrom(type) && type.Namespace != null && type.Namespace.Contains(".CNL.") && type.GetConstructor(Type.EmptyTypes) != null)
                {
                    implementors.Add(type);
                }
            }

            Type chosen = implementors.Count == 1 ? implementors[0] : implementors.Find(t => t.Namespace == classOrInterface.Namespace);
            if (chosen == null)
            {
                throw new FactoryException(string.Format("No common-layer class implements {0}.", classOrInterface.FullName));
            }

            return Activator.CreateInstance(chosen);
        }

        private static IEnumerable<Type> LoadedClasses()
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }

                foreach (Type type in types)
                {
                    if (type != null && type.IsClass && !type.IsAbstract && type.IsPublic)
                    {
                        yield return type;
                    }
                }
            }
        }

        private Type FindType(string name)
        {
            lock (this.types)
            {
                Type found;
                if (this.types.TryGetValue(name, out found))
                {
                    return found;
                }

                Guid clsid = Guid.Empty;
                bool isClsid = name.StartsWith("{", StringComparison.Ordinal) && Guid.TryParse(name, out clsid);
                List<Type> byShortName = new List<Type>();
                foreach (Type type in LoadedClasses())
                {
                    ProgIdAttribute progId = (ProgIdAttribute)Attribute.GetCustomAttribute(type, typeof(ProgIdAttribute));
                    bool matches = isClsid
                        ? Attribute.IsDefined(type, typeof(GuidAttribute)) && type.GUID == clsid
                        : (progId != null && string.Equals(progId.Value, name, StringComparison.OrdinalIgnoreCase)) || type.FullName == name;
                    if (matches)
                    {
                        found = type;
                        break;
                    }

                    if (type.Name == name)
                    {
                        byShortName.Add(type);
                    }
                }

                if (found == null && byShortName.Count == 1)
                {
                    found = byShortName[0];
                }

                if (found == null)
                {
                    throw new FactoryException(string.Format("No class is registered as '{0}'.", name));
                }

                this.types[name] = found;
                return found;
            }
        }
    }
}
