// Stand-in for a scanner device driven through the Eclipse toolkit: a simulated scanner that
// feeds the image files of a hopper folder. It is what the scan console's VscScanManager drives.
//
// API (namespace Galtarix.Eclipse.Toolkit.Scanning):
//   SimulatedScanner.Open(name)      opens a scanner of the device list (DeviceList.cs); throws
//                                    ScannerException (KerrCode, Message) for a name the list does
//                                    not hold or a scanner whose driver is not installed.
//   Info, Name, Capabilities         the list entry and what it can do (Capabilities.cs)
//   HopperFolder                     the folder it feeds from (DeviceList.DefaultHopperFolder:
//                                    env VRS_HOPPER, default ~/.galtarix/hopper); settable
//   StartScan(ScanParameters)        starts a scan on a worker thread and returns at once; throws
//                                    ArgumentException for settings the capabilities do not offer,
//                                    InvalidOperationException while a scan runs or once closed
//   Stop()                           asks the scan to stop; it stops before the next sheet
//   IsScanning, WaitForCompletion(ms)
//   ShowAdvancedDialog(owner)        the device's own settings dialog (UI thread; OK/Cancel)
//   Close() / Dispose()              stops a running scan and waits for it (at most 10 s)
// Events, all raised on the scan's worker thread (marshal to the UI yourself), in this order:
//   SheetScanned(SheetEventArgs)     one per sheet; e.Sheet.Front, e.Sheet.Back (null for one side),
//                                    each side an Image (Bitmap) and IsBlank. The receiver owns the
//                                    bitmaps (dispose them, or the sheet, when done).
//   ScanError(ScanErrorArgs)         the device's error (KerrCodes); the scan then ends
//   ScanCompleted(ScanCompletedEventArgs)  always last, once per StartScan: sheet count, Stopped,
//                                    KerrCode of the error that ended it (0 for none)
//
// The hopper: its image files (.png .jpg .jpeg .bmp .gif .tif .tiff, not in subfolders) in name
// order (ordinal, ignoring case) are the sheets. Files are only read: the hopper stays as it is,
// so the same pages can be scanned again. With one side each file is a sheet; with both sides a
// file is a sheet's front and the next file its back (an odd last file gets a blank back). The
// flatbed holds one sheet: it scans the first file only. "Scan one" delivers the first sheet. An
// empty or missing hopper is the device's "no paper" error (KerrCodes.NoPaper). The ADF feeds one
// sheet per FeedInterval (default 200 ms); Stop ends the wait at once.
//
// Imaging: a file's physical size is its pixel size over the resolution it records (96 dpi when
// it records none; libgdiplus reads PNG pHYs but does not write it). The delivered image is the
// paper area at the chosen resolution: the sheet drawn at its physical size from the top left on
// white, cut at the area's edges. The area is the chosen paper setup (PaperSize.None: the sheet's
// own size), at most the feeder's largest area; with long paper (ADF) the area grows to the
// sheet's length, up to 100 in. Colour: Color is Format24bppRgb, Grayscale Format8bppIndexed with
// a grey palette, Black Format1bppIndexed (luminance below 128 is black). Resolution set on the
// bitmap. IsBlank: fewer than 0.05% of the area's pixels are ink (luminance below 192).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Galtarix.Eclipse.Toolkit.Pages;
using Galtarix.Eclipse.Toolkit.ScannerSetting;

namespace Galtarix.Eclipse.Toolkit.Scanning
{
    /// <summary>The kerr codes the simulated scanner reports.</summary>
    public static class KerrCodes
    {
        /// <summary>A handler of the scanner's events failed, or the scan failed unexpectedly.</summary>
        public const int DeviceError = -1;
        /// <summary>A hopper file could not be read as an image (a misfeed); the scan ends.</summary>
        public const int FeedError = -2;
        /// <summary>Open: the name is not in the device list.</summary>
        public const int UnknownScanner = -3;
        /// <summary>Open: the scanner's driver is not installed.</summary>
        public const int DriverNotInstalled = -4;
        /// <summary>No paper in the hopper (the console shows this code as a balloon, not an error box).</summary>
        public const int NoPaper = -37;
    }

