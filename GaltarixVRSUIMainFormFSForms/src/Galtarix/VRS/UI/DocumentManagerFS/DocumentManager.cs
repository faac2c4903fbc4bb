using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Pages;
using Galtarix.Eclipse.Toolkit.Scanning;
using Galtarix.Eclipse.Toolkit.Storage;
using Galtarix.VRS.FSC.Shared;
using Galtarix.VRS.UI.Common.DocumentManager;
using Galtarix.VRS.UI.Common.JobBaseManager.Events;
using Galtarix.VRS.UI.Common.Utilities;
using Galtarix.VRS.UI.ScanManagerFS;
using Galtarix.VRS.UI.ScanManagerFS.EventArguments;
using GaltarixVRS.Common;

namespace Galtarix.VRS.UI.DocumentManagerFS
{
    /// <summary>A document error (the demo page limit, a page that could not be written, ...).</summary>
    public class DocumentErrorEventArgs : EventArgs
    {
        public DocumentErrorEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }
    }

    /// <summary>The demo version's page limit was reached; the pages past it were not kept.</summary>
    public class DemoPageLimitException : Exception
    {
        public DemoPageLimitException(int limit)
            : base(string.Format("This is a demo version: a document keeps at most {0} pages. The pages past the limit were not kept.", limit))
        {
            Limit = limit;
        }

        public int Limit { get; private set; }
    }

    /// <summary>
    /// The console's document: the pages made from the scanner's sheets and from imported files,
    /// each a PNG in the session's image folder (FscApplicationSettings.ApplicationImagesPath),
    /// the current page, the selection, deleting, and saving to the output file types.
    /// <para>
    /// Licensing: the product is not registered (the licensing stand-ins answer unpaid), so the
    /// demo limit is in force: a document keeps at most MaximumDemoPages pages; a sheet past it
    /// stops the scan and raises DocumentError once per scan or import.
    /// </para>
    /// <para>
    /// Threading: the document manager is made on the UI thread. The scanner's sheets arrive on
    /// the scanner's thread (VscScanManager.SheetScanned); their files are written there and the
    /// pages then posted to the UI thread. PagesListChanged, CurrentPageChanged, PagesSelected,
    /// PagesUnselected, DocumentError, ReportProgress and DocumentSaved are raised on the UI
    /// thread (posted through its synchronization context when the change was made elsewhere).
    /// Navigation, selection and Delete are called on the UI thread.
    /// </para>
    /// </summary>
    public class DocumentManager : DocumentBase
    {
        private const int DemoPageLimit = 10;

        private static DocumentManager s_instance;

        private readonly VscScanManager m_scanManager;
        private readonly Control m_owner;
        private readonly FastScanConsoleResources m_resources;
        private readonly object m_sync = new object();
        private readonly UiThreadDispatcher m_ui = new UiThreadDispatcher();
        private int m_reservedPages;      // pages kept or being written (the demo limit counts these)
        private int m_fileNumber;
        private bool m_limitReported;
        private bool m_modified;
        private volatile bool m_saving;
        private volatile bool m_exited;

        public event EventHandler<PagesListChangedEventArgs> PagesListChanged;
        public event EventHandler<CurrentPageChangedEventArgs> CurrentPageChanged;
        public event EventHandler<PagesSelectedEventArgs> PagesSelected;
        public event EventHandler<PagesUnselectedEventArgs> PagesUnselected;
        public event EventHandler<DocumentErrorEventArgs> DocumentError;
        public event EventHandler<ProgressReport> ReportProgress;
        public event EventHandler<ProgressReport> DocumentSaved;

        /// <summary>The demo version's page limit of a document (always in force: the product is not registered).</summary>
        public static int MaximumDemoPages
        {
            get { return DemoPageLimit; }
        }

        /// <summary>Makes the document of the session (a second call replaces the first one's).</summary>
        public static void CreateInstance(VscScanManager scanManager, Control owner, FastScanConsoleResources resources)
        {
            if (s_instance != null)
                s_instance.Exit();
            s_instance = new DocumentManager(scanManager, owner, resources);
        }

        public static DocumentManager GetInstance()
        {
            return s_instance;
        }

        private DocumentManager(VscScanManager scanManager, Control owner, FastScanConsoleResources resources)
        {
            m_scanManager = scanManager;
            m_owner = owner;
            m_resources = resources;
            if (m_scanManager != null)
                m_scanManager.SheetScanned += ScanManager_SheetScanned;
        }

        /// <summary>The folder of the page files.</summary>
        public string ImageFolder
        {
            get { return FscApplicationSettings.GetInstance().ApplicationImagesPath; }
        }

        /// <summary>Whether pages were added or deleted since the last save.</summary>
        public bool IsModified
        {
            get { return m_modified && PageCount > 0; }
        }

        public bool IsSaving
        {
            get { return m_saving; }
        }

        /// <summary>A scan or import starts: the demo limit is reported once again if reached.</summary>
        public void BeginBatch()
        {
            lock (m_sync)
                m_limitReported = false;
        }

        // ------------------------------------------------------------------ pages from the scanner (scanner's thread)

        private void ScanManager_SheetScanned(object sender, NewSheetAvailableEventArgs e)
        {
            Sheet sheet = e.Sheet;
            if (sheet == null)
                return;
            try
            {
                List<SheetSide> sides = new List<SheetSide>();
                if (sheet.Front != null && (sheet.Back == null || !sheet.Front.IsBlank))
                    sides.Add(sheet.Front);
                if (sheet.Back != null && !sheet.Back.IsBlank)
                    sides.Add(sheet.Back);
                List<PageBase> pages = new List<PageBase>();
                foreach (SheetSide side in sides)
                {
                    if (!ReservePage())
                    {
                        e.Rejected = pages.Count == 0;
                        ReportDemoLimit(true);
                        break;
                    }
                    try
                    {
                        pages.Add(WritePage(side.Image, side.Side, side.IsBlank, side.SourceFile));
                    }
                    catch (Exception ex)
                    {
                        ReleasePages(1);
                        PostError(new IOException("A scanned page could not be kept: " + ex.Message, ex));
                    }
                }
                if (pages.Count > 0)
                    Post(() => AddNewPages(pages));
            }
            finally
            {
                sheet.Dispose();
            }
        }

        // ------------------------------------------------------------------ import

        /// <summary>
        /// Imports image files (a TIFF page by page) as pages, in order, on a worker thread; the
        /// pages are added as each file is read. The task's result is the number of pages added.
        /// A file that cannot be read raises DocumentError and the import goes on with the next.
        /// </summary>
        public Task<int> Import(IList<string> files, CancellationToken token)
        {
            BeginBatch();
            List<string> list = files == null ? new List<string>() : files.ToList();
            return Task.Run(() =>
            {
                int added = 0;
                foreach (string file in list)
                {
                    if (token.IsCancellationRequested || m_exited)
                        break;
                    List<PageBase> pages = new List<PageBase>();
                    bool limit = false;
                    try
                    {
                        using (Image image = Image.FromStream(new MemoryStream(File.ReadAllBytes(file))))
                        {
                            int frames = 1;
                            try
                            {
                                frames = image.GetFrameCount(FrameDimension.Page);
                            }
                            catch (Exception)
                            {
                                frames = 1;
                            }
                            for (int frame = 0; frame < frames && !token.IsCancellationRequested; frame++)
                            {
                                if (frames > 1)
                                    image.SelectActiveFrame(FrameDimension.Page, frame);
                                if (!ReservePage())
                                {
                                    limit = true;
                                    break;
                                }
                                using (Bitmap page = new Bitmap(image))
                                {
                                    page.SetResolution(image.HorizontalResolution > 0 ? image.HorizontalResolution : 96,
                                                       image.VerticalResolution > 0 ? image.VerticalResolution : 96);
                                    pages.Add(WritePage(page, Page.Type.FRONT, false, file));
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        PostError(new IOException(string.Format("The file {0} could not be imported: {1}", file, ex.Message), ex));
                    }
                    if (pages.Count > 0)
                    {
                        added += pages.Count;
                        Post(() => AddNewPages(pages));
                    }
                    if (limit)
                    {
                        ReportDemoLimit(false);
                        break;
                    }
                }
                return added;
            }, CancellationToken.None);
        }

        // ------------------------------------------------------------------ navigation and selection (UI thread)

        public bool CanGoto(int pageNumber)
        {
            return pageNumber >= 1 && pageNumber <= PageCount;
        }

        public void GotoPage(int pageNumber)
        {
            if (pageNumber == CurrentPageNumber || !SetCurrent(pageNumber))
                return;
            RaiseCurrentPageChanged();
        }

        public void GotoFirstPage()
        {
            GotoPage(1);
        }

        public void GotoLastPage()
        {
            GotoPage(PageCount);
        }

        public void GotoNextPage()
        {
            GotoPage(CurrentPageNumber < 0 ? 1 : CurrentPageNumber + 1);
        }

        public void GotoPreviousPage()
        {
            GotoPage(CurrentPageNumber - 1);
        }

        /// <summary>Makes these pages the selection (an empty list unselects).</summary>
        public void Select(IEnumerable<PageBase> pages)
        {
            List<PageBase> before = SelectedPages.ToList();
            SetSelection(pages ?? Enumerable.Empty<PageBase>());
            List<PageBase> after = SelectedPages.ToList();
            List<PageBase> lost = before.Except(after).ToList();
            if (lost.Count > 0 && PagesUnselected != null)
                PagesUnselected(this, new PagesUnselectedEventArgs(lost));
            if (after.Except(before).Any() && PagesSelected != null)
                PagesSelected(this, new PagesSelectedEventArgs(after));
        }

        public void Unselect()
        {
            Select(null);
        }

        /// <summary>The pages Delete deletes: in the page view the page shown; else the selected ones, or the current page.</summary>
        public IList<PageBase> PagesToDelete(bool pageView)
        {
            if (!pageView && SelectedPages.Count > 0)
                return SelectedPages.ToList();
            return CurrentPage == null ? new List<PageBase>() : new List<PageBase> { CurrentPage };
        }

        /// <summary>Deletes the pages PagesToDelete gives, and their files.</summary>
        public int Delete(bool pageView)
        {
            IList<PageBase> pages = PagesToDelete(pageView);
            if (pages.Count == 0)
                return 0;
            List<PageBase> unselected = SelectedPages.Intersect(pages).ToList();
            RemovePages(pages);
            foreach (PageBase page in pages)
                page.DeleteFile();
            ReleasePages(pages.Count);
            m_modified = true;
            if (unselected.Count > 0 && PagesUnselected != null)
                PagesUnselected(this, new PagesUnselectedEventArgs(unselected));
            RaisePagesListChanged();
            RaiseCurrentPageChanged();
            return pages.Count;
        }

        // ------------------------------------------------------------------ saving

        /// <summary>
        /// Writes the document to the output folder and name of the settings on a worker thread:
        /// TIFF one multipage file (or a file per page), PDF one file (or a file per page) of the
        /// page images, JPEG, PNG and BMP a file per page named &lt;name&gt;0001.&lt;ext&gt; and on.
        /// ReportProgress tells of each page; DocumentSaved of the end: Completed, UserCanceled
        /// (the token; the files written so far are deleted) or Error (with the reason in Status).
        /// The OCR types (DOCX, PPTX, XLSX, PostScript, searchable PDF text) need an OCR engine
        /// this build does not have: they end in Error, as does an invalid type. The compression
        /// is the one the settings' FileTypes entry holds for the type, when it holds one.
        /// </summary>
        public Task SaveAll(OutputType outputType, CompressionFormat compression, bool multiPage, object ocrEngine, CancellationToken token)
        {
            FscApplicationSettings settings = FscApplicationSettings.GetInstance();
            FileTypeInformation held = settings.FileTypes.FirstOrDefault(f => f.FileType == outputType);
            if (held != null && held.CompressionFormat != CompressionFormat.CompressionFormat_Invalid)
                compression = held.CompressionFormat;
            string folder = settings.OutputScannedImagePath;
            string name = string.IsNullOrWhiteSpace(settings.DefaultOutputScannedImageName) ? "Scan" : settings.DefaultOutputScannedImageName;
            List<PageBase> pages = Pages.ToList();
            m_saving = true;
            return Task.Run(() =>
            {
                ProgressReport end = new ProgressReport { PageCount = pages.Count };
                List<string> written = new List<string>();
                try
                {
                    if (pages.Count == 0)
                        throw new InvalidOperationException("The document has no pages to save.");
                    Directory.CreateDirectory(folder);
                    Save(outputType, compression, multiPage, folder, name, pages, written, token);
                    if (token.IsCancellationRequested)
                    {
                        foreach (string file in written)
                            TryDelete(file);
                        end.UserCanceled = true;
                        end.Status = "Saving cancelled.";
                    }
                    else
                    {
                        end.Completed = true;
                        end.Files.AddRange(written);
                        end.Status = written.Count == 1
                            ? string.Format("{0} page(s) saved to {1}", pages.Count, written[0])
                            : string.Format("{0} page(s) saved to {1} files in {2}", pages.Count, written.Count, folder);
                        m_modified = false;
                    }
                }
                catch (Exception ex)
                {
                    foreach (string file in written)
                        TryDelete(file);
                    LogManager.GetInstance().Log(this, ex, LogLevel.Error);
                    end.Error = true;
                    end.Status = "The document could not be saved: " + ex.Message;
                }
                m_saving = false;
                Post(() =>
                {
                    if (DocumentSaved != null)
                        DocumentSaved(this, end);
                });
            }, CancellationToken.None);
        }

        private void Save(OutputType type, CompressionFormat compression, bool multiPage, string folder, string name,
                          List<PageBase> pages, List<string> written, CancellationToken token)
        {
            switch (type)
            {
                case OutputType.TIF:
                    WriteDocument(folder, name, ".tif", multiPage, pages, written, token,
                                  (file, part, progress) => PageImageWriter.WriteTiff(file, part, compression, progress, token));
                    break;
                case OutputType.JPG:
                    WriteEachPage(folder, name, ".jpg", pages, written, token, (image, file) =>
                    {
                        using (FileStream stream = new FileStream(file, FileMode.Create, FileAccess.Write))
                            PageImageWriter.WriteJpeg(PageImageWriter.Read(image), stream);
                    });
                    break;
                case OutputType.PNG:
                    WriteEachPage(folder, name, ".png", pages, written, token, PageImageWriter.WritePng);
                    break;
                case OutputType.BMP:
                    WriteEachPage(folder, name, ".bmp", pages, written, token, PageImageWriter.WriteBmp);
                    break;
                case OutputType.OutputType_PDF:
                case OutputType.OutputType_PDFA:
                case OutputType.OutputType_PDFImageOnText:
                    WriteDocument(folder, name, ".pdf", multiPage, pages, written, token,
                                  (file, part, progress) => PdfImageWriter.Write(file, part, compression, progress, token));
                    break;
                case OutputType.OutputType_Invalid:
                    throw new NotSupportedException("The output type is invalid: give the file the extension of a type that can be saved.");
                default:
                    throw new NotSupportedException(string.Format("Saving as {0} needs an OCR engine, which this installation does not have.",
                                                                  ToolkitManager.GetEnumString(type)));
            }
        }

        /// <summary>Writes the pages into one file, or each into a file of its own (name0001 and on).</summary>
        private void WriteDocument(string folder, string name, string extension, bool multiPage, List<PageBase> pages, List<string> written,
                                   CancellationToken token, Action<string, IList<PageBase>, Action<int, PageBase>> write)
        {
            if (multiPage)
            {
                string file = Path.Combine(folder, name + extension);
                written.Add(file);
                write(file, pages, (i, page) => Progress(i, pages.Count));
                return;
            }
            for (int i = 0; i < pages.Count && !token.IsCancellationRequested; i++)
            {
                string file = Path.Combine(folder, name + (i + 1).ToString("D4") + extension);
                written.Add(file);
                Progress(i, pages.Count);
                write(file, new[] { pages[i] }, null);
            }
        }

        private void WriteEachPage(string folder, string name, string extension, List<PageBase> pages, List<string> written,
                                   CancellationToken token, Action<Bitmap, string> save)
        {
            for (int i = 0; i < pages.Count && !token.IsCancellationRequested; i++)
            {
                Progress(i, pages.Count);
                string file = Path.Combine(folder, name + (i + 1).ToString("D4") + extension);
                using (Bitmap image = pages[i].LoadImage())
                {
                    written.Add(file);
                    save(image, file);
                }
            }
        }

        private void Progress(int pageIndex, int pageCount)
        {
            ProgressReport report = new ProgressReport
            {
                CurrentPage = pageIndex,
                PageCount = pageCount,
                Status = string.Format("Saving page {0} of {1}...", pageIndex + 1, pageCount),
            };
            Post(() =>
            {
                if (ReportProgress != null)
                    ReportProgress(this, report);
            });
        }

        // ------------------------------------------------------------------ end

        /// <summary>Ends the document: the page files are deleted and the scanner's sheets no longer taken.</summary>
        public void Exit()
        {
            m_exited = true;
            if (m_scanManager != null)
                m_scanManager.SheetScanned -= ScanManager_SheetScanned;
            foreach (PageBase page in Pages.ToList())
                page.DeleteFile();
            ClearPages();
            lock (m_sync)
                m_reservedPages = 0;
            if (s_instance == this)
                s_instance = null;
        }

        // ------------------------------------------------------------------ helpers

        private bool ReservePage()
        {
            lock (m_sync)
            {
                if (m_reservedPages >= MaximumDemoPages)
                    return false;
                m_reservedPages++;
                return true;
            }
        }

        private void ReleasePages(int count)
        {
            lock (m_sync)
                m_reservedPages = Math.Max(0, m_reservedPages - count);
        }

        private void ReportDemoLimit(bool stopScan)
        {
            lock (m_sync)
            {
                if (m_limitReported)
                    return;
                m_limitReported = true;
            }
            if (stopScan && m_scanManager != null)
                m_scanManager.StopScan();
            LogManager.GetInstance().Log(this, "Demo page limit of " + MaximumDemoPages + " pages reached", LogLevel.Info);
            PostError(new DemoPageLimitException(MaximumDemoPages));
        }

        private PageBase WritePage(Bitmap image, Page.Type side, bool isBlank, string sourceFile)
        {
            string folder = ImageFolder;
            Directory.CreateDirectory(folder);
            int number = Interlocked.Increment(ref m_fileNumber);
            string file = Path.Combine(folder, string.Format("page{0:D5}.png", number));
            image.Save(file, ImageFormat.Png);
            return new PageBase(file, side, isBlank, image.HorizontalResolution, ColorOf(image.PixelFormat), image.Size, sourceFile);
        }

        private static Galtarix.Eclipse.Toolkit.ColorMode ColorOf(PixelFormat format)
        {
            if (format == PixelFormat.Format1bppIndexed)
                return Galtarix.Eclipse.Toolkit.ColorMode.Black;
            if (format == PixelFormat.Format8bppIndexed || format == PixelFormat.Format16bppGrayScale)
                return Galtarix.Eclipse.Toolkit.ColorMode.Grayscale;
            return Galtarix.Eclipse.Toolkit.ColorMode.Color;
        }

        /// <summary>UI thread: the new pages are added, and the first of them becomes current.</summary>
        private void AddNewPages(List<PageBase> pages)
        {
            if (m_exited)
            {
                foreach (PageBase page in pages)
                    page.DeleteFile();
                return;
            }
            AddPages(pages);
            m_modified = true;
            RaisePagesListChanged();
            if (SetCurrent(pages[0].Number))
                RaiseCurrentPageChanged();
        }

        private void RaisePagesListChanged()
        {
            if (PagesListChanged != null)
                PagesListChanged(this, new PagesListChangedEventArgs(Pages));
        }

        private void RaiseCurrentPageChanged()
        {
            if (CurrentPageChanged != null)
                CurrentPageChanged(this, new CurrentPageChangedEventArgs(CurrentPageNumber));
        }

        private void PostError(Exception exception)
        {
            LogManager.GetInstance().Log(this, exception.Message, LogLevel.Error);
            Post(() =>
            {
                if (DocumentError != null)
                    DocumentError(this, new DocumentErrorEventArgs(exception));
            });
        }

        /// <summary>Runs the action on the UI thread: at once there, else posted (in order).</summary>
        private void Post(Action action)
        {
            m_ui.Run(action);
        }

        private static void TryDelete(string file)
        {
            try
            {
                if (File.Exists(file))
                    File.Delete(file);
            }
            catch (Exception)
            {
            }
        }
    }
}
