namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    using System.Linq;

    public static class CheckVersion
    {
        /// <summary>
        /// Compares two version number strings.
        /// </summary>
        /// <param name="neededVersion">version string with a maximum of four number blocks separated by dots e.g. "8.4.0.471" or "8.5"</param>
        /// <param name="currentVersion">version string with a maximum of four number blocks separated by dots e.g. "8.4.0.471" or "8.5"</param>
        /// <returns>-1 if version number string of the param "neededVersion" is higher than version number string of param "currentVersion"
        ///          0 if version number strings are the same
        ///          1 if version number string of the param "neededVersion" is smaller than version number string of param "currentVersion"</returns>
        public static int CheckVersionString(string neededVersion, string currentVersion)
        {
            // An empty requirement is always satisfied.
            if (string.IsNullOrEmpty(neededVersion))
            {
                return 0;
            }

            // A missing current version counts as older than any needed one.
            if (string.IsNullOrEmpty(currentVersion))
            {
                return -1;
            }

            // replace comma and semicolon for sure and then split
            neededVersion = neededVersion.Replace(',', '.');
            neededVersion = neededVersion.Replace(';', '.');
            currentVersion = currentVersion.Replace(',', '.');
            currentVersion = currentVersion.Replace(';', '.');

            int[] neededVersionInts = { 0, 0, 0, 0 };
            int[] currentVersionInts = { 0, 0, 0, 0 };

            var neededVersionSplit = neededVersion.Split('.').ToList();
            var currentVersionSplit = currentVersion.Split('.').ToList();

            int count1;
            int count2;
            if (neededVersionSplit.Count > 4)
            {
                count1 = 4;
            }
            else
            {
                count1 = neededVersionSplit.Count;
            }

            if (currentVersionSplit.Count > 4)
            {
                count2 = 4;
            }
            else
            {
                count2 = currentVersionSplit.Count;
            }

            // parse int values of the strings 
            for (int i = 0; i < count1; i++)
            {
                // Non-numeric blocks count as 0, so "8.x" compares like "8.0".
                if (int.TryParse(neededVersionSplit[i], out neededVersionInts[i]) == false)
                {
                    // set value to zero in case of invalid parse
                    neededVersionInts[i] = 0;
                }
            }

            // parse int values of the strings 
            for (int i = 0; i < count2; i++)
            {
                if (int.TryParse(currentVersionSplit[i], out currentVersionInts[i]) == false)
                {
                    // set value to zero in case of invalid parse
                    currentVersionInts[i] = 0;
                }
            }

            // check versions
            for (int i = 0; i < 4; i++)
            {
                if (neededVersionInts[i] > currentVersionInts[i])
                {
                    return -1;
                }

                if (neededVersionInts[i] < currentVersionInts[i])
                {
                    return 1;
                }
            }

            return 0;
        }
    }
}