    public class ScannerException : Exception
    {
        public ScannerException(int kerrCode, string message) : base(message)
        {
            KerrCode = kerrCode;
        }

        public int KerrCode { get; private set; }
    }

    /// <summary>The settings of one scan.</summary>
    public sealed class ScanParameters
    {
        public ScanParameters()
        {
            Color = ColorMode.Color;
            Dpi = 200;
            Feeder = Feeder.Autofeed;
            Sides = Sides.Single;
            Paper = PaperSize.None;
            Orientation = PaperOrientation.Portrait;
        }

        public ColorMode Color { get; set; }
        public int Dpi { get; set; }
        public Feeder Feeder { get; set; }
        public Sides Sides { get; set; }
        public PaperSize Paper { get; set; }
        public PaperOrientation Orientation { get; set; }
        public bool LongPaper { get; set; }
        /// <summary>Deliver one sheet only.</summary>
        public bool ScanOne { get; set; }

        public ScanParameters Clone()
        {
            return (ScanParameters)MemberwiseClone();
        }
    }

    /// <summary>One side of a sheet.</summary>
    public sealed class SheetSide : IDisposable
    {
        internal SheetSide(Page.Type side, Bitmap image, bool isBlank, string sourceFile)
        {
            Side = side;
            Image = image;
            IsBlank = isBlank;
            SourceFile = sourceFile;
        }

        public Page.Type Side { get; private set; }
        public Bitmap Image { get; private set; }
        public bool IsBlank { get; private set; }
        /// <summary>The hopper file it was scanned from; null for the blank back of a last odd file.</summary>
        public string SourceFile { get; private set; }

        public void Dispose()
        {
            if (Image != null)
                Image.Dispose();
        }
    }

    public sealed class Sheet : IDisposable
    {
        internal Sheet(int number, SheetSide front, SheetSide back)
        {
            Number = number;
            Front = front;
            Back = back;
        }

        /// <summary>1 for the first sheet of a scan.</summary>
        public int Number { get; private set; }
        public SheetSide Front { get; private set; }
        /// <summary>null when one side is scanned.</summary>
        public SheetSide Back { get; private set; }

        public void Dispose()
        {
            Front.Dispose();
            if (Back != null)
                Back.Dispose();
        }
    }

    public class SheetEventArgs : EventArgs
    {
        public SheetEventArgs(Sheet sheet)
        {
            Sheet = sheet;
        }

        public Sheet Sheet { get; private set; }
    }

    public class ScanCompletedEventArgs : EventArgs
    {
        public ScanCompletedEventArgs(int sheets, bool stopped, int kerrCode)
        {
            Sheets = sheets;
            Stopped = stopped;
            KerrCode = kerrCode;
        }

        public int Sheets { get; private set; }
        public bool Stopped { get; private set; }
        /// <summary>The code of the error that ended the scan; 0 when none did.</summary>
        public int KerrCode { get; private set; }
    }

    public sealed class SimulatedScanner : IDisposable
    {
        private static readonly string[] s_imageExtensions = { ".png", ".jpg", ".jpeg", ".bmp", ".gif", ".tif", ".tiff" };

        private readonly object m_sync = new object();
        private readonly ManualResetEvent m_stopEvent = new ManualResetEvent(false);
        private Thread m_thread;
        private volatile bool m_stopRequested;
        private bool m_closed;
        private string m_hopperFolder;

        private SimulatedScanner(ScannerInfo info)
        {
            Info = info;
            Capabilities = new ScannerCapabilities();
            m_hopperFolder = DeviceList.DefaultHopperFolder;
            FeedInterval = TimeSpan.FromMilliseconds(200);
        }

        /// <summary>Opens the scanner of the device list with that name (trimmed, any case).</summary>
        public static SimulatedScanner Open(string name)
        {
            ScannerInfo info = DeviceList.Find(name);
            if (info == null)
                throw new ScannerException(KerrCodes.UnknownScanner, string.Format(
                    "The scanner \"{0}\" is not in the device list ({1}).", name, DeviceList.FilePath));
            if (!info.Installed)
                throw new ScannerException(KerrCodes.DriverNotInstalled, string.Format(
                    "The driver {0} of the scanner \"{1}\" is not installed.", info.Driver, info.Name));
            return new SimulatedScanner(info);
        }

