using System.IO;

namespace Zenlelio.WELVIREL
{
    public static class DirectoryHelper
    {
        /// <summary>
        /// Existing files in the destination make File.Copy throw, because overwrite is not
        /// allowed; a partial copy is then left behind.
        /// </summary>
        public static void CopyDirectory(string sourceDir, string destDir, bool recursive)
        {
            // Create the destination directory
            if (!Directory.Exists(destDir))
            {
                Directory.CreateDirectory(destDir);
            }


            // Get the files in the source directory and copy to the destination directory
            foreach (string file in Directory.GetFiles(sourceDir))
            {
                File.Copy(file, Path.Combine(destDir, Path.GetFileName(file)));
            }


            // If recursive and copying subdirectories, recursively call this method
            if (recursive)
            {
                // Each subfolder is created under the destination with the same name, one level
                // per recursive call.
                foreach (string subDir in Directory.GetDirectories(sourceDir))
                {
                    CopyDirectory(subDir, Path.Combine(destDir, Path.GetFileName(subDir)), recursive);
                }
            }
        }
    }
}
