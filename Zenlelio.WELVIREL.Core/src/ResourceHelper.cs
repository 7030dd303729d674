namespace Zenlelio.WELVIREL
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Reflection;
    using System.Resources;
    using Zenlelio.WELVIREL.Core;

    /// <summary>
    /// Provides methods for retrieving resources.
    /// </summary>
    public static class ResourceHelper
    {
        #region Fields

        /// <summary>
        /// The cache keeps every lookup for the life of the process, including null results, so a
        /// missing resource is not looked up again.
        /// </summary>
        private static Dictionary<Tuple<string, string>, object> _Cache = new Dictionary<Tuple<string, string>, object>();
        /// <summary>
        /// Every cache read and write, including the ResourceManager lookup on a miss, runs under
        /// this one lock.
        /// </summary>
        private static object _Sync = new object();

        #endregion Fields

        #region Public Methods

        /// <summary>
        /// Gets a string corresponding to the specified name which is stored in the resources
        /// of the assembly containing the given type.
        /// </summary>
        public static string GetString<T>(string name) where T : class
        {
            return GetResource<T, string>(name);
        }

        /// <summary>
        /// Gets a string corresponding to the specified name which is stored in the resources
        /// of the assembly containing the given type.
        /// </summary>
        public static string GetString<T>(string name, CultureInfo culture) where T : class
        {
            return GetResource<T, string>(name, culture);
        }

        /// <summary>
        /// Gets a string corresponding to the specified name which is stored in the resources
        /// of the assembly containing the given type.
        /// </summary>
        /// <param name="type"> The type used to find the assembly containing the desired resources. </param>
        /// <param name="name"> The name of the resource. </param>
        public static string GetString(Type type, string name)
        {
            return GetResource<string>(type, name);
        }

        /// <summary>
        /// Gets a string corresponding to the specified name which is stored in the resources
        /// of the assembly containing the given type.
        /// </summary>
        /// <param name="type"> The type used to find the assembly containing the desired resources. </param>
        /// <param name="name"> The name of the resource. </param>
        /// <param name="culture"> The culture used to find the resource. </param>
        public static string GetString(Type type, string name, CultureInfo culture)
        {
            return GetResource<string>(type, name, culture);
        }

        /// <summary>
        /// Gets a string corresponding to the specified name which is stored in the resources
        /// of the given assembly.
        /// </summary>
        /// <param name="assembly"> The assembly containing the desired resources. </param>
        /// <param name="location"> The location of the binary resources. </param>
        /// <param name="name"> The name of the resource. </param>
        public static string GetString(Assembly assembly, string location, string name)
        {
            return GetResource<string>(assembly, location, name);
        }

        /// <summary>
        /// Gets a string corresponding to the specified name which is stored in the resources
        /// of the given assembly.
        /// </summary>
        /// <param name="assembly"> The assembly containing the desired resources. </param>
        /// <param name="location"> The location of the binary resources. </param>
        /// <param name="name"> The name of the resource. </param>
        /// <param name="culture"> The culture used to find the resource. </param>
        public static string GetString(Assembly assembly, string location, string name, CultureInfo culture)
        {
            return GetResource<string>(assembly, location, name, culture);
        }

        /// <summary>
        /// Gets a resource corresponding to the specified name which is stored in the resources of the
        /// assembly containing the given type.
        /// </summary>
        /// <param name="name"> The name of the resource. </param>
        public static TResource GetResource<TType, TResource>(string name)
            where TType : class
            where TResource : class
        {
            return GetResource<TType, TResource>(name, CultureHelper.CurrentCulture);
        }

        /// <summary>
        /// Gets a resource corresponding to the specified name which is stored in the resources of the
        /// assembly containing the given type.
        /// </summary>
        public static TResource GetResource<TType, TResource>(string name, CultureInfo culture)
            where TType : class
            where TResource : class
        {
            return GetResource<TResource>(typeof(TType), name, culture);
        }

        /// <summary>
        /// Gets a resource corresponding to the specified name which is stored in the resources of the
        /// assembly containing the given type.
        /// </summary>
        /// <param name="type"> The type used to find the assembly containing the desired resources. </param>
        /// <param name="name"> The name of the resource. </param>
        public static TResource GetResource<TResource>(Type type, string name) where TResource : class
        {
            return GetResource<TResource>(type, name, CultureHelper.CurrentCulture);
        }

        /// <summary>
        /// Gets a resource corresponding to the specified name which is stored in the resources of the
        /// assembly containing the given type.
        /// </summary>
        /// <param name="type"> The type used to find the assembly containing the desired resources. </param>
        /// <param name="name"> The name of the resource. </param>
        /// <param name="culture"> The culture used to find the resource. </param>
        public static TResource GetResource<TResource>(Type type, string name, CultureInfo culture)
            where TResource : class
        {
            // The full type name is used as the resource base name, for example "Ns.MyForm" loads
            // "Ns.MyForm.resources" from the type's assembly.
            return GetResource<TResource>(type.Assembly, type.FullName, name, culture);
        }

        /// <summary>
        /// Gets a resource corresponding to the specified name which is stored in the resources of
        /// the given assembly.
        /// </summary>
        /// <param name="assembly"> The assembly containing the desired resources. </param>
        /// <param name="location"> The location of the binary resources. </param>
        /// <param name="name"> The name of the resource. </param>
        public static TResource GetResource<TResource>(Assembly assembly, string location, string name) where TResource : class
        {
            return GetResource<TResource>(assembly, location, name, CultureHelper.CurrentCulture);
        }

        /// <summary>
        /// Gets a resource corresponding to the specified name which is stored in the resources of
        /// the given assembly.
        /// </summary>
        /// <param name="assembly"> The assembly containing the desired resources. </param>
        /// <param name="location"> The location of the binary resources. </param>
        /// <param name="name"> The name of the resource. </param>
        /// <param name="culture"> The culture used to find the resource. </param>
        public static TResource GetResource<TResource>(Assembly assembly, string location, string name, CultureInfo culture)
            where TResource : class
        {
            // Validation happens before the key is built, because the key needs a non-null
            // culture.
            CheckArguments(assembly, location, name, culture);

            Tuple<string, string> key = CreateResourceKey(culture, location, name);

            lock (_Sync)
            {
                object result;

                // The cache stores the raw object, so the same key can be read back as different
                // TResource types.
                if (!_Cache.TryGetValue(key, out result))
                {
                    // A new ResourceManager is created on every cache miss and not kept.
                    ResourceManager resourceManager = new ResourceManager(location, assembly);

                    result = resourceManager.GetObject(name, culture);

                    if (result == null)
                    {
                        // When the requested culture has no entry the invariant resources are
                        // tried; a null from both is still cached.
                        result = resourceManager.GetObject(name, CultureInfo.InvariantCulture);
                    }

                    _Cache[key] = result;
                }

                // A resource of the wrong type is returned as null rather than throwing.
                return result as TResource;
            }
        }

        /// <summary>
        /// Gets a resource locator for the given type.
        /// </summary>
        /// <param name="type"> The type used to find the assembly containing the desired resources. </param>
        /// <returns> A resource locator system. </returns>
        public static IResourceLocator GetResourceLocator(Type type)
        {
            // A type that implements IResourceLocator is instantiated itself and must have a
            // public parameterless constructor; any other type is wrapped so its own resources are
            // read.
            if (!typeof(IResourceLocator).IsAssignableFrom(type))
            {
                return new ResourceLocator(type);
            }
            else
            {
                return (IResourceLocator)Activator.CreateInstance(type);
            }
        }

        #endregion Public Methods

        #region Private Methods

        private static void CheckArguments(Assembly assembly, string location, string name, CultureInfo culture)
        {
            if (assembly == null)
            {
                // A null assembly is reported as ArgumentException, not ArgumentNullException.
                throw new ArgumentException("no assembly specified", "assembly");
            }

            if (string.IsNullOrEmpty(location))
            {
                throw new ArgumentException("no location specified", "location");
            }

            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("no name specified", "name");
            }

            if (culture == null)
            {
                throw new ArgumentException("no culture specified", "culture");
            }
        }

        private static Tuple<string, string> CreateResourceKey(CultureInfo culture, string location, string name)
        {
            // The key combines culture name, base name and resource name, for example ("de-DE",
            // "Ns.MyForm.Title"); the invariant culture has an empty name.
            return new Tuple<string, string>( culture.Name, location + "." + name );
        }

        #endregion Private Methods

        #region Nested Types

        private class ResourceLocator : IResourceLocator
        {
            #region Fields

            private Type _Type;

            #endregion Fields

            #region Constructors and Destructors

            public ResourceLocator(Type type)
            {
                _Type = type;
            }

            #endregion Constructors and Destructors

            #region Public Methods

            public string GetString(string name)
            {
                // Without a type, the name itself is returned as the text.
                if (_Type != null)
                {
                    return ResourceHelper.GetString(_Type, name);
                }

                return name;
            }

            #endregion Public Methods
        }

        #endregion Nested Types
    }
}