        public event EventHandler<SheetEventArgs> SheetScanned;
        public event EventHandler<ScanErrorArgs> ScanError;
        public event EventHandler<ScanCompletedEventArgs> ScanCompleted;

        public ScannerInfo Info { get; private set; }

        public string Name { get { return Info.Name; } }

        public ScannerCapabilities Capabilities { get; private set; }

        public string HopperFolder
        {
            get { lock (m_sync) return m_hopperFolder; }
            set { lock (m_sync) m_hopperFolder = value; }
        }

        /// <summary>The time the ADF takes to feed a sheet.</summary>
        public TimeSpan FeedInterval { get; set; }

        public bool IsScanning
        {
            get { lock (m_sync) return m_thread != null; }
        }

        /// <summary>The hopper's image files in feeding order (empty when the folder is missing).</summary>
        public IList<string> HopperFiles()
        {
            string folder = HopperFolder;
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                return new List<string>();
            return Directory.GetFiles(folder)
                .Where(f => s_imageExtensions.Contains(Path.GetExtension(f).ToLowerInvariant())
                            && !Path.GetFileName(f).StartsWith(".", StringComparison.Ordinal))
                .OrderBy(f => Path.GetFileName(f), StringComparer.OrdinalIgnoreCase)
                .ThenBy(f => Path.GetFileName(f), StringComparer.Ordinal)
                .ToList();
        }

        public void StartScan(ScanParameters parameters)
        {
            if (parameters == null)
                throw new ArgumentNullException("parameters");
            ScanParameters p = parameters.Clone();
            PaperSetup paper = Validate(p);
            lock (m_sync)
            {
                if (m_closed)
                    throw new InvalidOperationException("The scanner is closed.");
                if (m_thread != null)
                    throw new InvalidOperationException("The scanner is already scanning.");
                m_stopRequested = false;
                m_stopEvent.Reset();
                m_thread = new Thread(() => Run(p, paper)) { IsBackground = true, Name = "Scanner " + Name };
                m_thread.Start();
            }
        }

        public void Stop()
        {
            m_stopRequested = true;
            m_stopEvent.Set();
        }

        /// <summary>Waits for the running scan to end; true when none runs any more.</summary>
        public bool WaitForCompletion(int millisecondsTimeout)
        {
            Thread thread;
            lock (m_sync)
                thread = m_thread;
            if (thread == null || thread == Thread.CurrentThread)
                return thread == null;
            return thread.Join(millisecondsTimeout);
        }

        public DialogResult ShowAdvancedDialog(IWin32Window owner)
        {
            using (var dialog = new AdvancedScannerDialog(this))
                return dialog.ShowDialog(owner);
        }

        /// <summary>
        /// Stops a running scan and waits for it (at most 10 s: a handler that blocks on the
        /// closing thread, e.g. with Control.Invoke, would otherwise never let it end).
        /// </summary>
        public void Close()
        {
            lock (m_sync)
                m_closed = true;
            Stop();
            WaitForCompletion(10000);
        }

        public void Dispose()
        {
            Close();
        }

        private PaperSetup Validate(ScanParameters p)
        {
            Func<Enum, string> name = ToolkitManager.GetEnumString;
            if (!Capabilities.ColorModes.Contains(p.Color))
                throw new ArgumentException("The scanner has no colour mode " + name(p.Color) + ".");
            if (!Capabilities.Resolutions.Contains(p.Dpi))
                throw new ArgumentException("The scanner has no resolution of " + p.Dpi + " dpi.");
            if (!Capabilities.Feeders.Contains(p.Feeder))
                throw new ArgumentException("The scanner has no feeder " + name(p.Feeder) + ".");
            if (!Capabilities.SidesFor(p.Feeder).Contains(p.Sides))
                throw new ArgumentException("The " + name(p.Feeder) + " cannot scan " + name(p.Sides).ToLowerInvariant() + ".");
            if (p.LongPaper && !Capabilities.LongPaperFor(p.Feeder))
                throw new ArgumentException("The " + name(p.Feeder) + " takes no long paper.");
            PaperSetup paper = Capabilities.FindPaper(p.Feeder, p.Paper, p.Orientation);
            if (paper == null)
                throw new ArgumentException("The " + name(p.Feeder) + " has no paper " + p.Paper + " " + p.Orientation + ".");
            return paper;
        }

