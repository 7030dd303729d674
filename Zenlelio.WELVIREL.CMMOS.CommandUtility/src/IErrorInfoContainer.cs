using System.Collections.Generic;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// Collects errors so that they can be fetched together later.
    /// </summary>
    public interface IErrorInfoContainer
    {
        //! Adds an error info in this object
        void AddError(PredefinedError error);

        /// <summary>
        /// Clears the collected errors. Call it before a new run, or the old errors show up in
        /// GetLastErrorInfos.
        /// </summary>
        void ClearErrorInfos();

        //! Returns the added error information.
        /*! 
        \returns array of error information
        */
        List<PredefinedError> GetLastErrorInfos();
    }
}
