/*
 * Builds, at run time, a class for a given interface that wraps a sequence of objects implementing
 * it and forwards each interface call to every element. CreateType emits that class into one
 * dynamic assembly, derives it from ProxyBase<T> and caches it per interface; CreateInstance then
 * constructs it over the sequence. Each emitted method packs its arguments into an object array
 * and passes them, with a delegate to a static handler, to ProxyBase's Invoke or GenericInvoke,
 * which call the handler once per element; GetValue folds the results into one value. Events are
 * relayed: the emitted Initialize, run from the ProxyBase constructor, hooks each element's
 * events, and Terminate, run by Dispose, unhooks them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;

namespace Zenlelio.WELVIREL.Collections
{
    public class EnumerableProxy
    {
        #region ProxyBase
        /// <summary>
        /// Base class of every emitted proxy; the emitted subclass supplies Initialize and
        /// Terminate, and its interface members call the protected helpers here with delegates
        /// whose first parameter is the element.
        /// </summary>
        public abstract class ProxyBase<T>:IDisposable
        {
            /// <summary>
            /// Delegate shape the emitted Initialize and Terminate use to hand a per-element
            /// subscribe or unsubscribe method to Invoke.
            /// </summary>
            public delegate void InvokeDelegate(T value);

            private IEnumerable<T> _Values;

            /// <summary>
            /// Called from the constructor after the sequence is stored; the emitted version
            /// subscribes to each element's events.
            /// </summary>
            protected abstract void Initialize();
            protected abstract void Terminate();

            /// <summary>
            /// The field is assigned before Initialize runs because Initialize enumerates it
            /// through Invoke. The sequence is stored as given and enumerated again on every
            /// forwarded call, so later changes to it are seen.
            /// </summary>
            public ProxyBase(IEnumerable<T> values)
            {
                _Values = values;
                Initialize();
            }

            public IEnumerable<T> Values { get { return _Values; } }

            /// <summary>
            /// Calls the delegate once per element with the element first and args after it, e.g.
            /// args {5} over elements a, b gives calls (a, 5) then (b, 5). Emitted code passes its
            /// packed array as the params array, so args already holds every interface argument. An
            /// exception in the target surfaces wrapped in TargetInvocationException and stops the
            /// loop at that element.
            /// </summary>
            protected void Invoke(Delegate method, params object[] args)
            {
                foreach (T value in _Values)
                {
                    object[] parameters = new object[args.Length + 1];
                    parameters[0] = value;
                    args.CopyTo(parameters, 1);
                    method.DynamicInvoke(parameters);
                }
            }

            /// <summary>
            /// Lazy iterator: no element is called until the result is enumerated, and each
            /// enumeration calls every element again. Each boxed return value is cast to S.
            /// </summary>
            protected IEnumerable<S> GenericInvoke<S>(Delegate method, params object[] args)
            {
                foreach (T value in _Values)
                {
                    object[] parameters = new object[args.Length + 1];
                    parameters[0] = value;
                    args.CopyTo(parameters, 1);
                    yield return (S)method.DynamicInvoke(parameters);
                }
            }

            /// <summary>
            /// Returns the common value when all results agree and a fallback otherwise, e.g. 2.0,
            /// 2.0 give 2.0, while 2.0, 3.0 give NaN and int results 1, 2 give 0. An empty sequence
            /// yields default(S), which is 0.0 for double, not NaN. Since it returns at the first
            /// mismatch and GenericInvoke is lazy, elements after that point are not called.
            /// </summary>
            protected static S GetValue<S>(IEnumerable<S> values)
            {
                S value = default;
                bool isFirst = true;
                foreach (S nextValue in values)
                {
                    if (isFirst)
                    {
                        value = nextValue;
                        isFirst = false;
                    }
                    else if (!EqualityComparer<S>.Default.Equals(value, nextValue))
                    {
                        return DefaultValue<S>();
                    }
                }
                return value;
            }

            /// <summary>
            /// NaN marks disagreement for double only; every other type, float included, falls back
            /// to default.
            /// </summary>
            private static S DefaultValue<S>()
            {
                if (typeof(S) == typeof(double)) return (S)(object)double.NaN;
                return default;
            }

            /// <summary>
            /// Terminate must run before the field is cleared since it enumerates the sequence to
            /// unsubscribe; after Dispose a forwarded call enumerates null and throws
            /// NullReferenceException.
            /// </summary>
            public void Dispose()
            {
                Terminate();
                _Values = null;
            }
        }
        #endregion

        #region enums
        /// <summary>
        /// Only separates plain methods from accessors, which get SpecialName in CreateMethod.
        /// </summary>
        enum MethodType
        {
            SimpleMethod,
            PropertyGetAccessor,
            PropertySetAccessor,
        }
        #endregion

        #region class
        #region static fields
        private const string Namespace = "Zenlelio.WELVIREL.EnumerableProxies";
        /// <summary>
        /// Created on first use of Instance; every proxy type goes into the one assembly it holds.
        /// </summary>
        private static EnumerableProxy _Instance;
        #endregion

        #region fields
        /// <summary>
        /// RunAndSave lets emitted types be used at once and also written to disk by Save.
        /// </summary>
        private AssemblyBuilder _AssemblyBuilder;
        private ModuleBuilder _ModuleBuilder;
        /// <summary>
        /// Maps each interface to its finished proxy type so each interface is emitted once;
        /// defining a second type with the same name in the module would throw.
        /// </summary>
        private Dictionary<Type, Type> _Proxies = new Dictionary<Type, Type>();
        #endregion

        #region constructors
        private EnumerableProxy()
        {
            // The module gets the file name Save later writes, and emits symbol information
            // because of the last argument.
            AppDomain appDomain = System.Threading.Thread.GetDomain();
            AssemblyName assemblyName = new AssemblyName();
            assemblyName.Version = new Version(1, 0, 0, 0);
            assemblyName.Name = Namespace;
            _AssemblyBuilder = appDomain.DefineDynamicAssembly(assemblyName, AssemblyBuilderAccess.RunAndSave);
            _ModuleBuilder = _AssemblyBuilder.DefineDynamicModule(Namespace, Namespace + ".dll", true);
        }
        #endregion

        #region public properties
        /// <summary>
        /// Creates the single generator on first access; later calls return the same instance and
        /// its cache.
        /// </summary>
        public static EnumerableProxy Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new EnumerableProxy();
                }
                return _Instance;
            }
        }
        #endregion  

        #region public methods
        public Type CreateType<T>()
        {
            return CreateType(typeof(T));
        }

        /// <summary>
        /// Only interfaces are accepted. For a new interface it defines a public class named after
        /// it with a "Proxy" suffix, deriving from ProxyBase&lt;type&gt; and declaring the
        /// interface, then emits the constructor, the members of the interface and of all
        /// interfaces it inherits, and finally Initialize and Terminate from the event hooks
        /// gathered on the way. The builder's CreateType comes last, after all members exist.
        /// </summary>
        public Type CreateType(Type type)
        {
            if (!type.IsInterface) throw new ArgumentException("T has to be an interface!");
            if (!_Proxies.ContainsKey(type))
            {
                TypeBuilder typeBuilder = _ModuleBuilder.DefineType(string.Format("{0}.{1}Proxy", Namespace, type.Name), TypeAttributes.Public, BaseType(type), new[] { type });
                CreateConstructor(type, typeBuilder);

                List<MethodInfo> subscriber = new List<MethodInfo>();
                List<MethodInfo> unsubscriber = new List<MethodInfo>();
                // Distinct drops interfaces reached more than once, such as a shared base
                // interface, so no member is emitted twice.
                foreach (Type interf in GetInterfaces(type).Distinct())
                {
                    foreach (PropertyInfo propertyInfo in interf.GetProperties())
                    {
                        CreateProperty(type, typeBuilder, propertyInfo);
                    }
                    foreach (MethodInfo methodInfo in interf.GetMethods())
                    {
                        // Accessors and event add/remove methods are special-named and are emitted
                        // by CreateProperty and CreateEvent instead.
                        if (!methodInfo.IsSpecialName)
                        {
                            CreateMethod(type, typeBuilder, methodInfo);
                        }
                    }
                    foreach (EventInfo eventInfo in interf.GetEvents())
                    {
                        MethodInfo subscribe, unsubscribe;

                        // Each event yields a Subscribe and an Unsubscribe method taking one
                        // element; they are collected so Initialize and Terminate can call them
                        // all.
                        CreateEvent(type, typeBuilder, eventInfo, out subscribe, out unsubscribe);
                        subscriber.Add(subscribe);
                        unsubscriber.Add(unsubscribe);
                    }
                }
                CreateInitialize(type, typeBuilder, subscriber);
                CreateTerminate(type, typeBuilder, unsubscriber); 
                _Proxies.Add(type, typeBuilder.CreateType());
            }
            return _Proxies[type];
        }

        public T CreateInstance<T>(IEnumerable<T> values)
        {
            return (T)CreateInstance(typeof(T), values);
        }

        /// <summary>
        /// Activator looks for the emitted constructor taking IEnumerable&lt;type&gt;, so values
        /// must be a sequence of that interface type; otherwise no constructor matches and it
        /// throws MissingMethodException.
        /// </summary>
        public object CreateInstance(Type type, System.Collections.IEnumerable values)
        {
            return Activator.CreateInstance(CreateType(type), values);
        }

        public void Save()
        {
            // Writes the dynamic assembly with every proxy emitted so far, under the file name
            // given to the module.
            _AssemblyBuilder.Save(Namespace + ".dll");
        }
        #endregion

        #region private static methods
        /// <summary>
        /// Returns an IEnumerable of the Interfaces type is derived from.
        /// </summary>
        private static IEnumerable<Type> GetInterfaces(Type type)
        {
            // The interface itself comes first, then recursively each interface it extends; since
            // GetInterfaces on an interface already lists indirect bases, the same interface can
            // appear several times.
            yield return type;
            foreach (Type interf in type.GetInterfaces())
            {
                foreach (Type subInterf in GetInterfaces(interf))
                {
                    yield return subInterf;
                }
            }
        }

        private static Type BaseType(Type type)
        {
            return typeof(ProxyBase<>).MakeGenericType(type);
        }

        /// <summary>
        /// When type is given it becomes the first parameter, giving the signature of the
        /// per-element delegates and handlers, e.g. (T, int, string) for a method taking int and
        /// string.
        /// </summary>
        private static Type[] Parameters(Type type, ParameterInfo[] parameterInfos)
        {
            List<Type> parameterTypes = new List<Type>();
            if (type != null) parameterTypes.Add(type);
            foreach (ParameterInfo parameterInfo in parameterInfos)
            {
                parameterTypes.Add(parameterInfo.ParameterType);
            }
            return parameterTypes.ToArray();
        }

        private static Type[] Parameters(ParameterInfo[] parameterInfos)
        {
            return Parameters(null, parameterInfos);
        }
        #endregion
        
        #region private methods
        /// <summary>
        /// Emits a public constructor taking IEnumerable&lt;type&gt; whose body only forwards the
        /// argument to the ProxyBase constructor, which stores it and runs Initialize.
        /// </summary>
        private ConstructorInfo CreateConstructor(Type type, TypeBuilder typeBuilder)
        {
            Type enumerableType = typeof(IEnumerable<>).MakeGenericType(type);
            ConstructorBuilder constructorBuilder = typeBuilder.DefineConstructor(
                MethodAttributes.Public | MethodAttributes.HideBySig | MethodAttributes.SpecialName | MethodAttributes.RTSpecialName,
                CallingConventions.HasThis,
                new Type[] { enumerableType });
            ILGenerator il = constructorBuilder.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Call, BaseType(type).GetConstructor(new[] { enumerableType }));
            il.Emit(OpCodes.Ret);
            return constructorBuilder;
        }

        private MethodBuilder CreateMethod(Type type, TypeBuilder typeBuilder, MethodInfo methodInfo)
        {
            return CreateMethod(type, typeBuilder, methodInfo, MethodType.SimpleMethod);
        }

        /// <summary>
        /// For each interface method it emits a nested delegate type, a static handler that calls
        /// the method on one element, and the implementing method. That method wraps the handler in
        /// a delegate with no target, boxes value-type arguments into an object array and passes
        /// both to Invoke for void methods, or to GenericInvoke followed by GetValue otherwise. For
        /// example int Add(int x) over elements a and b calls AddHandler(a, x) and AddHandler(b,
        /// x); results 5 and 5 return 5.
        /// </summary>
        private MethodBuilder CreateMethod(Type type, TypeBuilder typeBuilder, MethodInfo methodInfo, MethodType methodType)
        {
            ConstructorInfo constructorInfo;
            CreateDelegate(type, typeBuilder, methodInfo, out constructorInfo);
            MethodInfo delegateMethodInfo = CreateDelegateMethod(type, typeBuilder, methodInfo);
            Type[] parameterTypes = Parameters(methodInfo.GetParameters());
            MethodAttributes methodAttributes = MethodAttributes.FamORAssem | MethodAttributes.Family | MethodAttributes.Virtual | MethodAttributes.HideBySig | MethodAttributes.VtableLayoutMask;
            if (methodType != MethodType.SimpleMethod)
            {
                methodAttributes |= MethodAttributes.SpecialName;
            }
            Type returnType = methodInfo.ReturnType;
            MethodBuilder methodBuilder = typeBuilder.DefineMethod(methodInfo.Name, methodAttributes, returnType, parameterTypes);
            ILGenerator il = methodBuilder.GetILGenerator();
            // This is loaded first as the target of the later base-class call; the null-target
            // delegate and the argument array are pushed on top of it.
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldnull);
            il.Emit(OpCodes.Ldftn, delegateMethodInfo);
            il.Emit(OpCodes.Newobj, constructorInfo);
            LocalBuilder parameters = il.DeclareLocal(typeof(object[]));
            il.Emit(OpCodes.Ldc_I4, parameterTypes.Length);
            il.Emit(OpCodes.Newarr, typeof(object));
            il.Emit(OpCodes.Stloc, parameters.LocalIndex);
            for (int index = 0; index < parameterTypes.Length; index++)
            {
                il.Emit(OpCodes.Ldloc, parameters.LocalIndex);
                il.Emit(OpCodes.Ldc_I4, index);
                // Argument 0 is this, so interface argument index i sits at i + 1.
                il.Emit(OpCodes.Ldarg, index + 1);
                if (parameterTypes[index].IsValueType)
                {
                    il.Emit(OpCodes.Box, parameterTypes[index]);
                }
                il.Emit(OpCodes.Stelem_Ref);
            }
            if (methodInfo.ReturnType == typeof(void))
            {
                MethodInfo invokeMethodInfo = BaseType(type).GetMethod("Invoke", BindingFlags.Instance | BindingFlags.NonPublic);
                il.Emit(OpCodes.Ldloc, parameters.LocalIndex);
                il.Emit(OpCodes.Call, invokeMethodInfo);
            }
            else
            {
                MethodInfo genericInvokeMethodInfo = BaseType(type).GetMethod("GenericInvoke", BindingFlags.Instance | BindingFlags.NonPublic).MakeGenericMethod(methodInfo.ReturnType);
                // The sequence is kept in a local and reloaded for GetValue, which enumerates it
                // and leaves the single value as the return value.
                LocalBuilder result = il.DeclareLocal(genericInvokeMethodInfo.ReturnType);
                il.Emit(OpCodes.Ldloc, parameters.LocalIndex);
                il.Emit(OpCodes.Call, genericInvokeMethodInfo);
                il.Emit(OpCodes.Stloc, result.LocalIndex);
                il.Emit(OpCodes.Ldloc, result.LocalIndex);
                il.Emit(OpCodes.Call, BaseType(type).GetMethod("GetValue", BindingFlags.Static | BindingFlags.NonPublic).MakeGenericMethod(methodInfo.ReturnType));
            }
            il.Emit(OpCodes.Ret);
            return methodBuilder;
        }

        /// <summary>
        /// Index parameters are passed along so indexers keep their signature. Each accessor the
        /// interface has becomes a forwarding method, so a setter assigns the same value on every
        /// element and a getter returns the agreed value.
        /// </summary>
        private PropertyInfo CreateProperty(Type type, TypeBuilder typeBuilder, PropertyInfo propertyInfo)
        {
            Type[] parameters = Parameters(propertyInfo.GetIndexParameters());
            PropertyBuilder propertyBuilder = typeBuilder.DefineProperty(propertyInfo.Name, PropertyAttributes.None, propertyInfo.PropertyType, parameters);
            if (propertyInfo.CanWrite)
            {
                propertyBuilder.SetSetMethod(CreateMethod(type, typeBuilder, propertyInfo.GetSetMethod(), MethodType.PropertySetAccessor));
            }
            if (propertyInfo.CanRead)
            {
                propertyBuilder.SetGetMethod(CreateMethod(type, typeBuilder, propertyInfo.GetGetMethod(), MethodType.PropertyGetAccessor));
            }
            return propertyBuilder;
        }

        /// <summary>
        /// The nested delegate type takes the element followed by the method's parameters and
        /// returns its result. The metadata token in hex keeps the name unique among overloads
        /// sharing a name. Its constructor and Invoke have no body; the implementation flags leave
        /// them to the runtime, as for compiler-made delegates.
        /// </summary>
        private Type CreateDelegate(Type type, TypeBuilder typeBuilder, MethodInfo methodInfo, out ConstructorInfo constructorInfo)
        {
            typeBuilder = typeBuilder.DefineNestedType(methodInfo.Name + "Delegate" + methodInfo.MetadataToken.ToString("X8"), TypeAttributes.Public | TypeAttributes.NestedPublic | TypeAttributes.Sealed | TypeAttributes.AutoClass, typeof(MulticastDelegate));
            ConstructorBuilder constructorBuilder = typeBuilder.DefineConstructor(MethodAttributes.FamORAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.RTSpecialName, System.Reflection.CallingConventions.Standard, new Type[2] { typeof(object), typeof(IntPtr) });
            constructorBuilder.SetImplementationFlags(MethodImplAttributes.CodeTypeMask);
            Type[] parameters = Parameters(type, methodInfo.GetParameters());
            MethodBuilder invokeMethodBuilder = typeBuilder.DefineMethod("Invoke", MethodAttributes.Private | MethodAttributes.Virtual | MethodAttributes.HideBySig | MethodAttributes.VtableLayoutMask, methodInfo.ReturnType, parameters);
            invokeMethodBuilder.SetImplementationFlags(MethodImplAttributes.CodeTypeMask);
            constructorInfo = constructorBuilder;
            return typeBuilder.CreateType();
        }

        /// <summary>
        /// The handler is static and takes the element as argument 0 followed by the interface
        /// arguments, so callvirt on methodInfo runs the element's own implementation.
        /// </summary>
        private MethodInfo CreateDelegateMethod(Type type, TypeBuilder typeBuilder, MethodInfo methodInfo)
        {
            Type[] parameterTypes = Parameters(type, methodInfo.GetParameters());
            MethodBuilder methodBuilder = typeBuilder.DefineMethod(methodInfo.Name + "Handler", MethodAttributes.Private | MethodAttributes.Static, methodInfo.ReturnType, parameterTypes);
            ILGenerator il = methodBuilder.GetILGenerator();
            for (int index = 0; index < parameterTypes.Length; index++)
            {
                il.Emit(OpCodes.Ldarg, index);
            }
            il.Emit(OpCodes.Callvirt, methodInfo);
            il.Emit(OpCodes.Ret);
            return methodBuilder;
        }

        /// <summary>
        /// Gives the proxy its own event backed by a private delegate field that add and remove
        /// combine into or remove from. OnX raises that field with the arguments an element passed,
        /// so proxy subscribers see the element's sender and arguments unchanged. SubscribeX and
        /// UnsubscribeX each take one element and attach or detach a handler bound to this proxy's
        /// OnX.
        /// </summary>
        private FieldInfo CreateEvent(Type type, TypeBuilder typeBuilder, EventInfo eventInfo, out MethodInfo subscribe, out MethodInfo unsubscribe)
        {
            FieldBuilder fieldBuilder = typeBuilder.DefineField(eventInfo.Name, eventInfo.EventHandlerType, FieldAttributes.Private);
            EventBuilder eventBuilder = typeBuilder.DefineEvent(eventInfo.Name, EventAttributes.None, eventInfo.EventHandlerType);
            MethodBuilder addMethod = typeBuilder.DefineMethod("add_" + eventInfo.Name,
                MethodAttributes.FamORAssem | MethodAttributes.Family | MethodAttributes.Virtual | MethodAttributes.HideBySig | MethodAttributes.SpecialName,
                typeof(void),
                new Type[] { eventInfo.EventHandlerType });
            ILGenerator il = addMethod.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldfld, fieldBuilder);
            il.Emit(OpCodes.Ldarg_1);
            // Combine returns Delegate, so the cast back to the handler type is needed before
            // storing into the typed field.
            il.Emit(OpCodes.Call, typeof(Delegate).GetMethod("Combine", new Type[] { typeof(Delegate), typeof(Delegate) }));
            il.Emit(OpCodes.Castclass, eventInfo.EventHandlerType);
            il.Emit(OpCodes.Stfld, fieldBuilder);
            il.Emit(OpCodes.Ret);
            eventBuilder.SetAddOnMethod(addMethod);
            MethodBuilder removeMethod = typeBuilder.DefineMethod("remove_" + eventInfo.Name,
                MethodAttributes.FamORAssem | MethodAttributes.Family | MethodAttributes.Virtual | MethodAttributes.HideBySig | MethodAttributes.SpecialName,
                typeof(void),
                new Type[] { eventInfo.EventHandlerType });
            il = removeMethod.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldfld, fieldBuilder);
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Call, typeof(Delegate).GetMethod("Remove", new Type[] { typeof(Delegate), typeof(Delegate) }));
            il.Emit(OpCodes.Castclass, eventInfo.EventHandlerType);
            il.Emit(OpCodes.Stfld, fieldBuilder);
            il.Emit(OpCodes.Ret);
            eventBuilder.SetRemoveOnMethod(removeMethod);
            Type[] parameterTypes = Parameters(eventInfo.EventHandlerType.GetMethod("Invoke").GetParameters());
            MethodBuilder onMethod = typeBuilder.DefineMethod("On" + eventInfo.Name,
                MethodAttributes.Private | MethodAttributes.HideBySig,
                CallingConventions.Standard,
                typeof(void),
                parameterTypes);
            il = onMethod.GetILGenerator();
            Label label = il.DefineLabel();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldfld, fieldBuilder);
            // With no subscriber on the proxy the field is null, and the jump skips the call so
            // nothing is raised.
            il.Emit(OpCodes.Ldnull);
            il.Emit(OpCodes.Ceq);
            il.Emit(OpCodes.Brtrue, label);
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldfld, fieldBuilder);
            for (int index = 0; index < parameterTypes.Length; index++)
            {
                // Argument 0 is this, so the handler's parameters start at 1.
                il.Emit(OpCodes.Ldarg, index + 1);
            }
            il.Emit(OpCodes.Callvirt, eventInfo.EventHandlerType.GetMethod("Invoke"));
            il.MarkLabel(label);
            il.Emit(OpCodes.Ret);
            MethodBuilder subscribeMethod = typeBuilder.DefineMethod("Subscribe" + eventInfo.Name,
                MethodAttributes.Private | MethodAttributes.HideBySig,
                CallingConventions.Standard,
                typeof(void),
                new Type[] { type });
            il = subscribeMethod.GetILGenerator();
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldftn, onMethod);
            // The delegate is bound to this proxy, and the element loaded first is the target of
            // its add accessor.
            il.Emit(OpCodes.Newobj, eventInfo.EventHandlerType.GetConstructor(new Type[2] { typeof(object), typeof(IntPtr) }));
            il.Emit(OpCodes.Callvirt, eventInfo.GetAddMethod());
            il.Emit(OpCodes.Ret);
            subscribe = subscribeMethod;
            MethodBuilder unsubscribeMethod = typeBuilder.DefineMethod("Unsubscribe" + eventInfo.Name,
                MethodAttributes.Private | MethodAttributes.HideBySig,
                CallingConventions.Standard,
                typeof(void),
                new Type[] { type });
            il = unsubscribeMethod.GetILGenerator();
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Ldarg_0);
            // A fresh delegate with the same target and method compares equal to the one Subscribe
            // added, so the element's remove accessor finds and removes it.
            il.Emit(OpCodes.Ldftn, onMethod);
            il.Emit(OpCodes.Newobj, eventInfo.EventHandlerType.GetConstructor(new Type[2] { typeof(object), typeof(IntPtr) }));
            il.Emit(OpCodes.Callvirt, eventInfo.GetRemoveMethod());
            il.Emit(OpCodes.Ret);
            unsubscribe = unsubscribeMethod;
            return fieldBuilder;
        }

        /// <summary>
        /// The body calls base Invoke once per collected Subscribe method, each wrapped in an
        /// InvokeDelegate bound to this with an empty argument array, so every element gets each
        /// event hooked; an interface without events yields a body that only returns.
        /// </summary>
        private MethodInfo CreateInitialize(Type type, TypeBuilder typeBuilder, IEnumerable<MethodInfo> subscriber)
        {
            MethodBuilder methodBuilder = typeBuilder.DefineMethod("Initialize",
                 MethodAttributes.FamORAssem | MethodAttributes.Family | MethodAttributes.Virtual | MethodAttributes.HideBySig,
                 typeof(void),
                 new Type[] { });
            ILGenerator il = methodBuilder.GetILGenerator();
            foreach (MethodInfo methodInfo in subscriber)
            {
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Ldftn, methodInfo);
                // InvokeDelegate takes one element, matching Subscribe's single parameter, so
                // Invoke passes each element as that parameter.
                il.Emit(OpCodes.Newobj, typeof(ProxyBase<>.InvokeDelegate).MakeGenericType(type).GetConstructor(new Type[2] { typeof(object), typeof(IntPtr) }));
                il.Emit(OpCodes.Ldc_I4, 0);
                il.Emit(OpCodes.Newarr, typeof(object));
                il.Emit(OpCodes.Call, BaseType(type).GetMethod("Invoke", BindingFlags.Instance | BindingFlags.NonPublic));
            }
            il.Emit(OpCodes.Ret);
            return methodBuilder;
        }

        /// <summary>
        /// Mirrors Initialize: calls every Unsubscribe method for each element, so the elements
        /// drop the handlers that point back to this proxy.
        /// </summary>
        private MethodInfo CreateTerminate(Type type, TypeBuilder typeBuilder, IEnumerable<MethodInfo> unsubscriber)
        {
            MethodBuilder methodBuilder = typeBuilder.DefineMethod("Terminate",
                 MethodAttributes.FamORAssem | MethodAttributes.Family | MethodAttributes.Virtual | MethodAttributes.HideBySig,
                 typeof(void),
                 new Type[] { });
            ILGenerator il = methodBuilder.GetILGenerator();
            foreach (MethodInfo methodInfo in unsubscriber)
            {
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Ldftn, methodInfo);
                il.Emit(OpCodes.Newobj, typeof(ProxyBase<>.InvokeDelegate).MakeGenericType(type).GetConstructor(new Type[2] { typeof(object), typeof(IntPtr) }));
                il.Emit(OpCodes.Ldc_I4, 0);
                il.Emit(OpCodes.Newarr, typeof(object));
                il.Emit(OpCodes.Call, BaseType(type).GetMethod("Invoke", BindingFlags.Instance | BindingFlags.NonPublic));
            }
            il.Emit(OpCodes.Ret);
            return methodBuilder;
        }
        #endregion
        #endregion
    }
}