        private void Run(ScanParameters p, PaperSetup paper)
        {
            int sheets = 0, kerr = 0;
            try
            {
                IList<string> files = HopperFiles();
                if (files.Count == 0)
                {
                    kerr = KerrCodes.NoPaper;
                    Raise(ScanError, new ScanErrorArgs(kerr, "No paper in the hopper (" + HopperFolder + ")."));
                    return;
                }
                bool duplex = p.Sides == Sides.Duplex;
                int count = p.Feeder == Feeder.Flatbed ? 1 : files.Count;
                for (int i = 0; i < count && !m_stopRequested; i += duplex ? 2 : 1)
                {
                    if (p.Feeder == Feeder.Autofeed && FeedInterval > TimeSpan.Zero && m_stopEvent.WaitOne(FeedInterval))
                        break;   // stopped while feeding
                    string file = files[i];
                    SheetSide front = null, back = null;
                    try
                    {
                        front = ScanSide(Page.Type.FRONT, file, p, paper);
                        if (duplex)
                            back = i + 1 < count ? ScanSide(Page.Type.BACK, files[i + 1], p, paper)
                                                 : BlankSide(front.Image.Width, front.Image.Height, p);
                    }
                    catch (Exception e)
                    {
                        if (front != null)
                            front.Dispose();
                        kerr = KerrCodes.FeedError;
                        Raise(ScanError, new ScanErrorArgs(kerr, string.Format("Cannot feed {0}: {1}",
                            Path.GetFileName(front != null && i + 1 < count ? files[i + 1] : file), e.Message)));
                        return;
                    }
                    sheets++;
                    Raise(SheetScanned, new SheetEventArgs(new Sheet(sheets, front, back)));
                    if (p.ScanOne)
                        break;
                }
            }
            catch (HandlerException e)
            {
                kerr = KerrCodes.DeviceError;
                RaiseQuietly(ScanError, new ScanErrorArgs(kerr, "A scan event handler failed: " + e.InnerException.Message));
            }
            catch (Exception e)
            {
                kerr = KerrCodes.DeviceError;
                RaiseQuietly(ScanError, new ScanErrorArgs(kerr, e.Message));
            }
            finally
            {
                bool stopped = m_stopRequested;
                lock (m_sync)
                    m_thread = null;
                RaiseQuietly(ScanCompleted, new ScanCompletedEventArgs(sheets, stopped, kerr));
            }
        }

        private sealed class HandlerException : Exception
        {
            public HandlerException(Exception inner) : base(inner.Message, inner)
            {
            }
        }

        private void Raise<T>(EventHandler<T> handler, T args)
        {
            if (handler == null)
                return;
            try
            {
                handler(this, args);
            }
            catch (Exception e)
            {
                throw new HandlerException(e);
            }
        }

        private void RaiseQuietly<T>(EventHandler<T> handler, T args)
        {
            try
            {
                if (handler != null)
                    handler(this, args);
            }
            catch (Exception)
            {
                // a failing handler of the last events has no one left to tell
            }
        }

        // ---- imaging ------------------------------------------------------------------------

