/*
 * Draws paper-size icons on demand and caches them, keyed by size name, orientation and pixel
 * size. Each of the public properties calls Get with one of the names in s_ratio, portrait or
 * landscape, at 16 or 32 pixels. Get looks in the cache under a lock and calls Draw only on a
 * miss, so later calls return the same Bitmap object. Draw centres a white sheet with the name's
 * width-to-length ratio, adds a grey folded corner, and writes the name only at 32 pixels.
 * SmallImages is a separate component that wraps a 16 x 16, 32-bit ImageList so it can sit in a
 * designer container.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Galtarix.VRS.UI.Common.ImageResources
{
    /// <summary>
    /// The paper size pictures of the ribbon's paper gallery, 16 x 16 and 32 x 32, portrait and
    /// landscape: a white sheet outline of the size's proportions with the size's short name
    /// (drawn at first use; the same Bitmap is returned every time).
    /// </summary>
    public static class Paper
    {
        /// <summary>
        /// Holds at most 76 entries, 19 size names times two orientations times two pixel sizes,
        /// because only the properties call Get. Every caller shares these bitmaps, so disposing
        /// one would break the cached entry for all later callers.
        /// </summary>
        private static readonly Dictionary<string, Bitmap> s_images = new Dictionary<string, Bitmap>();

        // Width / length of the portrait sheet.
        private static readonly Dictionary<string, double> s_ratio = new Dictionary<string, double>
        {
            { "a0", 0.707 }, { "a1", 0.707 }, { "a2", 0.707 }, { "a3", 0.707 }, { "a4", 0.707 }, { "a5", 0.707 },
            { "a6", 0.707 }, { "b", 0.647 }, { "b0", 0.707 }, { "b1", 0.707 }, { "b2", 0.707 }, { "b3", 0.707 },
            { "b4", 0.707 }, { "b5", 0.707 }, { "b6", 0.707 }, { "legal", 0.607 }, { "letter", 0.773 },
            { "min", 1.0 }, { "max", 0.607 },
        };

        /// <summary>
        /// Each property's size key is one of the keys in s_ratio, so the lookup in Draw always
        /// finds it.
        /// </summary>
        public static Bitmap a0_portrait_16x16 { get { return Get("a0", true, 16); } }
        public static Bitmap a0_portrait_32x32 { get { return Get("a0", true, 32); } }
        public static Bitmap a0_landscape_16x16 { get { return Get("a0", false, 16); } }
        public static Bitmap a0_landscape_32x32 { get { return Get("a0", false, 32); } }
        public static Bitmap a1_portrait_16x16 { get { return Get("a1", true, 16); } }
        public static Bitmap a1_portrait_32x32 { get { return Get("a1", true, 32); } }
        public static Bitmap a1_landscape_16x16 { get { return Get("a1", false, 16); } }
        public static Bitmap a1_landscape_32x32 { get { return Get("a1", false, 32); } }
        public static Bitmap a2_portrait_16x16 { get { return Get("a2", true, 16); } }
        public static Bitmap a2_portrait_32x32 { get { return Get("a2", true, 32); } }
        public static Bitmap a2_landscape_16x16 { get { return Get("a2", false, 16); } }
        public static Bitmap a2_landscape_32x32 { get { return Get("a2", false, 32); } }
        public static Bitmap a3_portrait_16x16 { get { return Get("a3", true, 16); } }
        public static Bitmap a3_portrait_32x32 { get { return Get("a3", true, 32); } }
        public static Bitmap a3_landscape_16x16 { get { return Get("a3", false, 16); } }
        public static Bitmap a3_landscape_32x32 { get { return Get("a3", false, 32); } }
        public static Bitmap a4_portrait_16x16 { get { return Get("a4", true, 16); } }
        public static Bitmap a4_portrait_32x32 { get { return Get("a4", true, 32); } }
        public static Bitmap a4_landscape_16x16 { get { return Get("a4", false, 16); } }
        public static Bitmap a4_landscape_32x32 { get { return Get("a4", false, 32); } }
        public static Bitmap a5_portrait_16x16 { get { return Get("a5", true, 16); } }
        public static Bitmap a5_portrait_32x32 { get { return Get("a5", true, 32); } }
        public static Bitmap a5_landscape_16x16 { get { return Get("a5", false, 16); } }
        public static Bitmap a5_landscape_32x32 { get { return Get("a5", false, 32); } }
        public static Bitmap a6_portrait_16x16 { get { return Get("a6", true, 16); } }
        public static Bitmap a6_portrait_32x32 { get { return Get("a6", true, 32); } }
        public static Bitmap a6_landscape_16x16 { get { return Get("a6", false, 16); } }
        public static Bitmap a6_landscape_32x32 { get { return Get("a6", false, 32); } }
        public static Bitmap b_portrait_16x16 { get { return Get("b", true, 16); } }
        public static Bitmap b_portrait_32x32 { get { return Get("b", true, 32); } }
        public static Bitmap b_landscape_16x16 { get { return Get("b", false, 16); } }
        public static Bitmap b_landscape_32x32 { get { return Get("b", false, 32); } }
        public static Bitmap b0_portrait_16x16 { get { return Get("b0", true, 16); } }
        public static Bitmap b0_portrait_32x32 { get { return Get("b0", true, 32); } }
        public static Bitmap b0_landscape_16x16 { get { return Get("b0", false, 16); } }
        public static Bitmap b0_landscape_32x32 { get { return Get("b0", false, 32); } }
        public static Bitmap b1_portrait_16x16 { get { return Get("b1", true, 16); } }
        public static Bitmap b1_portrait_32x32 { get { return Get("b1", true, 32); } }
        public static Bitmap b1_landscape_16x16 { get { return Get("b1", false, 16); } }
        public static Bitmap b1_landscape_32x32 { get { return Get("b1", false, 32); } }
        public static Bitmap b2_portrait_16x16 { get { return Get("b2", true, 16); } }
        public static Bitmap b2_portrait_32x32 { get { return Get("b2", true, 32); } }
        public static Bitmap b2_landscape_16x16 { get { return Get("b2", false, 16); } }
        public static Bitmap b2_landscape_32x32 { get { return Get("b2", false, 32); } }
        public static Bitmap b3_portrait_16x16 { get { return Get("b3", true, 16); } }
        public static Bitmap b3_portrait_32x32 { get { return Get("b3", true, 32); } }
        public static Bitmap b3_landscape_16x16 { get { return Get("b3", false, 16); } }
        public static Bitmap b3_landscape_32x32 { get { return Get("b3", false, 32); } }
        public static Bitmap b4_portrait_16x16 { get { return Get("b4", true, 16); } }
        public static Bitmap b4_portrait_32x32 { get { return Get("b4", true, 32); } }
        public static Bitmap b4_landscape_16x16 { get { return Get("b4", false, 16); } }
        public static Bitmap b4_landscape_32x32 { get { return Get("b4", false, 32); } }
        public static Bitmap b5_portrait_16x16 { get { return Get("b5", true, 16); } }
        public static Bitmap b5_portrait_32x32 { get { return Get("b5", true, 32); } }
        public static Bitmap b5_landscape_16x16 { get { return Get("b5", false, 16); } }
        public static Bitmap b5_landscape_32x32 { get { return Get("b5", false, 32); } }
        public static Bitmap b6_portrait_16x16 { get { return Get("b6", true, 16); } }
        public static Bitmap b6_portrait_32x32 { get { return Get("b6", true, 32); } }
        public static Bitmap b6_landscape_16x16 { get { return Get("b6", false, 16); } }
        public static Bitmap b6_landscape_32x32 { get { return Get("b6", false, 32); } }
        public static Bitmap legal_portrait_16x16 { get { return Get("legal", true, 16); } }
        public static Bitmap legal_portrait_32x32 { get { return Get("legal", true, 32); } }
        public static Bitmap legal_landscape_16x16 { get { return Get("legal", false, 16); } }
        public static Bitmap legal_landscape_32x32 { get { return Get("legal", false, 32); } }
        public static Bitmap letter_portrait_16x16 { get { return Get("letter", true, 16); } }
        public static Bitmap letter_portrait_32x32 { get { return Get("letter", true, 32); } }
        public static Bitmap letter_landscape_16x16 { get { return Get("letter", false, 16); } }
        public static Bitmap letter_landscape_32x32 { get { return Get("letter", false, 32); } }
        public static Bitmap min_portrait_16x16 { get { return Get("min", true, 16); } }
        public static Bitmap min_portrait_32x32 { get { return Get("min", true, 32); } }
        public static Bitmap min_landscape_16x16 { get { return Get("min", false, 16); } }
        public static Bitmap min_landscape_32x32 { get { return Get("min", false, 32); } }
        public static Bitmap max_portrait_16x16 { get { return Get("max", true, 16); } }
        public static Bitmap max_portrait_32x32 { get { return Get("max", true, 32); } }
        public static Bitmap max_landscape_16x16 { get { return Get("max", false, 16); } }
        public static Bitmap max_landscape_32x32 { get { return Get("max", false, 32); } }

        private static Bitmap Get(string size, bool portrait, int pixels)
        {
            // For example, A4 portrait at 32 pixels gives the key "a4_p_32".
            string key = string.Format("{0}_{1}_{2}", size, portrait ? "p" : "l", pixels);
            // The lock makes the lookup and the insert one step, so two threads asking first for
            // the same key share one drawn bitmap.
            lock (s_images)
            {
                Bitmap image;
                if (!s_images.TryGetValue(key, out image))
                    s_images[key] = image = Draw(size, portrait, pixels);
                return image;
            }
        }

        private static Bitmap Draw(string size, bool portrait, int pixels)
        {
            // Throws KeyNotFoundException for a name not in the table.
            double ratio = s_ratio[size];
            // For 32 pixels the margin is 2; for 16 it is 1.
            int margin = pixels / 16;
            // The extra 1 is there because DrawRectangle covers one pixel more than the
            // rectangle's width and height, which keeps the outline inside the bitmap. At 32
            // pixels this gives 32 - 4 - 1 = 27.
            int longSide = pixels - 2 * margin - 1;
            // For A4 at 32 pixels, 27 * 0.707 = 19.09, which rounds to 19; at 16 pixels, 13 *
            // 0.707 rounds to 9. The minimum of 3 keeps very narrow ratios visible, and "min"
            // (ratio 1.0) gives a square.
            int shortSide = Math.Max(3, (int)Math.Round(longSide * ratio));
            // Landscape swaps the two sides, so the long side runs horizontally.
            int width = portrait ? shortSide : longSide, height = portrait ? longSide : shortSide;
            // Centred: A4 portrait at 32 pixels gives x = (32 - 19) / 2 = 6 and y = (32 - 27) / 2
            // = 2.
            Rectangle sheet = new Rectangle((pixels - width) / 2, (pixels - height) / 2, width, height);
            // new Bitmap(w, h) uses 32-bit ARGB, so the transparent clear leaves the area around
            // the sheet see-through.
            Bitmap bitmap = new Bitmap(pixels, pixels);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.Transparent);
                g.FillRectangle(Brushes.White, sheet);
                g.DrawRectangle(Pens.DimGray, sheet);
                // 32 / 6 = 5 pixels at 32, and the minimum of 2 at 16.
                int corner = Math.Max(2, pixels / 6);
                // A triangle in the top-right corner of the sheet that draws the fold.
                g.FillPolygon(Brushes.LightGray, new[]
                {
                    new Point(sheet.Right - corner, sheet.Top), new Point(sheet.Right, sheet.Top + corner),
                    new Point(sheet.Right - corner, sheet.Top + corner)
                });
                // At 16 pixels the name is left out.
                if (pixels >= 32)
                {
                    try
                    {
                        // Names longer than two letters, such as "legal", "letter", "min" and
                        // "max", use 5.5 points; the others use 7. The name is centred in the
                        // sheet rectangle and may be clipped if it does not fit.
                        using (Font font = new Font(FontFamily.GenericSansSerif, size.Length > 2 ? 5.5f : 7f, FontStyle.Bold, GraphicsUnit.Point))
                        using (StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                            g.DrawString(size.ToUpperInvariant(), font, Brushes.DimGray, sheet, format);
                    }
                    catch (Exception)
                    {
                        // No font here: the sheet stays without its name.
                    }
                }
            }
            // The cache owns the returned bitmap.
            return bitmap;
        }
    }
}

namespace Galtarix.VRS.UI.Common.ImageResources.ImagesCollection
{
    /// <summary>The product's small (16 x 16) images as a component with an image list.</summary>
    public class SmallImages : Component
    {
        /// <summary>
        /// Every image added through Images takes the list's 16 x 16 size and 32-bit depth.
        /// </summary>
        private readonly ImageList m_imageList = new ImageList();

        public SmallImages()
        {
            m_imageList.ImageSize = new Size(16, 16);
            m_imageList.ColorDepth = ColorDepth.Depth32Bit;
        }

        /// <summary>
        /// Adding itself to the container means disposing the container also disposes this
        /// component and its image list.
        /// </summary>
        public SmallImages(IContainer container) : this()
        {
            if (container != null)
                container.Add(this);
        }

        /// <summary>
        /// ImageList and Images expose the same list, so images added through either are seen
        /// through both.
        /// </summary>
        public ImageList ImageList { get { return m_imageList; } }

        public ImageList.ImageCollection Images { get { return m_imageList.Images; } }

        /// <summary>
        /// The image list is disposed only on an explicit dispose; the finalizer path leaves it
        /// alone.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_imageList.Dispose();
            base.Dispose(disposing);
        }
    }
}
