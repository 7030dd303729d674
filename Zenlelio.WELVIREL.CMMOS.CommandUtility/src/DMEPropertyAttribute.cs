using System;

using Zenlelio.WELVIREL.CMMOS.DMEInterface;


namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	/// <summary>
	/// This attribute marks a DME property that is automatically
	/// synchronized with a property of the control side.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class DMEPropertyAttribute : Attribute
	{
		/// <summary>
		/// Stays null when the parameterless constructor is used, which IsControlled reports as not
		/// controlled.
		/// </summary>
		private string controlPropertyName;

		public DMEPropertyAttribute()
		{
		}

		public DMEPropertyAttribute(string controlPropertyName)
		{
			this.controlPropertyName = controlPropertyName;
		}

		/// <summary>
		/// The name of the control side property that this DME property is synchronized with.
		/// </summary>
		public String ControlPropertyName { get { return controlPropertyName; } }
		
        /// <summary>
        /// True only when a control property name was given, even an empty one.
        /// </summary>
        public bool IsControlled { get { return controlPropertyName != null;}}}


    /// <summary>
    /// The derived attributes add no data; they only mark a different kind of DME property and
    /// carry the same optional control property name to the base.
    /// </summary>
    public class DMEEnumPropAttribute : DMEPropertyAttribute {
        	public DMEEnumPropAttribute()
		{
		}

		public DMEEnumPropAttribute(string controlPropertyName)
            : base ( controlPropertyName )
		{

		}
    }

	public class DMEGetPropAttribute : DMEPropertyAttribute {
		public DMEGetPropAttribute()
		{
		}

		public DMEGetPropAttribute(string controlPropertyName)
            : base ( controlPropertyName )
		{

		}

	}


	public class DMESetPropAttribute : DMEPropertyAttribute {
		public DMESetPropAttribute()
		{
		}

		public DMESetPropAttribute(string controlPropertyName)
            : base ( controlPropertyName )
		{

		}

	}

	/// <summary>
	/// This is the attribute placed on the readable measurement point properties.
	/// </summary>
	public class DMEGetAttribute : DMEPropertyAttribute {
		public DMEGetAttribute()
		{
		}

		public DMEGetAttribute(string controlPropertyName)
            : base ( controlPropertyName )
		{

		}

	}

	public class DMENavigableAttribute : DMEPropertyAttribute {
		public DMENavigableAttribute()
		{
		}

		public DMENavigableAttribute(string controlPropertyName)
            : base ( controlPropertyName )
		{

		}

	}

	/// <summary>
	/// This attribute names the default property of a class.
	/// The default property is used for navigation from one device to the next.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class DMEDefaultPropertyAttribute : Attribute
	{
		private string propertyName;

		/// <summary>
		/// The name is stored as given and not checked against the properties of the class.
		/// </summary>
		public DMEDefaultPropertyAttribute(string propertyName)
		{
			this.propertyName = propertyName;
		}

		/// <summary>
		/// The name of the default property.
		/// </summary>
		public String DefaultPropertyName { get { return propertyName; } }
	}

}
