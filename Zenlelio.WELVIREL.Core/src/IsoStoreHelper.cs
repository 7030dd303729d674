/*
 * Opens or creates a file by name in isolated storage. Failures are not thrown: they are logged at
 * error level on the UserSettings logger and reported as a null stream, so callers must check for
 * null. The class has only static members and a private constructor.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using log4net;

namespace Zenlelio.WELVIREL
{
    public class IsoStoreHelper
    {
	    #region data

        protected static readonly ILog log = LogManager.GetLogger("UserSettings");

	    #endregion

	    #region constructors and implicit destructors

        private IsoStoreHelper()
        {
        }

	    #endregion

	    #region operation functions

        public static FileStream OpenStream(string name)
        {
            FileStream stream = null;

            try
            {
                IsolatedStorageFile.GetStore(
                    IsolatedStorageScope.User | IsolatedStorageScope.Assembly,
                    null, null);

                // FileMode.Open requires the file to exist, so a missing file yields null.
                stream = new IsolatedStorageFileStream(
                    name, FileMode.Open);
            }
            catch (Exception e)
            {
                if (log.IsErrorEnabled) log.Error("Unable to open isolated storage file with name '" + name + "'", e);
            }

            return stream;
        }

        public static FileStream CreateStream(string name)
        {
            FileStream stream = null;

            try
            {
                IsolatedStorageFile.GetStore(
                    IsolatedStorageScope.User | IsolatedStorageScope.Assembly,
                    null, null);

                // FileMode.Create truncates an existing file with the same name.
                stream = new IsolatedStorageFileStream(
                        name, FileMode.Create);
            }
            catch (Exception e)
            {
                if (log.IsErrorEnabled) log.Error("Unable to create isolated storage file with name '" + name + "'", e);
            }

            return stream;
        }
	    #endregion

    }   // class IsoStoreHelper

}	// namespace Zenlelio.WELVIREL
