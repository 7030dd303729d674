/*
 * Typed wrappers over reflection attribute lookup that always ask for inherited attributes and
 * cast the result to an array of the requested attribute type; the Try forms take the first match
 * from those arrays and report through their return value whether any was found.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Zenlelio.WELVIREL.Extensions
{
    public static class AttributeExtensions
    {
        public static TAttribute[] GetCustomAttributes<TAttribute>(this Type type) where TAttribute : Attribute
        {
            return (TAttribute[])type.GetCustomAttributes(typeof(TAttribute), true);
        }

        public static TAttribute[] GetCustomAttributes<TAttribute>(this MemberInfo info) where TAttribute : Attribute
        {
            return (TAttribute[])info.GetCustomAttributes(typeof(TAttribute), true);
        }

        public static bool TryGetCustomAttribute<TAttribute>(this Type type, out TAttribute attribute) where TAttribute : Attribute
        {
            attribute = type.GetCustomAttributes<TAttribute>().FirstOrDefault();
            if (attribute != null)
            {
                return true;
            }
            return false;
        }

        public static bool TryGetCustomAttribute<TAttribute>(this PropertyInfo info, out TAttribute attribute) where TAttribute : Attribute
        {
            // Within this namespace the call resolves to the MemberInfo overload above, so
            // inherited attributes count here too, and when several match the first in returned
            // order wins.
            attribute = info.GetCustomAttributes<TAttribute>().FirstOrDefault();
            if (attribute != null)
            {
                return true;
            }
            return false;
        }
    }
}
