/*
 * Converts Type objects to strings and back. An ITypeNameResolver supplies the names of
 * non-generic types, and an ITypeResolver finds types by those names; both default to an
 * assembly-qualified form. A constructed generic type is written as its definition's name followed
 * by the argument names, each in its own brackets, and parsing splits that text at top-level
 * commas and recurses into each argument. Failures return false from TryParse and become
 * FormatException in Parse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Zenlelio.WELVIREL.Contracts;
using Zenlelio.WELVIREL.Collections;

namespace Zenlelio.WELVIREL.Reflection
{
    public static class TypeName
    {
        private static readonly char OpenGenericArgument = '[';
        private static readonly char CloseGenericArgument = ']';
        private static readonly char GenericArgumentSeparator = ',';

        public static string ToTypeName(this Type type)
        {
            Contract.Requires<ArgumentNullException>(type != null);

            return ToTypeName(type, TypeNameResolver.Default);
        }

        public static string ToTypeName(this Type type, ITypeNameResolver typeNameResolver)
        {
            Contract.Requires<ArgumentNullException>(type != null);
            Contract.Requires<ArgumentNullException>(typeNameResolver != null);

            // Open generic definitions are not constructed types, so they take the simple path,
            // like any non-generic type.
            return type.IsConstructedGenericType ? ToGenericTypeName(type, typeNameResolver) : ToSimpleTypeName(type, typeNameResolver);
        }

        private static string ToSimpleTypeName(Type type, ITypeNameResolver typeNameResolver)
        {
            string typeName;
            if (typeNameResolver.TryGetTypeName(type, out typeName))
            {
                return typeName;
            }

            // A resolver that declines a type makes the whole conversion throw, and this applies
            // to the generic definition and to each argument.
            throw new InvalidOperationException("cannot resolve type name for type");
        }

        private static string ToGenericTypeName(Type type, ITypeNameResolver typeNameResolver)
        {
            var builder = new System.Text.StringBuilder();
            var genericTypeName = ToSimpleTypeName(type.GetGenericTypeDefinition(), typeNameResolver);
            // With the default resolver, Dictionary<string, int>, whose types all sit in the
            // assembly of object, becomes
            // System.Collections.Generic.Dictionary`2[[System.String],[System.Int32]]: each
            // argument is wrapped in brackets, the arguments are joined with commas, and the list
            // is wrapped again.
            var genericArguments = from argument in type.GetGenericArguments()
                                   select string.Format("{0}{1}{2}", OpenGenericArgument, argument.ToTypeName(typeNameResolver), CloseGenericArgument);
            builder.Append(genericTypeName)
                   .Append(OpenGenericArgument)
                   .Append(string.Join(GenericArgumentSeparator.ToString(), genericArguments))
                   .Append(CloseGenericArgument);
            return builder.ToString();
        }

        public static bool TryParse(string typeName, out Type type)
        {
            return TryParse(typeName, TypeResolver.Default, out type);
        }

        public static bool TryParse(string typeName, ITypeResolver typeReolver, out Type type)
        {
            Contract.Requires<ArgumentNullException>(typeReolver != null);

            // Null or empty text yields false.
            if (!string.IsNullOrEmpty(typeName))
            {
                   
                var indexOfOpenGenericArgument = typeName.IndexOf(OpenGenericArgument);
                var indexOfCloseGenericArgument = typeName.LastIndexOf(CloseGenericArgument);
                // Text with no brackets at all is a non-generic name, handled by the resolver
                // alone.
                if (indexOfOpenGenericArgument == -1 && indexOfCloseGenericArgument == -1)
                {
                    return TryGetSimpleType(typeName, typeReolver, out type);
                }

                // The generic form needs the first '[' before the last ']', and that ']' must be
                // the final character. A name with only one kind of bracket, such as A[, or one
                // with text after the final ']', falls through to false.
                if (indexOfOpenGenericArgument != -1 && indexOfCloseGenericArgument != -1 && indexOfCloseGenericArgument > indexOfOpenGenericArgument && indexOfCloseGenericArgument == typeName.Length - 1)
                {
                    var genericTypeName = typeName.Substring(0, indexOfOpenGenericArgument);
                    // For G`2[[A],[B]] this gives the definition name G`2 and the argument text
                    // [A],[B].
                    var genericArgumentNames = typeName.Substring(indexOfOpenGenericArgument + 1, indexOfCloseGenericArgument - indexOfOpenGenericArgument - 1);
                    return TryGetGenericType(genericTypeName, genericArgumentNames, typeReolver, out type);
                }
            }

            type = null;
            return false;
        }

        public static Type Parse(string typeName)
        {
            Contract.Requires<ArgumentNullException>(typeName != null);

            return Parse(typeName, TypeResolver.Default);
        }

        public static Type Parse(string typeName, ITypeResolver typeReolver)
        {
            Contract.Requires<ArgumentNullException>(typeName != null);
            Contract.Requires<ArgumentNullException>(typeReolver != null);

            Type type;
            if (!TryParse(typeName, typeReolver, out type))
            {
                // Any failure ends here, including a well-formed name that the resolver cannot
                // find.
                throw new FormatException("typeName is in the wrong format");
            }
            return type;
        }

        private static bool TryGetSimpleType(string typeName, ITypeResolver typeResolver, out Type type)
        {
            return typeResolver.TryGetType(typeName, out type);
        }

        private static bool TryGetGenericType(string genericTypeName, string genericArgumentNames, ITypeResolver typeReolver, out Type type)
        {
            Type genericType;
            if (TryGetSimpleType(genericTypeName, typeReolver, out genericType))
            {
                var genericArguments = GetGenericArguments(genericArgumentNames, typeReolver).ToList();
                // The argument count must equal the definition's arity, so G`1[] with zero
                // arguments fails. A constraint violation still throws from MakeGenericType rather
                // than returning false.
                if (genericType.GetGenericArguments().Length == genericArguments.Count)
                {
                    type = genericType.MakeGenericType(genericArguments.ToArray());
                    return true;
                }
            }
            type = null;
            return false;
        }

        private static IEnumerable<Type> GetGenericArguments(string genericArgumentNames, ITypeResolver typeReolver)
        {
            foreach (var name in SplitGenericArguments(genericArgumentNames))
            {
                var indexOfOpenGenericArgument = name.IndexOf(OpenGenericArgument);
                var indexOfCloseGenericArgument = name.LastIndexOf(CloseGenericArgument);
                Type type;
                // Each piece must be wrapped in its own brackets, which are stripped before the
                // inside is parsed recursively; this is how nested generics are read. A piece that
                // is not bracketed or does not parse is left out, which shortens the list checked
                // against the arity.
                if (indexOfOpenGenericArgument == 0 && indexOfCloseGenericArgument == name.Length - 1 && TryParse(name.Substring(indexOfOpenGenericArgument + 1, indexOfCloseGenericArgument - indexOfOpenGenericArgument - 1), typeReolver, out type))
                {
                    yield return type;
                }
            }
        }

        private static IEnumerable<string> SplitGenericArguments(string genericArgumentNames)
        {
            // Only commas outside brackets separate arguments, so nested generic arguments stay whole.
            int depth = 0, start = 0;
            for (int i = 0; i < genericArgumentNames.Length; i++)
            {
                if (genericArgumentNames[i] == OpenGenericArgument)
                    depth++;
                else if (genericArgumentNames[i] == CloseGenericArgument)
                    depth--;
                else if (genericArgumentNames[i] == GenericArgumentSeparator && depth == 0)
                {
                    yield return genericArgumentNames.Substring(start, i - start);
                    start = i + 1;
                }
            }
            // The text after the last top-level comma is always yielded, so empty input gives one
            // empty piece, which GetGenericArguments then drops.
            yield return genericArgumentNames.Substring(start);
        }
    }
}
