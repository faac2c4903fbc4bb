using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Pages;

namespace Galtarix.VRS.UI.Common.DocumentManager
{
    /// <summary>
    /// One page of the document: its image file (a PNG in the session's image folder) and what
    /// the scanner or the imported file told of it.
    /// </summary>
    public class PageBase
    {
        private Image m_thumbnail;
        private int m_thumbnailSize;

        public PageBase(string outputFileName, Page.Type side, bool isBlank, float dpi, Galtarix.Eclipse.Toolkit.ColorMode color, Size pixelSize, string sourceFile)
        {
            OutputFileName = outputFileName;
            Side = side;
            IsBlank = isBlank;
            Dpi = dpi;
            Color = color;
            PixelSize = pixelSize;
            SourceFile = sourceFile;
        }

        /// <summary>1-based place in the document.</summary>
        public int Number { get; internal set; }

        /// <summary>The page's image file.</summary>
        public string OutputFileName { get; private set; }

        public Page.Type Side { get; private set; }

        public bool IsBlank { get; private set; }

        public float Dpi { get; private set; }

        public Galtarix.Eclipse.Toolkit.ColorMode Color { get; private set; }

        public Size PixelSize { get; private set; }

        /// <summary>The hopper or imported file the page came from (may be null).</summary>
        public string SourceFile { get; private set; }

        /// <summary>
        /// A new bitmap of the page in its stored format (1-bit, grey or colour) at the page's
        /// resolution (the caller disposes it); the file stays unlocked.
        /// </summary>
        public Bitmap LoadImage()
        {
            Bitmap image = new Bitmap(new MemoryStream(File.ReadAllBytes(OutputFileName)));
            if (Dpi > 0)
                image.SetResolution(Dpi, Dpi);
            return image;
        }

        /// <summary>The page drawn to fit a square of the size (kept until another size is asked for).</summary>
        public Image GetThumbnail(int size)
        {
            size = Math.Max(16, size);
            lock (this)
            {
                if (m_thumbnail != null && m_thumbnailSize == size)
                    return m_thumbnail;
                Bitmap thumbnail = new Bitmap(size, size, PixelFormat.Format32bppArgb);
                using (Bitmap image = LoadImage())
                using (Graphics g = Graphics.FromImage(thumbnail))
                {
                    g.Clear(System.Drawing.Color.Transparent);
                    double scale = Math.Min((double)(size - 2) / image.Width, (double)(size - 2) / image.Height);
                    int w = Math.Max(1, (int)(image.Width * scale)), h = Math.Max(1, (int)(image.Height * scale));
                    Rectangle target = new Rectangle((size - w) / 2, (size - h) / 2, w, h);
                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
                    g.DrawImage(image, target);
                    g.DrawRectangle(Pens.Gray, target);
                }
                if (m_thumbnail != null)
                    m_thumbnail.Dispose();
                m_thumbnail = thumbnail;
                m_thumbnailSize = size;
                return thumbnail;
            }
        }

        /// <summary>Deletes the page's file and forgets its thumbnail.</summary>
        public void DeleteFile()
        {
            lock (this)
            {
                if (m_thumbnail != null)
                    m_thumbnail.Dispose();
                m_thumbnail = null;
            }
            try
            {
                if (File.Exists(OutputFileName))
                    File.Delete(OutputFileName);
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        public override string ToString()
        {
            return "Page " + Number;
        }
    }

    /// <summary>
    /// A document: its pages in order, the current page and the selected pages. Changes are made
    /// on the UI thread only (the document manager posts the pages made on other threads).
    /// </summary>
    public abstract class DocumentBase
    {
        private readonly List<PageBase> m_pages = new List<PageBase>();
        private readonly List<PageBase> m_selected = new List<PageBase>();

        public IList<PageBase> Pages
        {
            get { return m_pages.AsReadOnly(); }
        }

        public int PageCount
        {
            get { return m_pages.Count; }
        }

        /// <summary>The current page; null when the document is empty.</summary>
        public PageBase CurrentPage { get; private set; }

        /// <summary>The current page's number (1-based); -1 when there is none.</summary>
        public int CurrentPageNumber
        {
            get { return CurrentPage == null ? -1 : CurrentPage.Number; }
        }

        public IList<PageBase> SelectedPages
        {
            get { return m_selected.AsReadOnly(); }
        }

        protected void AddPages(IEnumerable<PageBase> pages)
        {
            m_pages.AddRange(pages);
            Renumber();
        }

        /// <summary>Removes the pages (from the selection too); the current page moves to the nearest page left.</summary>
        protected void RemovePages(IEnumerable<PageBase> pages)
        {
            List<PageBase> removed = pages.Where(m_pages.Contains).Distinct().ToList();
            int currentIndex = CurrentPage == null ? -1 : m_pages.IndexOf(CurrentPage);
            int removedBefore = removed.Count(p => m_pages.IndexOf(p) < currentIndex);
            bool currentRemoved = CurrentPage != null && removed.Contains(CurrentPage);
            foreach (PageBase page in removed)
            {
                m_pages.Remove(page);
                m_selected.Remove(page);
            }
            Renumber();
            if (currentRemoved)
                CurrentPage = m_pages.Count == 0 ? null : m_pages[Math.Min(Math.Max(0, currentIndex - removedBefore), m_pages.Count - 1)];
        }

        protected void ClearPages()
        {
            m_pages.Clear();
            m_selected.Clear();
            CurrentPage = null;
        }

        /// <summary>Makes the page of that number current; false when there is none.</summary>
        protected bool SetCurrent(int pageNumber)
        {
            if (pageNumber < 1 || pageNumber > m_pages.Count)
                return false;
            CurrentPage = m_pages[pageNumber - 1];
            return true;
        }

        protected void SetSelection(IEnumerable<PageBase> pages)
        {
            m_selected.Clear();
            m_selected.AddRange(pages.Where(m_pages.Contains).Distinct());
        }

        private void Renumber()
        {
            for (int i = 0; i < m_pages.Count; i++)
                m_pages[i].Number = i + 1;
        }
    }

    /// <summary>The progress and the end of a save: the page being written (0-based), a status text and how it ended.</summary>
    public class ProgressReport : EventArgs
    {
        public ProgressReport()
        {
            Status = string.Empty;
            Files = new List<string>();
        }

        public bool Completed { get; set; }

        public bool UserCanceled { get; set; }

        public bool Error { get; set; }

        /// <summary>0-based index of the page being written.</summary>
        public int CurrentPage { get; set; }

        public int PageCount { get; set; }

        public string Status { get; set; }

        /// <summary>The files written (at the end of a save).</summary>
        public List<string> Files { get; private set; }
    }
}
