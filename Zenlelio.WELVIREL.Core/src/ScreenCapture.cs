namespace Zenlelio.WELVIREL
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Zenlelio.WELVIREL;
    using Zenlelio.WELVIREL.Win32;

    /// <summary>
    /// Provides support for capturing the screen.
    /// </summary>
    public static class ScreenCapture
    {
        /// <summary>
        /// Capture the given form.
        /// </summary>
        /// <param name="form"> The form to capture. </param>
        /// <returns> The captured bitmap of the form. </returns>
        public static Bitmap CaptureForm(Form form)
        {
            // Get a handle to device context
            int srcHandle = User32.GetDC(form.Handle.ToInt32());

            // Create a device context we can copy to
            int destHandle = GDI32.CreateCompatibleDC(srcHandle);

            // Create a bitmap we can copy it to,
            // using the client size of the form as width/height
            int bmpHandle = GDI32.CreateCompatibleBitmap(srcHandle,
                                                            form.ClientSize.Width,
                                                            form.ClientSize.Height);

            // Select the bitmap object in the memory DC for the
            // duration of this function.
            GDI32.SelectObject(destHandle, bmpHandle);

            // Bit-block transfer from our source device context to the memory device context.
            // SRCCOPY | CAPTUREBLT (0x40CC0020)
            GDI32.BitBlt(destHandle, 0, 0,
                form.ClientSize.Width, form.ClientSize.Height,
                srcHandle, 0, 0, 0x40CC0020);

            // Use Image.FromHbitmap(..) to extract an image
            // from the bitmap we copied the screen onto.
            Bitmap image = System.Drawing.Image.FromHbitmap(new IntPtr(bmpHandle));

            // Release the Windows resources
            User32.ReleaseDC(form.Handle.ToInt32(), srcHandle);
            // The memory DC is deleted before the bitmap, after FromHbitmap has already copied the
            // pixels into a managed Bitmap.
            GDI32.DeleteDC(destHandle);
            GDI32.DeleteObject(bmpHandle);

            // The caller owns the returned Bitmap and must dispose it.
            return image;
        }
    }
}
