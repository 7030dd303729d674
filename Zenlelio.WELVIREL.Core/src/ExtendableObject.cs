/*
 * Gives objects a dynamic property bag. Property.Register records a named, typed property with a
 * default and metadata for an owner type in a process-wide table, and each instance stores only
 * the values set on it, keyed by name. A read takes the local value first, then the value found
 * through the ExtendableObjectOwner chain when the metadata inherits, then the registered default.
 * Every change made through SetValue or ClearLocalValue raises the metadata callback, then the
 * public event, then the virtual hook, once before the store and once after it.
 * SerializeProperties and DeserializeProperties write the stored values to Property XML elements
 * and read them back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

using Zenlelio.WELVIREL.Contracts;

namespace Zenlelio.WELVIREL
{
    public abstract class ExtendableObject
    {
        public class PropertyEventArgs : EventArgs
        {
            public PropertyEventArgs(Property property)
            {
                Property = property;
            }

            public Property Property { get; private set; }
        }

        /// <summary>
        /// Instances come only from Register, because the constructor is private. Values are stored
        /// under Name, so two properties with the same name on one object share one slot.
        /// </summary>
        public class Property
        {
            private Property() { }

            public string Name { get; private set; }

            public Type OwnerType { get; private set; }

            public Type ValueType { get; private set; }

            public object DefaultValue { get; private set; }

            public PropertyMetadata Metadata { get; private set; }

            public static Property Register<TValue, TOwner>(string propertyName, TValue defaultValue, PropertyMetadata metadata)
                where TOwner : ExtendableObject
            {
                return Register(propertyName, typeof(TValue), typeof(TOwner), defaultValue, metadata);
            }

            public static Property Register(string propertyName, Type valueType, Type ownerType, object defaultValue, PropertyMetadata metadata)
            {
                Contract.Requires<ArgumentException>(!string.IsNullOrEmpty(propertyName));
                Contract.Requires<ArgumentException>(typeof(ExtendableObject).IsAssignableFrom(ownerType), "Type of owner must be subclass of ExtendableObject");
                // A null default passes this check for any value type.
                Contract.Requires<ArgumentException>(defaultValue == null || valueType.IsAssignableFrom(defaultValue.GetType()), "Type of defaultValue must be valueType");

                var property = new Property()
                {
                    OwnerType = ownerType,
                    ValueType = valueType,
                    Name = propertyName,
                    Metadata = metadata,
                    DefaultValue = defaultValue,
                };

                Dictionary<string, Property> ownerProperties;

                if (!_Properties.TryGetValue(ownerType, out ownerProperties))
                {
                    ownerProperties = new Dictionary<string, Property>();
                    _Properties.Add(ownerType, ownerProperties);
                }

                // Names must be unique only within one owner type. A subclass may register a name
                // its base already has, and From then finds the subclass entry first.
                if (ownerProperties.ContainsKey(propertyName))
                    throw new InvalidOperationException("Attribute with specified name already exists.");

                ownerProperties.Add(propertyName, property);

                return property;
            }

            /// <summary>
            /// Walks the base-type chain until a type that registered the name is found; returns
            /// null if no type on the chain has it.
            /// </summary>
            internal static Property From(string propertyName, Type ownerType)
            {
                Dictionary<string, Property> ownerProperties;

                if (_Properties.TryGetValue(ownerType, out ownerProperties))
                {
                    Property result;

                    if (ownerProperties.TryGetValue(propertyName, out result))
                        return result;
                }

                if (ownerType != typeof(ExtendableObject))
                    return From(propertyName, ownerType.BaseType);

                return null;
            }

            public bool IsMemberOf(object owner)
            {
                // Membership goes by the owner's runtime type, so a property registered on a base
                // class applies to every subclass.
                return OwnerType.IsAssignableFrom(owner.GetType());
            }

            /// <summary>
            /// Process-wide registry mapping owner type to property name to Property. Register
            /// fills it and From reads it.
            /// </summary>
            private static Dictionary<Type, Dictionary<string, Property>> _Properties = new Dictionary<Type, Dictionary<string, Property>>();

            /// <summary>
            /// Sentinel that GetLocalValue returns when nothing is stored locally, so a stored null
            /// can be told apart from no value. Compare it by reference.
            /// </summary>
            public static readonly object UnsetValue = new object();
        }

        public class PropertyMetadata
        {
            public PropertyMetadata(
                bool inherits = false,
                bool persistent = true,
                Action<ExtendableObject, Property> onValueChanging = null,
                Action<ExtendableObject, Property> onValueChanged = null)
            {
                Inherits = inherits;
                Persistent = persistent;
                // Missing callbacks become no-op delegates, so the change notifications can invoke
                // them without null checks.
                OnValueChanging = onValueChanging != null ? onValueChanging : (_1, _2) => { };
                OnValueChanged = onValueChanged != null ? onValueChanged : (_1, _2) => { };
            }

            public bool Inherits { get; private set; }
            
            public bool Persistent { get; private set; }

            internal Action<ExtendableObject, Property> OnValueChanging { get; private set; }

            internal Action<ExtendableObject, Property> OnValueChanged { get; private set; }
        }

        public IEnumerable<Tuple<Property, object>> Entries
        {
            get
            {
                // Each stored name is mapped back to a Property through the runtime type. Names
                // with no registration, such as ones read by DeserializeProperties, come out with
                // a null Property.
                return _Entries.Select((pair) => new Tuple<Property, object>(Property.From(pair.Key, GetType()), pair.Value));
            }
        }

        /// <summary>
        /// Parent object consulted for inherited values. It is null by default, which ends the
        /// inheritance chain.
        /// </summary>
        protected virtual ExtendableObject ExtendableObjectOwner
        {
            get { return null; }
        }

        public void SetValue<T>(Property property, T value)
        {
            Contract.Requires<ArgumentException>(property.ValueType.IsAssignableFrom(typeof(T)), "Specified type differs from property value type");

            SetValue(property, (object)value);
        }

        public void SetValue(Property property, object value)
        {
            Contract.Requires<ArgumentException>(property.IsMemberOf(this), "Property and object are incompatible");
            Contract.Requires<ArgumentException>(value == null || property.ValueType.IsAssignableFrom(value.GetType()), "Type of specified value differs from property value type");

            object currentValue;

            // Compares only with the local value, because the lookup is not recursive. Setting a
            // value equal to an inherited or default value still stores it and raises the events,
            // while setting the same local value again does nothing. With no local value, even
            // null is stored and triggers notifications.
            if (!TryGetValue(property, false, out currentValue) || !EqualityComparer<object>.Default.Equals(currentValue, value))
            {
                OnValueChangingCore(property);
                _Entries[property.Name] = value;
                OnValueChangedCore(property);
            }
        }

        public T GetValue<T>(Property property)
        {
            Contract.Requires<ArgumentException>(typeof(T).IsAssignableFrom(property.ValueType), "Specified type differs from property value type");

            return (T)GetValue(property);
        }


        public object GetValue(Property property)
        {
            Contract.Requires<ArgumentException>(property.IsMemberOf(this), "Property and object are incompatible");
            
            object value;

            // Resolution order is the local value, then values up the owner chain if the metadata
            // inherits, then the registered default.
            if (!TryGetValue(property, true, out value))
                value = property.DefaultValue;

            return value;
        }

        public bool HasLocalValue(Property property)
        {
            Contract.Requires<ArgumentException>(property.IsMemberOf(this), "Property and object are incompatible");

            // Checks by name only, so a stored null counts as a local value.
            return _Entries.ContainsKey(property.Name);
        }

        public T GetLocalValue<T>(Property property)
        {
            Contract.Requires<ArgumentException>(typeof(T).IsAssignableFrom(property.ValueType), "Specified type differs from property value type");

            // Nothing stored locally gives default(T); HasLocalValue tells it apart.
            return GetLocalValue(property) is T value ? value : default(T);
        }

        public object GetLocalValue(Property property)
        {
            Contract.Requires<ArgumentException>(property.IsMemberOf(this), "Property and object are incompatible");
            
            object value;

            if (!TryGetValue(property, false, out value))
                value = Property.UnsetValue;

            return value;
        }

        public void ClearLocalValue(Property property)
        {
            Contract.Requires<ArgumentException>(property.IsMemberOf(this), "Property and object are incompatible");

            // Events fire only when an entry existed, so clearing an absent value raises nothing.
            if (_Entries.ContainsKey(property.Name))
            {
                OnValueChangingCore(property);
                _Entries.Remove(property.Name);
                OnValueChangedCore(property);
            }
        }

        protected void SerializeProperties(XmlElement element, XmlSerializer serializer)
        {
            SerializeProperties(() => element, serializer);
        }

        protected void SerializeProperties(Lazy<XmlElement> element, XmlSerializer serializer)
        {
            // Lazy.Value creates the element only on first use, so when no persistent entry is
            // written the target element is never created.
            SerializeProperties(() => element.Value, serializer);
        }

        protected void SerializeProperties(Func<XmlElement> element, XmlSerializer serializer)
        {
            foreach (var entry in _Entries)
            {
                var property = Property.From(entry.Key, GetType());

                // Unregistered names are written too. Only registered properties whose metadata is
                // not persistent are skipped.
                if (property == null || property.Metadata.Persistent)
                {
                    // element.Invoke() runs once for each written entry, so a Func passed in must
                    // return the same element every time for all entries to land under one parent.
                    var propertyNode = serializer.AppendElement(element.Invoke(), "Property");

                    serializer.Append(propertyNode, "name", entry.Key);
                    serializer.AppendTypeInfo(propertyNode, entry.Value);

                    // Values that serialize themselves write their data into the Property element.
                    // Other values are written as a "value" string from serializer.ToString, which
                    // DeserializeProperties reads back with FromString.
                    if (entry.Value is IXMLSerializable)
                        ((IXMLSerializable)entry.Value).SerializeData(propertyNode, serializer);
                    else
                        serializer.Append(propertyNode, "value", serializer.ToString(entry.Value));
                }
            }
        }

        protected void DeserializeProperties(XmlElement element, XmlDeserializer deserializer)
        {
            foreach (XmlElement propertyNode in element.SelectNodes("Property"))
            {
                // Elements with a missing or empty name are skipped.
                string name = deserializer.Get(propertyNode, "name", string.Empty);

                if (!string.IsNullOrEmpty(name))
                {
                    Type type = deserializer.GetTypeFromTypeInfo(propertyNode);
                    string value = deserializer.Get(propertyNode, "value", (string)null);

                    if (typeof(IXMLSerializable).IsAssignableFrom(type))
                    {
                        // Self-serializing types are created through their public parameterless
                        // constructor and then fill themselves from the element.
                        object result = Activator.CreateInstance(type);

                        ((IXMLSerializable)result).DeserializeData(propertyNode, deserializer);
                        // Entries go straight into the store, with no registration check and no
                        // change events.
                        _Entries[name] = result;
                    }
                    else if (!String.IsNullOrEmpty(value))
                    {
                        // Values of other types need non-empty "value" text. Without it the
                        // element is ignored and any existing entry stays as it was.
                        object result = deserializer.FromString(value, type, null);

                        _Entries[name] = result;
                    }
                }
            }
        }
        
        public event EventHandler<PropertyEventArgs> ValueChanging;

        public event EventHandler<PropertyEventArgs> ValueChanged;

        protected virtual void OnValueChanged(Property property)
        {
        }

        protected virtual void OnValueChanging(Property property)
        {
        }

        private bool TryGetValue(Property property, bool recursive, out object value)
        {
            // The local store is used only if the property applies to this object's type. An owner
            // of another type is passed over, and the search still continues past it.
            if (property.IsMemberOf(this) && _Entries.TryGetValue(property.Name, out value))
                return true;

            // Recursion continues through each owner's own ExtendableObjectOwner until a value is
            // found or the chain ends.
            if (recursive && property.Metadata.Inherits && ExtendableObjectOwner != null)
                return ExtendableObjectOwner.TryGetValue(property, recursive, out value);

            value = null;
            return false;
        }

        private void OnValueChangingCore(Property property)
        {
            // Notifications run in this order: metadata callback, then ValueChanging subscribers,
            // then the subclass override.
            property.Metadata.OnValueChanging(this, property);

            if (ValueChanging != null)
                ValueChanging(this, new PropertyEventArgs(property));

            OnValueChanging(property);
        }

        private void OnValueChangedCore(Property property)
        {
            property.Metadata.OnValueChanged(this, property);

            if (ValueChanged != null)
                ValueChanged(this, new PropertyEventArgs(property));

            OnValueChanged(property);
        }

        private readonly Dictionary<string, object> _Entries = new Dictionary<string, object>();
    }
}
