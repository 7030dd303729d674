/*
 * Declares a category attribute whose text is looked up as a named resource of the given type.
 */
namespace Zenlelio.WELVIREL
{
    using System;

	[AttributeUsage(AttributeTargets.All)]
	public class LocalizableCategoryAttribute : I18NCategoryAttribute
	{
		#region Constructor

		public LocalizableCategoryAttribute(Type type, string resourceName) : base(resourceName, type)
		{
		}

		#endregion Constructor
	}
}
