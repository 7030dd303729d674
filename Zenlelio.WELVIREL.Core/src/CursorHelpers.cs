/*
 * Builds a WinForms Cursor from raw cursor file bytes by writing them to a fixed temporary file,
 * loading that file through the Win32 file-based cursor loader, and deleting it again. The stream
 * and file-name overloads read all their bytes into an array and pass it to the byte-array
 * overload, so every path shares the same temp file and the single static lock.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Zenlelio.WELVIREL
{
    public static class CursorHelpers
    {
        [DllImport("user32.dll", EntryPoint = "LoadCursorFromFileW", CharSet = CharSet.Unicode)]
        private static extern IntPtr LoadCursorFromFile(string str);
        /// <summary>
        /// Serializes all calls within this process, because every call writes to the same temp
        /// file name.
        /// </summary>
        private static object _LockObject = new object();

        public static Cursor Create(byte[] buffer)
        {
            // Returned unchanged when the loader gives no handle, so unreadable bytes yield the
            // default cursor instead of an exception.
            Cursor cursor = Cursors.Default;
            lock (_LockObject)
            {
                string tempName = Path.GetTempPath() + "\\temp.cur";
                try
                {
                    using (FileStream fs = new FileStream(tempName, FileMode.Create, FileAccess.Write))
                    {
                        fs.Write(buffer, 0, buffer.Length);
                        fs.Close();
                    }
                    IntPtr handle = LoadCursorFromFile(tempName);
                    // LoadCursorFromFile returns IntPtr.Zero when it cannot load the file.
                    if (!IntPtr.Zero.Equals(handle))
                        cursor = new Cursor(handle);
                }
                finally
                {
                    // Delete failures are swallowed so they neither replace the returned cursor
                    // nor hide an exception thrown in the try block.
                    try { File.Delete(tempName); }
                    catch { }
                }
            }
            return cursor;
        }

        public static Cursor Create(Stream stream)
        {
            // The buffer is sized from the stream's total Length, so the stream must report its
            // length. If Read returns 0 early, the loop stops and the rest of the buffer stays
            // zero.
            var buffer = new byte[stream.Length];
            int read = 0;
            while (read < buffer.Length)
            {
                // Read may return fewer bytes than requested, so the loop continues until the
                // buffer is full.
                int count = stream.Read(buffer, read, buffer.Length - read);
                if (count <= 0)
                    break;
                read += count;
            }
            return Create(buffer);
        }

        public static Cursor Create(string fileName)
        {
            using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                return Create(fs);
            }
        }
    }
}
