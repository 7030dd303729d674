/*
 * Marks a concrete class with one or more alias strings and reads them back; Metadata and the
 * alias-based name resolver build on these lookups. Every lookup treats abstract classes as
 * unmarked, and TryGetAlias returns the first alias given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenlelio.WELVIREL.Contracts;

namespace Zenlelio.WELVIREL.Reflection
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class TypeAliasAttribute : Attribute
    {
        private readonly IReadOnlyList<string> _Aliases;

        public TypeAliasAttribute(params string[] aliases)
        {
            Contract.Requires<ArgumentNullException>(aliases != null);
            Contract.Requires<ArgumentOutOfRangeException>(aliases.Length != 0);
            Contract.Requires<ArgumentOutOfRangeException>(aliases.All(alias => !string.IsNullOrEmpty(alias)));
            _Aliases = aliases;
        }

        public IReadOnlyList<string> Aliases { get { return _Aliases; } }

        public static readonly string XmlAttributeIdentifier = "Type";

        public static bool TryGetAlias(Type type, out string alias)
        {
            TypeAliasAttribute attribute;
            if (TryGetAttribute(type, out attribute))
            {
                // The first alias is the primary one; Metadata.Alias picks the same one.
                alias = attribute.Aliases.First();
                return true;
            }
            alias = null;
            return false;
        }

        public static IEnumerable<string> GetAliases(Type type)
        {
            TypeAliasAttribute attribute;
            // An unmarked type yields an empty sequence rather than null.
            return TryGetAttribute(type, out attribute) ? attribute.Aliases : Enumerable.Empty<string>();
        }

        public static bool TryGetAttribute(Type type, out TypeAliasAttribute attribute)
        {
            // Abstract classes count as unmarked even when they carry the attribute, so
            // Metadata.Load skips them.
            if (!type.IsAbstract)
            {
                attribute = (TypeAliasAttribute) Attribute.GetCustomAttribute(type, typeof (TypeAliasAttribute));
                return attribute != null;
            }
           
            attribute = null;
            return false;
        }
    }
}
