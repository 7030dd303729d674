/*
 * Supplies the resolvers that TypeName uses. The default writes and reads
 * "AssemblyName:Full.TypeName", with no prefix for types in the assembly of object. Another
 * resolver maps between the canonical names held in Metadata and their aliases, and the rest are
 * dictionary-backed resolvers and chains that try several resolvers in order. Each resolver
 * handles one non-generic name at a time, and TypeName applies it to the generic definition and to
 * each argument separately.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Zenlelio.WELVIREL.Collections;

namespace Zenlelio.WELVIREL.Reflection
{
    internal class DefaultTypeNameResolving : ITypeNameResolver, ITypeResolver
    {
        private static readonly char AssemblySeparator = ':';

        /// <summary>
        /// This is the assembly that defines object; its types are written and looked up without an
        /// assembly prefix.
        /// </summary>
        private static Assembly mscorlib
        {
            get { return typeof(object).Assembly; }
        }

        private static bool TryGetAssemblyName(Type type, out string assemblyName)
        {
            var assembly = type.Assembly;
            if (assembly != mscorlib)
            {
                assemblyName = assembly.GetName().Name;
                return true;
            }
            assemblyName = null;
            return false;
        }

        private static bool TryGetAssembly(string assemblyName, out Assembly assembly)
        {
            var assemblyBasePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, assemblyName);
            var assemblyDllPath = string.Format("{0}.{1}", assemblyBasePath, "dll");
            var assemblyExePath = string.Format("{0}.{1}", assemblyBasePath, "exe");
            // A name with directory parts, such as sub/Lib, skips the disk probe and is only
            // matched against assemblies already loaded.
            var isPlainName = Path.GetFileName(assemblyName) == assemblyName;

            // The probe order is BaseDirectory/Lib.dll, then BaseDirectory/Lib.exe, then a loaded
            // assembly whose simple name is Lib. A file on disk wins over a loaded assembly with
            // the same name.
            if (isPlainName && File.Exists(assemblyDllPath))
            {
                assembly = Assembly.LoadFrom(assemblyDllPath);
                return true;
            }
            if (isPlainName && File.Exists(assemblyExePath))
            {
                assembly = Assembly.LoadFrom(assemblyExePath);
                return true;
            }

            assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(innerAssembly => innerAssembly.GetName().Name == assemblyName);
            return assembly != null;
        }

        private static bool TryGetType(Assembly assembly, string typeName, out Type type)
        {
            // Assembly.GetType returns null for an unknown name, so a miss is reported as false
            // instead of being thrown.
            type = assembly.GetType(typeName);
            return type != null;
        }

        bool ITypeNameResolver.TryGetTypeName(Type type, out string typeName)
        {
            var builder = new StringBuilder();
            string assemblyName;
            if (TryGetAssemblyName(type, out assemblyName))
            {
                builder.Append(assemblyName).Append(AssemblySeparator);
            }
            builder.Append(type.FullName);

            typeName = builder.ToString();
            // This always succeeds, so a chain that reaches this resolver never tries any resolver
            // placed after it.
            return true;
        }

        bool ITypeResolver.TryGetType(string typeName, out Type type)
        {
            // The name is split at the first colon: Lib:Lib.Widget means type Lib.Widget in
            // assembly Lib. A name without a colon is searched only in the assembly of object.
            var separatorIndex = typeName.IndexOf(AssemblySeparator);
            if (separatorIndex == -1)
            {
                return TryGetType(mscorlib, typeName, out type);
            }

            Assembly assembly;
            if (TryGetAssembly(typeName.Substring(0, separatorIndex), out assembly))
            {
                var fullTypeName = typeName.Substring(separatorIndex + 1, typeName.Length - separatorIndex - 1);
                return TryGetType(assembly, fullTypeName, out type);
            }

            type = null;
            return false;
        }
    }

    public sealed class MetadataTypeNameResolving : ITypeNameResolver, ITypeResolver
    {
        /// <summary>
        /// Maps every alias of every entry to that entry.
        /// </summary>
        private readonly IReadOnlyDictionary<string, Metadata> _Aliases;
        /// <summary>
        /// Holds the entries keyed by canonical type name.
        /// </summary>
        private readonly IReadOnlyDictionary<string, Metadata> _TypeNames;

        public MetadataTypeNameResolving(IEnumerable<Metadata> metadata)
        {
            // A duplicate alias, or a duplicate TypeName in the next step, makes ToDictionary
            // throw ArgumentException. The metadata sequence is enumerated once for each
            // dictionary.
            _Aliases = metadata.SelectMany(md => md.Aliases.Select(alias => Tuple.Create(alias, md)))
                .ToDictionary(tuple => tuple.Item1, tuple => tuple.Item2);
            _TypeNames = metadata.ToDictionary(md => md.TypeName);
        }

        bool ITypeNameResolver.TryGetTypeName(Type type, out string typeName)
        {
            Metadata info;
            // The type is first named by the default resolver, so that name must match an entry's
            // TypeName exactly, generic arguments included, before the primary alias is returned.
            if (_TypeNames.TryGetValue(type.ToTypeName(), out info))
            {
                typeName = info.Alias;
                return true;
            }
            typeName = null;
            return false;
        }

        bool ITypeResolver.TryGetType(string typeName, out Type type)
        {
            Metadata info;
            if (_Aliases.TryGetValue(typeName, out info))
            {
                // Resolution is left to Metadata.Type, so an alias whose stored name no longer
                // parses throws FormatException instead of returning false.
                type = info.Type;
                return true;
            }
            type = null;
            return false;
        }
    }

    public static class TypeNameResolver
    {
        public static readonly ITypeNameResolver Default = new DefaultTypeNameResolving();

        public static ITypeNameResolver Create(IReadOnlyDictionary<Type, string> dictionary)
        {
            return new DictionaryTypeNameResolver(dictionary);
        }

        /// <summary>
        /// The first resolver gets priority. For example,
        /// metadataResolver.Concat(TypeNameResolver.Default) writes aliases where known and falls
        /// back to the assembly-qualified form for every other type.
        /// </summary>
        public static ITypeNameResolver Concat(this ITypeNameResolver first, ITypeNameResolver second)
        {
            return new ConcatTypeNameResolver(EnumerableExtensions.From(first, second));
        }

        public static ITypeNameResolver Concat(IEnumerable<ITypeNameResolver> sources)
        {
            return new ConcatTypeNameResolver(sources);
        }

        private sealed class DictionaryTypeNameResolver : ITypeNameResolver
        {
            private readonly IReadOnlyDictionary<Type, string> _Dictionary;

            public DictionaryTypeNameResolver(IReadOnlyDictionary<Type, string> dictionary)
            {
                // The dictionary given is kept as is, so later changes to it are seen by lookups.
                _Dictionary = dictionary;
            }

            bool ITypeNameResolver.TryGetTypeName(Type type, out string typeName)
            {
                return _Dictionary.TryGetValue(type, out typeName);
            }
        }

        private sealed class ConcatTypeNameResolver : ITypeNameResolver
        {
            private readonly IReadOnlyList<ITypeNameResolver> _Sources;

            public ConcatTypeNameResolver(IEnumerable<ITypeNameResolver> sources)
            {
                // The sources are copied once here, and an empty list makes every lookup fail.
                _Sources = sources.ToList();
            }

            bool ITypeNameResolver.TryGetTypeName(Type type, out string typeName)
            {
                // Sources are tried in order, and the first one that succeeds decides the result.
                foreach (var source in _Sources)
                {
                    if (source.TryGetTypeName(type, out typeName))
                    {
                        return true;
                    }
                }

                typeName = null;
                return false;
            }
        }
    }

    public static class TypeResolver
    {
        public static readonly ITypeResolver Default = new DefaultTypeNameResolving();

        public static ITypeResolver Create(IReadOnlyDictionary<string, Type> dictionary)
        {
            return new DictionaryTypeResolver(dictionary);
        }

        public static ITypeResolver Concat(this ITypeResolver first, ITypeResolver second)
        {
            return new ConcatTypeResolver(EnumerableExtensions.From(first, second));
        }

        public static ITypeResolver Concat(IEnumerable<ITypeResolver> sources)
        {
            return new ConcatTypeResolver(sources);
        }

        private sealed class DictionaryTypeResolver : ITypeResolver
        {
            private readonly IReadOnlyDictionary<string, Type> _Dictionary;

            public DictionaryTypeResolver(IReadOnlyDictionary<string, Type> dictionary)
            {
                _Dictionary = dictionary;
            }

            bool ITypeResolver.TryGetType(string typeName, out Type type)
            {
                return _Dictionary.TryGetValue(typeName, out type);
            }
        }

        private sealed class ConcatTypeResolver : ITypeResolver
        {
            private readonly IReadOnlyList<ITypeResolver> _Sources;

            public ConcatTypeResolver(IEnumerable<ITypeResolver> sources)
            {
                _Sources = sources.ToList();
            }

            bool ITypeResolver.TryGetType(string typeName, out Type type)
            {
                // The same first-success order applies here. A dictionary resolver placed before
                // TypeResolver.Default can therefore map short names before the assembly lookup
                // runs.
                foreach (var source in _Sources)
                {
                    if (source.TryGetType(typeName, out type))
                    {
                        return true;
                    }
                }

                type = null;
                return false;
            }
        }
    }
}
