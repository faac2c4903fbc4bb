/*
 * Builds a single-image-per-page PDF by hand, writing each object straight to the file and
 * recording its byte offset for the cross-reference table. Each page's bitmap goes through
 * PageImageWriter.Read and is then either deflated or JPEG-encoded. The image is scaled to the
 * page's size in points by a small content stream. Object numbers are fixed in advance, so the
 * page tree can list every page before any page is written.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using Galtarix.Eclipse.Toolkit.Storage;
using Galtarix.VRS.UI.Common.DocumentManager;

namespace Galtarix.VRS.UI.DocumentManagerFS
{
    /// <summary>
    /// Writes an image-only PDF (1.4): one page per document page, sized to the image at its
    /// resolution, the image in its depth (1-bit, grey or RGB) compressed as the compression says:
    /// Deflate as FlateDecode, else JPEG (DCTDecode); a black and white page is always deflated.
    /// </summary>
    internal static class PdfImageWriter
    {
        public static void Write(string file, IList<PageBase> pages, CompressionFormat compression, Action<int, PageBase> progress, CancellationToken token)
        {
            // The offsets are added in object-number order, which is the order the xref table
            // needs.
            List<long> offsets = new List<long>();
            using (FileStream stream = new FileStream(file, FileMode.Create, FileAccess.Write))
            {
                Ascii(stream, "%PDF-1.4\n%\u00e2\u00e3\u00cf\u00d3\n");
                int pageCount = pages.Count;
                // Objects: 1 catalog, 2 pages, then per page: page, content, image.
                List<int> pageObjects = new List<int>();
                // Each page takes three consecutive object numbers: page 0 gets 3, 4 and 5, and
                // page 1 gets 6, 7 and 8.
                for (int i = 0; i < pageCount; i++)
                    pageObjects.Add(3 + i * 3);

                offsets.Add(stream.Position);
                Ascii(stream, "1 0 obj\n<< /Type /Catalog /Pages 2 0 R >>\nendobj\n");
                offsets.Add(stream.Position);
                StringBuilder kids = new StringBuilder();
                foreach (int obj in pageObjects)
                    kids.Append(obj).Append(" 0 R ");
                Ascii(stream, string.Format(CultureInfo.InvariantCulture, "2 0 obj\n<< /Type /Pages /Kids [ {0}] /Count {1} >>\nendobj\n", kids, pageCount));

                for (int i = 0; i < pageCount; i++)
                {
                    // A cancelled save stops here; SaveAll deletes the unfinished file.
                    if (token.IsCancellationRequested)
                        return;
                    if (progress != null)
                        progress(i, pages[i]);
                    // The content and image objects follow their page, matching the numbering
                    // reserved above.
                    int pageObj = pageObjects[i], contentObj = pageObj + 1, imageObj = pageObj + 2;
                    PageImageWriter.Raster raster;
                    using (Bitmap image = pages[i].LoadImage())
                        raster = PageImageWriter.Read(image);
                    int width = raster.Width, height = raster.Height;
                    // A resolution of 1 or less, such as an unset 0, falls back to 96 dpi so the
                    // page size stays finite.
                    double dpiX = raster.DpiX > 1 ? raster.DpiX : 96, dpiY = raster.DpiY > 1 ? raster.DpiY : 96;
                    // Only grey and colour pages follow the JPEG setting; 1-bit data has no JPEG
                    // form here.
                    bool deflate = raster.BitsPerPixel == 1 || compression == CompressionFormat.DEFLATEINFLATE;
                    byte[] data;
                    if (deflate)
                        data = PageImageWriter.Deflate(raster);
                    else
                        using (MemoryStream memory = new MemoryStream())
                        {
                            PageImageWriter.WriteJpeg(raster, memory);
                            data = memory.ToArray();
                        }
                    // Pixels are converted to points at 72 per inch; for example, 2550 pixels at
                    // 300 dpi give 612 points.
                    double pointsW = width * 72.0 / dpiX, pointsH = height * 72.0 / dpiY;
                    // The cm matrix scales the image's unit square up to the full page before Do
                    // draws it.
                    string content = string.Format(CultureInfo.InvariantCulture, "q {0:0.###} 0 0 {1:0.###} 0 0 cm /Im0 Do Q\n", pointsW, pointsH);

                    offsets.Add(stream.Position);
                    Ascii(stream, string.Format(CultureInfo.InvariantCulture,
                        "{0} 0 obj\n<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {1:0.###} {2:0.###}] /Resources << /XObject << /Im0 {3} 0 R >> >> /Contents {4} 0 R >>\nendobj\n",
                        pageObj, pointsW, pointsH, imageObj, contentObj));
                    offsets.Add(stream.Position);
                    // content.Length equals the byte count because the content stream is plain
                    // ASCII.
                    Ascii(stream, string.Format(CultureInfo.InvariantCulture, "{0} 0 obj\n<< /Length {1} >>\nstream\n{2}endstream\nendobj\n",
                        contentObj, content.Length, content));
                    offsets.Add(stream.Position);
                    // /Decode [1 0] inverts 1-bit samples so that a 0 bit draws white; MinIsWhite
                    // is only ever true for 1-bit pages.
                    Ascii(stream, string.Format(CultureInfo.InvariantCulture,
                        "{0} 0 obj\n<< /Type /XObject /Subtype /Image /Width {1} /Height {2} /ColorSpace /{3} /BitsPerComponent {4}{5} /Filter /{6} /Length {7} >>\nstream\n",
                        imageObj, width, height, raster.Samples == 3 ? "DeviceRGB" : "DeviceGray", raster.BitsPerPixel == 1 ? 1 : 8,
                        raster.MinIsWhite ? " /Decode [1 0]" : "", deflate ? "FlateDecode" : "DCTDecode", data.Length));
                    // /Length counts only these data bytes; the newline before endstream lies
                    // outside it.
                    stream.Write(data, 0, data.Length);
                    Ascii(stream, "\nendstream\nendobj\n");
                }

                long xref = stream.Position;
                StringBuilder table = new StringBuilder();
                // Entry 0 is the required free entry with generation 65535, so /Size is the object
                // count plus one.
                table.AppendFormat(CultureInfo.InvariantCulture, "xref\n0 {0}\n0000000000 65535 f \n", offsets.Count + 1);
                foreach (long offset in offsets)
                    table.AppendFormat(CultureInfo.InvariantCulture, "{0:D10} 00000 n \n", offset);
                table.AppendFormat(CultureInfo.InvariantCulture, "trailer\n<< /Size {0} /Root 1 0 R >>\nstartxref\n{1}\n%%EOF\n", offsets.Count + 1, xref);
                Ascii(stream, table.ToString());
            }
        }

        private static void Ascii(Stream stream, string text)
        {
            // ISO-8859-1 writes each character below 256 as one byte, so stream positions match
            // the character counts and the recorded offsets stay exact.
            byte[] bytes = Encoding.GetEncoding("ISO-8859-1").GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
