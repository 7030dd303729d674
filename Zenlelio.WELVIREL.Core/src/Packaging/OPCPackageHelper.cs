using System;
using System.IO.Packaging;
using System.Xml.Schema;

namespace Zenlelio.WELVIREL.Packaging
{
    public class OPCPackageHelper
    {
        #region Methods

        #region UriSelector
        
        /// <summary>
        /// Takes (name, category), as OPCReader and OPCWriter call it, and builds the part URI
        /// "category/name"; part URIs must be valid, so names containing
        /// reserved characters may throw.
        /// </summary>
        public static Func<string, string, Uri> DefaultUriSelector = (name, category) => 
            PackUriHelper.CreatePartUri(new Uri(string.Format("{0}/{1}", category, name), UriKind.Relative));

        #endregion

        #endregion
    }
}
