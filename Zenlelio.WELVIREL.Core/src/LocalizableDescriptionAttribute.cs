/*
 * Declares a description attribute whose text is looked up as a named resource of the given type.
 */
using System;

namespace Zenlelio.WELVIREL
{
    [AttributeUsage(AttributeTargets.All)]
	public class LocalizableDescriptionAttribute : I18NDescriptionAttribute
	{
		#region Constructor

		public LocalizableDescriptionAttribute(Type type, string resourceName) : base(resourceName, type)
		{
		}

		#endregion Constructor
	}
}
