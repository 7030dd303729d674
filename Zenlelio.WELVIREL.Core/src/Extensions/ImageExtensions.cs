/*
 * Image helpers bridging System.Drawing and WPF imaging: resizing into a new Bitmap, converting
 * Bitmaps to BitmapSource through a GDI handle and back through an in-memory PNG, pixel-exact
 * comparison, and mirroring. CompareImages converts both WPF sources with GetBitmapFromImageSource
 * and hands the results to CompareBitmaps, disposing the bitmaps afterward.
 */
using Zenlelio.WELVIREL.Math;
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Windows.Interop;
using Zenlelio.WELVIREL.Win32;
using System.Runtime.InteropServices;
using Size = System.Drawing.Size;
using Color = System.Drawing.Color;

namespace Zenlelio.WELVIREL.Extensions
{
    public static class ImageExtensions
    {
        /// <summary>
        /// Flags can be combined; Horizontal | Vertical (3) negates both scale factors in Flip,
        /// which is a half-turn.
        /// </summary>
        [Flags]
        public enum EFlip
        {
            Horizontal = 1,
            Vertical   = 2
        }

        /// <summary>
        /// With preserveAspectRatio one requested dimension is kept and the other derived from the
        /// source ratio; it is not clamped to the requested value. A 400x200 source at 100x20 has
        /// ratio 2, so the target becomes 100x50. A square source takes neither branch and is
        /// stretched to width x height.
        /// </summary>
        public static Bitmap Resize(this Image source, int width, int height, bool preserveAspectRatio, Color backColor)
        {
            Size targetSize = new Size(width, height);
            if (preserveAspectRatio)
            {
                double sourceAspectRatio = (double)source.Width / source.Height;
                if (MathTools.Greater(sourceAspectRatio, 1))
                {
                    targetSize = new Size(width, (int)System.Math.Round(width / sourceAspectRatio));
                }
                else if (MathTools.Less(sourceAspectRatio, 1))
                {
                    targetSize = new Size((int)System.Math.Round(height * sourceAspectRatio), height);
                }
            }
            // An empty backColor skips the fill, so areas the image does not cover keep the new
            // bitmap's transparent pixels.
            Bitmap bmp = new Bitmap(targetSize.Width, targetSize.Height);
            using (Graphics g = Graphics.FromImage(bmp))
            {                
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                if (!backColor.IsEmpty)
                {
                    using (SolidBrush brush = new SolidBrush(backColor))
                    {
                        g.FillRectangle(brush, 0, 0, targetSize.Width, targetSize.Height);
                    }
                }
                
                g.DrawImage(source,
                            0, 0, 
                            targetSize.Width, targetSize.Height);
            }
            return bmp;
        }

        public static Bitmap Resize(this Image source, int width, int height, bool preserveAspectRatio)
        {
            return source.Resize(width, height, preserveAspectRatio, Color.Empty);
        }

        public static BitmapSource ToImageSource(this Bitmap source)
        {
            // GetHbitmap creates a GDI bitmap the caller must free; the finally block deletes it
            // whether or not the conversion throws.
            var hBitmap = source.GetHbitmap();
            try
            {
                return System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap,
                                                                          IntPtr.Zero,
                                                                          Int32Rect.Empty,
                                                                          BitmapSizeOptions.FromEmptyOptions());
            }
            finally
            {
                GDI32.DeleteObject(hBitmap);
            }
        }

        public static BitmapSource ToImageSource(this Image source)
        {
            if (source is Bitmap)
            {
                return ((Bitmap)source).ToImageSource();
            }
            // Images that are not Bitmaps are first drawn into a temporary Bitmap, which is
            // disposed once the BitmapSource has been built.
            using (Bitmap bmp = new Bitmap(source))
            {
                return bmp.ToImageSource();
            }
        }

        /// <summary>
        /// Goes through a PNG round trip so any BitmapSource becomes a System.Drawing Bitmap.
        /// Throws when source is not a BitmapSource. The bitmap reads from the stream for as long
        /// as it lives, so the stream is left open; a MemoryStream holds no handle.
        /// </summary>
        public static Bitmap GetBitmapFromImageSource(ImageSource source)
        {
            BitmapFrame frame = BitmapFrame.Create((BitmapSource)source);
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(frame);
            MemoryStream outStream = new MemoryStream();
            encoder.Save(outStream);
            return new Bitmap(outStream);
        }

        public static bool CompareImages(ImageSource first, ImageSource second)
        {
            // A null on either side counts as unequal, so two nulls also compare false.
            if (first == null ||
                second == null)
            {
                return false;
            }
            using (Bitmap a = GetBitmapFromImageSource(first))
            using (Bitmap b = GetBitmapFromImageSource(second))
                return CompareBitmaps(a, b);
        }

        public static bool CompareBitmaps(Bitmap first, Bitmap second)
        {
            if (first == null ||
                second == null)
            {
                return false;
            }
            if (first.Equals(second))
            {
                return true;
            }
            // Size and pixel format must match before any bytes are read; that is also what lets
            // both buffers use the first bitmap's stride.
            if (!first.Size.Equals(second.Size) ||
                !first.PixelFormat.Equals(second.PixelFormat))
            {
                return false;
            }
            int bits = Image.GetPixelFormatSize(first.PixelFormat);
            // Formats below 8 bits per pixel are rounded up to 1 byte. Rows are Stride bytes apart,
            // so the padding after Width*bytes_per_pixel bytes in each row is skipped.
            int bytes_per_pixel = System.Math.Max(1, bits / 8);
            int row_bytes = first.Width * bytes_per_pixel;
            var first_data = first.LockBits(new Rectangle(0, 0, first.Width, first.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, first.PixelFormat);
            var second_data = second.LockBits(new Rectangle(0, 0, second.Width, second.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, second.PixelFormat);
            // Buffer length includes the row padding; the loop below skips those bytes by their
            // offset within each row.
            int bytes = first_data.Stride * first.Height;
            Byte[] first_bits = new Byte[bytes];
            Byte[] second_bits = new Byte[bytes];
            Marshal.Copy(first_data.Scan0, first_bits, 0, bytes);
            Marshal.Copy(second_data.Scan0, second_bits, 0, bytes);
            bool equals = true;
            for (int pixel = 0; pixel <= bytes - 1; pixel++)
            {
                // For Format24bppRgb at width 3: 3 bytes per pixel gives row_bytes 9 and a stride
                // of 12, so offsets 9 to 11 of every row are ignored and the first differing byte
                // ends the scan.
                if (pixel % first_data.Stride < row_bytes && first_bits[pixel] != second_bits[pixel])
                {
                    equals = false;
                    break;
                }
            }
            // Both bitmaps are unlocked only after copying and comparing, and this is reached on
            // the normal path.
            first.UnlockBits(first_data);
            second.UnlockBits(second_data);
            return equals;
        }

        public static BitmapSource Flip(this BitmapSource image, EFlip flip)
        {
            // EFlip.Vertical negates the X scale, mirroring left to right, and EFlip.Horizontal
            // negates the Y scale, mirroring top to bottom.
            return new TransformedBitmap(image, new ScaleTransform((flip & EFlip.Vertical) == EFlip.Vertical ? -1.0f : 1.0f,
                                                     (flip & EFlip.Horizontal) == EFlip.Horizontal ? -1.0f : 1.0f));
        }
    }
}
