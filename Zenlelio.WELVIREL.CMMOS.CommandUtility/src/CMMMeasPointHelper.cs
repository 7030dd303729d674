using System;
using System.Collections.Generic;

// @PATRONS ADAPTOR
namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// A helper class to adapt the given list of property names (string) to the list of properties (CMMMeasPointPropertyId).
    /// </summary>
    public class CMMMeasPointHelper
    {
        /// <summary>
        /// Adapt the given parameter (string[] propertyNames) to the neccessary format (CMMMeasPointPropertyId).
        /// </summary>
        /// <param name="propertyNames">The (string[])list with the names of the points which should be returned (e.g "Position.X").</param>
        /// <returns>A CMMMeasPointPropertyId array which contains all CMMMeasPointPropertyIds that should be returned.</returns>
        public static CMMMeasPointPropertyId[] GetPropertyIds(string[] propertyNames)
        {
            //the list with the propertyId's for DME
            CMMMeasPointPropertyId[] iPropertyNames = new CMMMeasPointPropertyId[propertyNames.Length];

            //the DMEInterface contains only the independent CMMMeasPointPropertyIds
            //the tool specific informations are available in a separate class called CMMTool
            //here we remove the attribute "Tool." to the propertyname and parse the rest to the CMMMeasPointPropertyId member
            for (int i = 0; i < propertyNames.Length; ++i)
            {
                string propertyName = propertyNames[i];

                if (propertyName.StartsWith("Tool."))
                {
                    // The "Tool." prefix is dropped so that the remaining name parses as a
                    // CMMMeasPointPropertyId. For example, "Tool.X" parses as "X".
                    iPropertyNames[i] = (CMMMeasPointPropertyId)(Enum.Parse(typeof(CMMMeasPointPropertyId), propertyName.Remove(0, 5))); //5 is the count of the chars in the string "Tool."
                }
                else
                {
                    // Enum.Parse is case-sensitive here and throws ArgumentException for a name
                    // that is not a member. A null entry throws earlier, at StartsWith. An empty
                    // input array yields an empty result.
                    iPropertyNames[i] = (CMMMeasPointPropertyId)(Enum.Parse(typeof(CMMMeasPointPropertyId), propertyName));
                }
            }
            
            return iPropertyNames;
        }
    }
}
