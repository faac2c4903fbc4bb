/*
 * Turns a page bitmap into a plain row-by-row sample buffer and writes it out as multi-page TIFF,
 * JPEG or PDF-ready zlib data, and also writes a bitmap as PNG or BMP with its resolution added.
 * Read is the entry point for the raster path: it copies the bitmap's locked pixels into a Raster
 * of 1-bit, grey or RGB rows. WriteTiff, WriteJpeg and Deflate then consume that Raster. WritePng
 * and WriteBmp skip the Raster: they let GDI+ encode the file, then splice or patch the resolution
 * bytes into it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using BitMiracle.LibJpeg.Classic;
using BitMiracle.LibTiff.Classic;
using Galtarix.Eclipse.Toolkit.Storage;
using Galtarix.VRS.UI.Common.DocumentManager;

namespace Galtarix.VRS.UI.DocumentManagerFS
{
    /// <summary>
    /// Writes page images at their resolution and depth: black and white 1 bit, grey 8 bit, colour
    /// 24 bit. TIFF through LibTiff.NET with the type's compression, JPEG through LibJpeg.NET; PNG
    /// and BMP through GDI+, with the resolution put in the file (libgdiplus writes none).
    /// </summary>
    internal static class PageImageWriter
    {
        /// <summary>A page's samples, row by row: packed 1-bit, 8-bit grey or 24-bit RGB.</summary>
        internal sealed class Raster
        {
            /// <summary>
            /// Read only ever sets BitsPerPixel to 1, 8 or 24, and every other member relies on
            /// that.
            /// </summary>
            public int Width, Height, BitsPerPixel;
            public float DpiX, DpiY;
            /// <summary>1 bit: a 0 bit is white (else a 0 bit is black).</summary>
            public bool MinIsWhite;
            /// <summary>
            /// Each row is exactly (Width * BitsPerPixel + 7) / 8 bytes, with no stride padding.
            /// 1-bit rows are packed most significant bit first, and 24-bit rows are in R, G, B
            /// order after Read's swap.
            /// </summary>
            public byte[][] Rows;

            /// <summary>
            /// Both 1-bit and 8-bit rasters count as one sample, so TIFF, JPEG and PDF all treat
            /// them as single-channel grey.
            /// </summary>
            public int Samples { get { return BitsPerPixel == 24 ? 3 : 1; } }

            /// <summary>The row in 8-bit grey or RGB samples (a 1-bit row spread to 0 and 255).</summary>
            public byte[] Samples8(int y)
            {
                // Grey and RGB rows are returned as the stored array itself, not a copy, so a
                // caller that writes into it changes the raster.
                if (BitsPerPixel != 1)
                    return Rows[y];
                byte[] row = new byte[Width];
                for (int x = 0; x < Width; x++)
                    row[x] = ((Rows[y][x >> 3] >> (7 - (x & 7)) & 1) == 1) != MinIsWhite ? (byte)255 : (byte)0;
                return row;
            }
        }

        /// <summary>Reads the image's samples; a format other than 1-bit, grey or 24-bit is drawn in colour first.</summary>
        internal static Raster Read(Bitmap image)
        {
            Color[] palette = image.Palette.Entries;
            bool bilevel = image.PixelFormat == PixelFormat.Format1bppIndexed;
            // Only an 8-bit palette whose every entry has R = G = B counts as grey; an 8-bit
            // palette with any colour entry falls through to the redraw below.
            bool gray = image.PixelFormat == PixelFormat.Format8bppIndexed && palette.All(c => c.R == c.G && c.G == c.B);
            if (!bilevel && !gray && image.PixelFormat != PixelFormat.Format24bppRgb)
            {
                // Formats such as 32-bit ARGB or a colour palette are drawn onto a white 24-bit
                // canvas, so transparent areas come out white rather than black.
                using (Bitmap rgb = new Bitmap(image.Width, image.Height, PixelFormat.Format24bppRgb))
                {
                    // The copy keeps the source resolution because the raster's DpiX and DpiY are
                    // taken from the bitmap being read.
                    rgb.SetResolution(image.HorizontalResolution, image.VerticalResolution);
                    using (Graphics g = Graphics.FromImage(rgb))
                    {
                        g.Clear(Color.White);
                        g.DrawImage(image, 0, 0, image.Width, image.Height);
                    }
                    // The recursion happens at most once, because the 24-bit copy passes the
                    // format test above.
                    return Read(rgb);
                }
            }
            // MinIsWhite is set only for 1-bit images whose palette entry 0 is bright, meaning a 0
            // bit draws white.
            Raster raster = new Raster
            {
                Width = image.Width,
                Height = image.Height,
                BitsPerPixel = bilevel ? 1 : gray ? 8 : 24,
                DpiX = image.HorizontalResolution,
                DpiY = image.VerticalResolution,
                MinIsWhite = bilevel && palette.Length > 0 && palette[0].GetBrightness() > 0.5f,
                Rows = new byte[image.Height][],
            };
            // Rounds bits up to whole bytes; for example, 1700 pixels at 1 bit give (1700 + 7) / 8
            // = 213 bytes.
            int rowBytes = (raster.Width * raster.BitsPerPixel + 7) / 8;
            BitmapData data = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.ReadOnly, image.PixelFormat);
            try
            {
                for (int y = 0; y < raster.Height; y++)
                {
                    byte[] row = new byte[rowBytes];
                    // Stride can exceed rowBytes because GDI+ pads each scan line, so each row
                    // starts at y * Stride but only rowBytes are copied.
                    Marshal.Copy(data.Scan0 + y * data.Stride, row, 0, rowBytes);
                    for (int x = 0; gray && x < row.Length; x++)
                        row[x] = palette[row[x]].R;
                    // GDI+ stores 24-bit pixels as blue, green, red; swapping the first and third
                    // byte of each triple gives the RGB order that TIFF, JPEG and PDF expect.
                    for (int x = 0; raster.BitsPerPixel == 24 && x < row.Length; x += 3)
                    {
                        byte blue = row[x];
                        row[x] = row[x + 2];
                        row[x + 2] = blue;
                    }
                    raster.Rows[y] = row;
                }
            }
            finally
            {
                // UnlockBits runs in finally so the bitmap is released even if a copy fails
                // partway.
                image.UnlockBits(data);
            }
            return raster;
        }

        /// <summary>
        /// Writes the pages into one TIFF file, a directory a page. The CCITT compressions and TIFF 2
        /// hold black and white pages only, JPEG grey and colour ones only; a page that one
        /// cannot hold is written with LZW.
        /// </summary>
        internal static void WriteTiff(string file, IList<PageBase> pages, CompressionFormat compression, Action<int, PageBase> progress, CancellationToken token)
        {
            // Tiff.Open returns null instead of throwing when the file cannot be created, which
            // the check below turns into an exception.
            using (Tiff tiff = Tiff.Open(file, "w"))
            {
                if (tiff == null)
                    throw new IOException("The TIFF file " + file + " could not be created.");
                // On cancellation the loop just stops, leaving the pages already written in the
                // file.
                for (int i = 0; i < pages.Count && !token.IsCancellationRequested; i++)
                {
                    if (progress != null)
                        progress(i, pages[i]);
                    Raster raster;
                    using (Bitmap image = pages[i].LoadImage())
                        raster = Read(image);
                    bool bilevel = raster.BitsPerPixel == 1;
                    // LZW is the fallback for any compression value not listed below and for pages
                    // the chosen scheme cannot hold.
                    Compression scheme = Compression.LZW;
                    switch (compression)
                    {
                        case CompressionFormat.UNCOMPRESSED: scheme = Compression.NONE; break;
                        case CompressionFormat.CCITTGROUP3:
                        case CompressionFormat.CCITTGROUP3_2D: scheme = bilevel ? Compression.CCITTFAX3 : scheme; break;
                        case CompressionFormat.CCITTGROUP4: scheme = bilevel ? Compression.CCITTFAX4 : scheme; break;
                        case CompressionFormat.TIFF2: scheme = bilevel ? Compression.CCITTRLE : scheme; break;
                        case CompressionFormat.JPEG:
                        // A 1-bit page keeps LZW under JPEG, and a grey or colour page keeps LZW
                        // under the CCITT and TIFF2 choices; so CCITTGROUP4 with a grey page gives
                        // LZW.
                        case CompressionFormat.JPEG_TN2: scheme = bilevel ? scheme : Compression.JPEG; break;
                        case CompressionFormat.PACKBYTES: scheme = Compression.PACKBITS; break;
                        case CompressionFormat.DEFLATEINFLATE: scheme = Compression.ADOBE_DEFLATE; break;
                    }
                    tiff.SetField(TiffTag.IMAGEWIDTH, raster.Width);
                    tiff.SetField(TiffTag.IMAGELENGTH, raster.Height);
                    tiff.SetField(TiffTag.BITSPERSAMPLE, bilevel ? 1 : 8);
                    tiff.SetField(TiffTag.SAMPLESPERPIXEL, raster.Samples);
                    // A 1-bit page with MinIsWhite false and every 8-bit page are written as
                    // MINISBLACK.
                    tiff.SetField(TiffTag.PHOTOMETRIC, raster.Samples == 3 ? Photometric.RGB : raster.MinIsWhite ? Photometric.MINISWHITE : Photometric.MINISBLACK);
                    tiff.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG);
                    tiff.SetField(TiffTag.COMPRESSION, scheme);
                    // Group 3 two-dimensional coding is requested only when CCITTFAX3 was actually
                    // chosen; the plain Group 3 choice keeps the default one-dimensional coding.
                    if (scheme == Compression.CCITTFAX3 && compression == CompressionFormat.CCITTGROUP3_2D)
                        tiff.SetField(TiffTag.GROUP3OPTIONS, Group3Opt.ENCODING2D);
                    tiff.SetField(TiffTag.XRESOLUTION, raster.DpiX);
                    tiff.SetField(TiffTag.YRESOLUTION, raster.DpiY);
                    tiff.SetField(TiffTag.RESOLUTIONUNIT, ResUnit.INCH);
                    // DefaultStripSize(0) lets LibTiff pick the number of rows per strip from the
                    // row size.
                    tiff.SetField(TiffTag.ROWSPERSTRIP, tiff.DefaultStripSize(0));
                    if (pages.Count > 1)
                    {
                        tiff.SetField(TiffTag.SUBFILETYPE, FileType.PAGE);
                        // PAGENUMBER holds the zero-based page index and the total page count,
                        // written only when the file has more than one page.
                        tiff.SetField(TiffTag.PAGENUMBER, i, pages.Count);
                    }
                    for (int y = 0; y < raster.Height; y++)
                        if (!tiff.WriteScanline(raster.Rows[y], y))
                            throw new IOException("Page " + (i + 1) + " could not be written to " + file + ".");
                    // WriteDirectory finishes this page's directory so that the next SetField
                    // calls start a new page.
                    tiff.WriteDirectory();
                }
            }
        }

        /// <summary>A JPEG (grey for black and white and grey pages) with the page's resolution.</summary>
        internal static void WriteJpeg(Raster raster, Stream stream)
        {
            // Every 1-bit page is written as 8-bit grey through Samples8, because JPEG has no
            // 1-bit form.
            jpeg_compress_struct jpeg = new jpeg_compress_struct(new jpeg_error_mgr());
            jpeg.jpeg_stdio_dest(stream);
            jpeg.Image_width = raster.Width;
            jpeg.Image_height = raster.Height;
            jpeg.Input_components = raster.Samples;
            jpeg.In_color_space = raster.Samples == 3 ? J_COLOR_SPACE.JCS_RGB : J_COLOR_SPACE.JCS_GRAYSCALE;
            // jpeg_set_defaults resets the density fields, so the resolution has to be set after
            // it and not before.
            jpeg.jpeg_set_defaults();
            jpeg.Density_unit = DensityUnit.DotsInch;
            // The resolution is rounded to whole dots per inch; for example, 299.9 dpi becomes
            // 300.
            jpeg.X_density = (short)Math.Round(raster.DpiX);
            jpeg.Y_density = (short)Math.Round(raster.DpiY);
            jpeg.jpeg_start_compress(true);
            for (int y = 0; y < raster.Height; y++)
                jpeg.jpeg_write_scanlines(new[] { raster.Samples8(y) }, 1);
            jpeg.jpeg_finish_compress();
        }

        /// <summary>The rows deflated in the zlib format (PDF's FlateDecode).</summary>
        internal static byte[] Deflate(Raster raster)
        {
            using (MemoryStream memory = new MemoryStream())
            {
                // These two bytes are the zlib header that wraps the raw deflate data, as PDF's
                // FlateDecode requires.
                memory.WriteByte(0x78);
                memory.WriteByte(0x9C);
                // a and b accumulate the Adler-32 checksum of the uncompressed rows, which zlib
                // puts after the compressed data.
                uint a = 1, b = 0;
                // leaveOpen is true so that disposing the DeflateStream flushes the final block
                // without closing the MemoryStream that still needs the trailer.
                using (DeflateStream deflate = new DeflateStream(memory, CompressionMode.Compress, true))
                    foreach (byte[] row in raster.Rows)
                    {
                        deflate.Write(row, 0, row.Length);
                        foreach (byte value in row)
                        {
                            a = (a + value) % 65521;
                            b = (b + a) % 65521;
                        }
                    }
                // For example, rows holding just 1 and 2 give a = 1→2→4 and b = 0→2→6, so the
                // checksum is 0x00060004, written below most significant byte first.
                uint adler = b << 16 | a;
                memory.Write(new[] { (byte)(adler >> 24), (byte)(adler >> 16), (byte)(adler >> 8), (byte)adler }, 0, 4);
                return memory.ToArray();
            }
        }

        /// <summary>A PNG of the image's depth, with its resolution (a pHYs chunk after the header).</summary>
        internal static void WritePng(Bitmap image, string file)
        {
            byte[] png;
            using (MemoryStream memory = new MemoryStream())
            {
                image.Save(memory, ImageFormat.Png);
                png = memory.ToArray();
            }
            // The chunk is laid out as a 4-byte length (9), the type, 4-byte X and Y pixels per
            // metre, a unit byte, and a 4-byte CRC, for 21 bytes in all.
            byte[] chunk = new byte[21];
            chunk[3] = 9;
            "pHYs".Select(c => (byte)c).ToArray().CopyTo(chunk, 4);
            // DPI is converted to pixels per metre; for example, 300 / 0.0254 ≈ 11811.02, which
            // rounds to 11811.
            BigEndian(chunk, 8, (uint)Math.Round(image.HorizontalResolution / 0.0254));
            BigEndian(chunk, 12, (uint)Math.Round(image.VerticalResolution / 0.0254));
            // Unit 1 marks the two values as pixels per metre.
            chunk[16] = 1;
            // Computes the standard CRC-32 over the chunk type and data, bytes 4 to 16, starting
            // from all ones.
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 17; i++)
            {
                crc ^= chunk[i];
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            // The register is complemented at the end, as the CRC-32 definition requires.
            BigEndian(chunk, 17, ~crc);
            // The signature (8 bytes) and the IHDR chunk (25 bytes) come first.
            using (FileStream stream = new FileStream(file, FileMode.Create, FileAccess.Write))
            {
                stream.Write(png, 0, 33);
                stream.Write(chunk, 0, chunk.Length);
                stream.Write(png, 33, png.Length - 33);
            }
        }

        /// <summary>A BMP of the image's depth, with its resolution in the header (pixels per metre).</summary>
        internal static void WriteBmp(Bitmap image, string file)
        {
            // The file is saved first, and the resolution fields are then overwritten in place.
            image.Save(file, ImageFormat.Bmp);
            using (FileStream stream = new FileStream(file, FileMode.Open, FileAccess.Write))
            {
                // Offset 38 is the horizontal pixels-per-metre field: a 14-byte file header plus
                // 24 bytes into the info header; the vertical value follows directly.
                stream.Position = 38;
                stream.Write(BitConverter.GetBytes((int)Math.Round(image.HorizontalResolution / 0.0254)), 0, 4);
                stream.Write(BitConverter.GetBytes((int)Math.Round(image.VerticalResolution / 0.0254)), 0, 4);
            }
        }

        /// <summary>
        /// Stores the value most significant byte first, the byte order PNG chunks use.
        /// </summary>
        private static void BigEndian(byte[] buffer, int offset, uint value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }
    }
}