        private SheetSide ScanSide(Page.Type side, string file, ScanParameters p, PaperSetup paper)
        {
            using (var stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (Image source = Image.FromStream(stream))
            {
                double fileDpiX = FileDpi(source.HorizontalResolution), fileDpiY = FileDpi(source.VerticalResolution);
                double sheetWidth = source.Width / fileDpiX, sheetLength = source.Height / fileDpiY;
                SizeF max = Capabilities.MaxArea(p.Feeder);
                double areaWidth = paper.Size == PaperSize.None ? Math.Min(sheetWidth, max.Width) : paper.Width;
                double areaLength = paper.Size == PaperSize.None ? Math.Min(sheetLength, max.Height) : paper.Length;
                if (p.LongPaper)
                    areaLength = Math.Max(areaLength, Math.Min(sheetLength, ScannerCapabilities.LongPaperMaxLength));
                int width = Math.Max(1, (int)Math.Round(areaWidth * p.Dpi));
                int height = Math.Max(1, (int)Math.Round(areaLength * p.Dpi));
                using (var canvas = new Bitmap(width, height, PixelFormat.Format24bppRgb))
                {
                    using (Graphics g = Graphics.FromImage(canvas))
                    {
                        g.Clear(Color.White);
                        g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                        g.DrawImage(source, new Rectangle(0, 0,
                            Math.Max(1, (int)Math.Round(sheetWidth * p.Dpi)), Math.Max(1, (int)Math.Round(sheetLength * p.Dpi))));
                    }
                    bool blank;
                    Bitmap image = Convert(canvas, p.Color, out blank);
                    image.SetResolution(p.Dpi, p.Dpi);
                    return new SheetSide(side, image, blank, file);
                }
            }
        }

        private static SheetSide BlankSide(int width, int height, ScanParameters p)
        {
            using (var canvas = new Bitmap(width, height, PixelFormat.Format24bppRgb))
            {
                using (Graphics g = Graphics.FromImage(canvas))
                    g.Clear(Color.White);
                bool blank;
                Bitmap image = Convert(canvas, p.Color, out blank);
                image.SetResolution(p.Dpi, p.Dpi);
                return new SheetSide(Page.Type.BACK, image, true, null);
            }
        }

        private static double FileDpi(float recorded)
        {
            return recorded >= 1 ? Math.Round(recorded) : 96;
        }

        /// <summary>A new bitmap of the canvas in the colour mode; blank tells whether it holds no ink.</summary>
        private static Bitmap Convert(Bitmap canvas, ColorMode mode, out bool blank)
        {
            int width = canvas.Width, height = canvas.Height;
            var rect = new Rectangle(0, 0, width, height);
            BitmapData data = canvas.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            var rgb = new byte[data.Stride];
            byte[] luma = new byte[width * height];
            long ink = 0;
            try
            {
                for (int y = 0; y < height; y++)
                {
                    Marshal.Copy(data.Scan0 + y * data.Stride, rgb, 0, data.Stride);
                    for (int x = 0; x < width; x++)
                    {
                        // BGR order; ITU-R 601 weights
                        int l = (rgb[3 * x + 2] * 299 + rgb[3 * x + 1] * 587 + rgb[3 * x] * 114 + 500) / 1000;
                        luma[y * width + x] = (byte)l;
                        if (l < 192)
                            ink++;
                    }
                }
            }
            finally
            {
                canvas.UnlockBits(data);
            }
            blank = ink * 10000 < (long)width * height * 5;   // below 0.05 %

            if (mode == ColorMode.Color)
                return canvas.Clone(rect, PixelFormat.Format24bppRgb);

            bool gray = mode == ColorMode.Grayscale;
            PixelFormat format = gray ? PixelFormat.Format8bppIndexed : PixelFormat.Format1bppIndexed;
            var result = new Bitmap(width, height, format);
            ColorPalette palette = result.Palette;
            if (gray)
                for (int i = 0; i < palette.Entries.Length; i++)
                    palette.Entries[i] = Color.FromArgb(i, i, i);
            else
            {
                palette.Entries[0] = Color.Black;
                palette.Entries[1] = Color.White;
            }
            result.Palette = palette;
            BitmapData target = result.LockBits(rect, ImageLockMode.WriteOnly, format);
            try
            {
                var row = new byte[target.Stride];
                for (int y = 0; y < height; y++)
                {
                    if (gray)
                        Array.Copy(luma, y * width, row, 0, width);
                    else
                    {
                        Array.Clear(row, 0, row.Length);
                        for (int x = 0; x < width; x++)
                            if (luma[y * width + x] >= 128)
                                row[x >> 3] |= (byte)(0x80 >> (x & 7));   // 1 = white
                    }
                    Marshal.Copy(row, 0, target.Scan0 + y * target.Stride, target.Stride);
                }
            }
            finally
            {
                result.UnlockBits(target);
            }
            return result;
        }
    }
}
