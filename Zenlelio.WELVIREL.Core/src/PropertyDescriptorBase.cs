/*
 * Gives derived classes a customisable ICustomTypeDescriptor. Most members forward to the static
 * TypeDescriptor methods with the noCustomTypeDesc flag set to true, so TypeDescriptor reads this
 * object's plain metadata instead of calling back into this implementation and recursing. Both
 * GetProperties overloads share one pipeline: collect the default property descriptors into a
 * table keyed by name, let a derived class change that table through PreFilterProperties, wrap
 * each entry named in CreatePropertyTranslationTable in a LocalizedPropertyDescriptor, then sort
 * by display name. The two virtual hooks are the only way for a derived class to shape the
 * properties this class reports.
 */
namespace Zenlelio.WELVIREL
{
    using System;
    using System.Collections;
    using System.Collections.Specialized;
    using System.ComponentModel;

    /// <summary>
    /// Represents the base class for adding a custom type descriptor.
    /// </summary>
    public abstract class PropertyDescriptorBase : ICustomTypeDescriptor
    {
        #region ICustomTypeDescriptor Members

        /// <summary>
        /// <see cref="ICustomTypeDescriptor.GetConverter()"/>
        /// </summary>
        TypeConverter ICustomTypeDescriptor.GetConverter()
        {
            // Passing true skips this object's own ICustomTypeDescriptor, which avoids the
            // recursion that would otherwise occur here and in the forwarding members below.
            return TypeDescriptor.GetConverter(this, true);
        }

        /// <summary>
        /// <see cref="ICustomTypeDescriptor.GetEvents(Attribute[])"/>
        /// </summary>
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        /// <summary>
        /// <see cref="ICustomTypeDescriptor.GetEvents()"/>
        /// </summary>
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// <see cref="ICustomTypeDescriptor.GetComponentName()"/>
        /// </summary>
        string ICustomTypeDescriptor.GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        /// <summary>
        /// <see cref="ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor)"/>
        /// </summary>
        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
        {
            // Returning this makes every property descriptor read and write its value on this
            // instance, including the ones wrapped for localisation.
            return this;
        }

        /// <summary>
        /// <see cref="ICustomTypeDescriptor.GetAttributes()"/>
        /// </summary>
        AttributeCollection ICustomTypeDescriptor.GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        /// <summary>
        /// <see cref="ICustomTypeDescriptor.GetProperties(Attribute[])"/>
        /// </summary>
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            // Collects the unfiltered base descriptors that match the attributes, ignoring this
            // custom descriptor. A Hashtable keyed by property name is used so the hooks below can
            // remove, replace or look up entries by name.
            PropertyDescriptorCollection propertiesCollection = TypeDescriptor.GetProperties(this, attributes, true);
            Hashtable properties = new Hashtable();

            foreach (PropertyDescriptor property in propertiesCollection)
            {
                // Hashtable.Add throws ArgumentException if two descriptors share a name.
                properties.Add(property.Name, property);
            }

            // Runs before the translation step, so a property removed here is never localised and
            // a property added here can be.
            PreFilterProperties(properties);

            NameValueCollection translations = new NameValueCollection();
            CreatePropertyTranslationTable(translations);

            // Only names that are still in the table get wrapped; a translation for a missing or
            // filtered-out property is ignored. For example, the pair "Width" and "Breite"
            // replaces the Width descriptor with a localised wrapper that holds "Breite". If a key
            // was added more than once, the NameValueCollection indexer returns its values joined
            // with commas.
            foreach (string key in translations.Keys)
            {
                if (properties[key] != null)
                {
                    properties[key] = new LocalizedPropertyDescriptor((PropertyDescriptor)properties[key], translations[key]);
                }
            }

            // Hashtable gives no defined order for its values, so they are copied to an array and
            // sorted before being returned.
            PropertyDescriptor[] propertyArray = new PropertyDescriptor[properties.Values.Count];
            properties.Values.CopyTo(propertyArray, 0);

            // The sort gives a stable display order by DisplayName rather than by declaration or
            // hash order.
            Array.Sort(propertyArray, new PropertyDescriptorComparer());

            return new PropertyDescriptorCollection(propertyArray);
        }

        /// <summary>
        /// <see cref="ICustomTypeDescriptor.GetProperties()"/>
        /// </summary>
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            // Follows the same pipeline as the attribute-filtered overload but applies no
            // attribute filter; any change to one overload should also be made to the other.
            PropertyDescriptorCollection propertiesCollection = TypeDescriptor.GetProperties(this, true);
            Hashtable properties = new Hashtable();
            PropertyDescriptor[] propertyArray;

            foreach (PropertyDescriptor property in propertiesCollection)
            {
                properties.Add(property.Name, property);
            }

            PreFilterProperties(properties);

            NameValueCollection translations = new NameValueCollection();
            CreatePropertyTranslationTable(translations);

            foreach (string key in translations.Keys)
            {
                if (properties[key] != null)
                {
                    properties[key] = new LocalizedPropertyDescriptor((PropertyDescriptor)properties[key], translations[key]);
                }
            }

            propertyArray = new PropertyDescriptor[properties.Values.Count];
            properties.Values.CopyTo(propertyArray, 0);

            Array.Sort(propertyArray, new PropertyDescriptorComparer());

            return new PropertyDescriptorCollection(propertyArray);
        }

        /// <summary>
        /// <see cref="ICustomTypeDescriptor.GetEditor(Type)"/>
        /// </summary>
        object ICustomTypeDescriptor.GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        /// <summary>
        /// <see cref="ICustomTypeDescriptor.GetDefaultProperty()"/>
        /// </summary>
        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        /// <summary>
        /// <see cref="ICustomTypeDescriptor.GetDefaultEvent()"/>
        /// </summary>
        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        /// <summary>
        /// <see cref="ICustomTypeDescriptor.GetClassName()"/>
        /// </summary>
        string ICustomTypeDescriptor.GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        /// <summary>
        /// Modifies the <see cref="PropertyDescriptorCollection"/> before finally passing it to the
        /// <see cref="ICustomTypeDescriptor"/> implementation.
        /// </summary>
        /// <param name="props"> Dictionary with coustomized properties. </param>
        protected virtual void PreFilterProperties(IDictionary props)
        {
        }

        /// <summary>
        /// Fills the collection with optional property translations.
        /// </summary>
        /// <param name="translationTable"> Empty collection that will be filled with the translations. </param>
        protected virtual void CreatePropertyTranslationTable(NameValueCollection translationTable)
        {
        }

        #endregion ICustomTypeDescriptor Members

        #region Nested Types

        /// <summary>
        /// Compares two <see cref="PropertyDescriptor"/>s by their <see cref="MemberDescriptor.DisplayName"/>.
        /// </summary>
        private class PropertyDescriptorComparer : IComparer
        {
            #region IComparer Members

            /// <summary>
            /// <see cref="IComparer.Compare(Object, Object)"/>
            /// </summary>
            public int Compare(object x, object y)
            {
                PropertyDescriptor left, right;

                left = (PropertyDescriptor)x;

                right = (PropertyDescriptor)y;

                // string.CompareTo compares using the current culture, so the property order can
                // differ between cultures.
                return left.DisplayName.CompareTo(right.DisplayName);
            }

            #endregion IComparer Members
        }

        #endregion Nested Types
    }
}
