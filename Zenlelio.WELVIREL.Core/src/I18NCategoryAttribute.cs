/*
 * Category attribute whose display text can come from resources. With a resource type, the
 * category string is used as a key for ResourceHelper.GetString on that type, and without one the
 * base CategoryAttribute lookup applies. An optional location gives a sort order, which CompareTo
 * uses between two such attributes before it falls back to comparing category names.
 */
using System;
using System.ComponentModel;
using System.Resources;

namespace Zenlelio.WELVIREL
{
    /// <summary>
    /// Summary description for I18NCategoryAttribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class I18NCategoryAttribute : CategoryAttribute, IComparable
    {
        public I18NCategoryAttribute() : base()
        {
        }

        public I18NCategoryAttribute(string category) : base(category)
        {
        }

        public I18NCategoryAttribute(string category, Type type) : base(category)
        {
            this._Type = type;
        }
        public I18NCategoryAttribute(string category, Type type, int location) : base(category)
        {
            this._Type = type;
            this._Location = location;
        }
    
        protected override string GetLocalizedString(string value)
        {
            if(this._Type == null)
                return base.GetLocalizedString(this.Category);

            // -> ResourceHelper
            return ResourceHelper.GetString(_Type, this.Category);
        }

        public int CompareTo(object obj)
        {
            I18NCategoryAttribute i18NCategoryAttribute = (obj as I18NCategoryAttribute);
            // Location order applies only when both sides have a location of zero or more; for
            // example, locations 2 and 5 give -1. Otherwise any CategoryAttribute, including one
            // without a location, is ordered by String.Compare on the category names.
            if (i18NCategoryAttribute != null && _Location >= 0 && i18NCategoryAttribute._Location >= 0)
            {
                if (_Location == i18NCategoryAttribute._Location)
                    return 0;
                if (_Location > i18NCategoryAttribute._Location)
                    return 1;
                if (_Location < i18NCategoryAttribute._Location)
                    return -1;
            }
            else if(obj is CategoryAttribute)
            {
                CategoryAttribute castedObj = obj as CategoryAttribute;
                return String.Compare(Category, castedObj.Category);
            }
            // Null, and any object that is not a CategoryAttribute, ends here.
            throw new ArgumentException("Objects are not of same Type.");
        }
 

        #region data
        private Type _Type;
        /// <summary>
        /// A value of -1 means no location, and only the constructor that takes a location sets it.
        /// </summary>
        private int _Location = -1;
        #endregion
    }   // class I18NCategoryAttribute

}	// namespace Zenlelio.WELVIREL
