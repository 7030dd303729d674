/*
 * Wraps a property descriptor so it shows a different display name. Type, converter, read-only
 * state and every value operation are forwarded to the wrapped descriptor. The base constructor
 * copies the wrapped descriptor's name and attributes, so only DisplayName differs: a property
 * grid shows the name passed in, while getting and setting still reach the original property.
 */
using System;
using System.ComponentModel;

namespace Zenlelio.WELVIREL
{
    public class LocalizedPropertyDescriptor : PropertyDescriptor
    {
        private string _Name;
        private PropertyDescriptor _PropertyDescriptor;

        public LocalizedPropertyDescriptor(
            PropertyDescriptor desc,
            string name) : base(desc)
        {
            _PropertyDescriptor = desc;
            _Name = name;
        }

        public override string DisplayName
        {
            // Returns the name given at construction unchanged; no resource lookup happens here.
            get { return _Name; }
        }

        public override Type ComponentType
        {
            get { return _PropertyDescriptor.ComponentType; }
        }

        public override TypeConverter Converter
        {
            get { return _PropertyDescriptor.Converter; }
        }

        public override bool IsLocalizable
        {
            get { return _PropertyDescriptor.IsLocalizable; }
        }

        public override bool IsReadOnly
        {
            get { return _PropertyDescriptor.IsReadOnly; }
        }

        public override Type PropertyType
        {
            get { return _PropertyDescriptor.PropertyType; }
        }

        public override bool CanResetValue(object component)
        {
            return _PropertyDescriptor.CanResetValue(component);
        }

        public override object GetValue(object component)
        {
            return _PropertyDescriptor.GetValue(component);
        }

        public override void ResetValue(object component)
        {
            _PropertyDescriptor.ResetValue(component);
        }

        public override void SetValue(object component, object value)
        {
            _PropertyDescriptor.SetValue(component, value);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return _PropertyDescriptor.ShouldSerializeValue(component);
        }
    }

}
