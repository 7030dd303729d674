/*
 * Description attribute that can read its text from resources. When given a resource type, it
 * treats its description text as a resource key and returns what ResourceHelper.GetString finds
 * for that type. Without a type, it returns the plain description.
 */
using System;
using System.ComponentModel;
using System.Resources;

namespace Zenlelio.WELVIREL
{
    /// <summary>
    /// Summary description for I18NDescriptionAttribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class I18NDescriptionAttribute : DescriptionAttribute
    {
        public I18NDescriptionAttribute() : base()
        {
        }

        public I18NDescriptionAttribute(string description) : base(description)
        {
        }

        public I18NDescriptionAttribute(string description, Type type) : base(description)
        {
            this._Type = type;
        }

        #region properties
        public override string Description
        {
            get
            {
                if(this._Type == null)
                    return base.Description;

                // -> ResourceHelper
                return ResourceHelper.GetString(_Type, base.Description);

            }   // get
        }
        #endregion

        #region data
        private Type _Type;
        #endregion

    }   // class I18NDescriptionAttribute

}	// namespace Zenlelio.WELVIREL
