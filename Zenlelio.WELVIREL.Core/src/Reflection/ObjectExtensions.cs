/*
 * Wraps an object in a dynamic proxy that answers method calls, property reads and property writes
 * by reflection on the object's runtime type, searching with visibility flags the caller picks.
 * AsDynamic builds the proxy, and the runtime binder then calls TryInvokeMember, TryGetMember or
 * TrySetMember. A false result from any of them makes that dynamic operation fail with a
 * RuntimeBinderException.
 */
using System;
using System.Dynamic;
using System.Reflection;

namespace Zenlelio.WELVIREL.Reflection
{
    public static class ObjectExtensions
    {
        private class DynamicObject<T> : System.Dynamic.DynamicObject
        {
            private readonly T _Object;
            private readonly BindingFlags _Flags;

            public DynamicObject(T obj, BindingFlags flags)
            {
                _Object = obj;
                // Instance is always added, so static members are never found. Flags without
                // Public hide public members: NonPublic alone searches only non-public instance
                // members.
                _Flags = BindingFlags.Instance | flags;
            }

            public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
            {
                var types = new Type[args.Length];
                for (var i = 0; i < args.Length; i++)
                    types[i] = args[i] != null ? args[i].GetType() : typeof(Missing);

                var method = _Object.GetType().GetMethod(binder.Name, _Flags, null, types, null);
                // The fallback runs only when the exact lookup failed and some argument is null.
                // It takes the first non-generic method with that name whose parameters accept the
                // arguments.
                if (method == null && Array.IndexOf(args, null) >= 0)
                    foreach (var m in _Object.GetType().GetMethods(_Flags))
                        if (m.Name == binder.Name && !m.IsGenericMethodDefinition && ArgsMatch(m.GetParameters(), args))
                        {
                            method = m;
                            break;
                        }
                if (method != null)
                {
                    result = method.Invoke(_Object, args);
                    return true;
                }

                result = null;
                return false;
            }

            private static bool ArgsMatch(ParameterInfo[] parameters, object[] args)
            {
                if (parameters.Length != args.Length)
                    return false;
                for (var i = 0; i < parameters.Length; i++)
                {
                    var t = parameters[i].ParameterType;
                    // A null argument fits a reference type or a Nullable<T>, but not a plain
                    // value type: null matches string or int? and is rejected for int. A non-null
                    // argument must be an instance of the parameter type.
                    if (args[i] == null ? t.IsValueType && Nullable.GetUnderlyingType(t) == null : !t.IsInstanceOfType(args[i]))
                        return false;
                }
                return true;
            }

            public override bool TryGetMember(GetMemberBinder binder, out object result)
            {
                // Only properties are exposed; a field with the same name is not read.
                var prop = _Object.GetType().GetProperty(binder.Name, _Flags);
                if (prop != null)
                {
                    result = prop.GetValue(_Object, null);
                    return true;
                }

                result = null;
                return false;
            }

            public override bool TrySetMember(SetMemberBinder binder, object value)
            {
                var prop = _Object.GetType().GetProperty(binder.Name, _Flags);
                if (prop != null)
                {
                    prop.SetValue(_Object, value, null);
                    return true;
                }

                return false;
            }
        }

        public static DynamicObject AsDynamic<T>(this T obj)
        {
            return AsDynamic(obj, BindingFlags.Public);
        }

        public static DynamicObject AsDynamic<T>(this T obj, BindingFlags flags)
        {
            return new DynamicObject<T>(obj, flags);
        }
    }
}
