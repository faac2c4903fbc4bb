/*
 * Keeps one shared object per paper size and orientation: Get creates it on first use and caches
 * it in a locked dictionary, so SheetSize, Parse and later Get calls all return that same object.
 * GetName and GetDescription give the gallery's labels, the description drawing on a table of
 * millimetre sizes. ToString and Parse turn a paper into "Size Orientation" text and back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Galtarix.Eclipse.Toolkit.ScannerSetting;

namespace Galtarix.VRS.UI.ScanManagerFS
{
    /// <summary>
    /// A paper size in one orientation, as the paper setting's values. There is one shared instance
    /// per size and orientation (Get), so papers compare by reference.
    /// </summary>
    public sealed class Paper
    {
        /// <summary>
        /// Keyed by size times two plus orientation; Get fills it and the lock guards it.
        /// </summary>
        private static readonly Dictionary<int, Paper> s_papers = new Dictionary<int, Paper>();

        // Portrait width x length in millimetres, for the descriptions.
        private static readonly Dictionary<PaperSize, double[]> s_mm = new Dictionary<PaperSize, double[]>
        {
            { PaperSize.A0, new[] { 841.0, 1189 } }, { PaperSize.A1, new[] { 594.0, 841 } },
            { PaperSize.A2, new[] { 420.0, 594 } }, { PaperSize.A3, new[] { 297.0, 420 } },
            { PaperSize.A4, new[] { 210.0, 297 } }, { PaperSize.A5, new[] { 148.0, 210 } },
            { PaperSize.A6, new[] { 105.0, 148 } }, { PaperSize.B, new[] { 279.4, 431.8 } },
            { PaperSize.B0, new[] { 1000.0, 1414 } }, { PaperSize.B1, new[] { 707.0, 1000 } },
            { PaperSize.B2, new[] { 500.0, 707 } }, { PaperSize.B3, new[] { 353.0, 500 } },
            { PaperSize.B4, new[] { 250.0, 353 } }, { PaperSize.B5, new[] { 176.0, 250 } },
            { PaperSize.B6, new[] { 125.0, 176 } }, { PaperSize.Legal, new[] { 215.9, 355.6 } },
            { PaperSize.Letter, new[] { 215.9, 279.4 } },
        };

        private Paper(PaperSize size, PaperOrientation orientation)
        {
            Size = size;
            Orientation = orientation;
        }

        /// <summary>The shared paper of that size and orientation.</summary>
        public static Paper Get(PaperSize size, PaperOrientation orientation)
        {
            // Keys stay apart while the orientation's value is 0 or 1, e.g. a size of value 3
            // gives keys 6 and 7.
            int key = (int)size * 2 + (int)orientation;
            // Locked because Dictionary is not safe for writes from several threads at once.
            lock (s_papers)
            {
                Paper paper;
                if (!s_papers.TryGetValue(key, out paper))
                    s_papers[key] = paper = new Paper(size, orientation);
                return paper;
            }
        }

        /// <summary>The sheet's own size (no paper chosen).</summary>
        public static Paper SheetSize
        {
            // Orientation is fixed to portrait, so every request for the sheet's own size returns
            // the same object.
            get { return Get(PaperSize.None, PaperOrientation.Portrait); }
        }

        public PaperSize Size { get; private set; }

        public PaperOrientation Orientation { get; private set; }

        /// <summary>The name shown in the paper gallery, e.g. "A4" or "Letter".</summary>
        public string GetName()
        {
            switch (Size)
            {
                case PaperSize.None: return "Sheet size";
                case PaperSize.Min: return "Minimum";
                case PaperSize.Max: return "Maximum";
                case PaperSize.B: return "ANSI B";
                default: return Size.ToString();
            }
        }

        /// <summary>The size in words, e.g. "210 x 297 mm, portrait".</summary>
        public string GetDescription()
        {
            string orientation = Orientation == PaperOrientation.Portrait ? "portrait" : "landscape";
            double[] mm;
            if (s_mm.TryGetValue(Size, out mm))
            {
                // Landscape swaps the two measures: A4 landscape gives "297 x 210 mm, landscape",
                // and the "0.#" format drops a zero fraction.
                double width = Orientation == PaperOrientation.Portrait ? mm[0] : mm[1];
                double length = Orientation == PaperOrientation.Portrait ? mm[1] : mm[0];
                return string.Format(CultureInfo.InvariantCulture, "{0:0.#} x {1:0.#} mm, {2}", width, length, orientation);
            }
            switch (Size)
            {
                case PaperSize.None: return "The size of each sheet";
                case PaperSize.Min: return "The smallest area the scanner scans";
                // Reached by Max and by any other size missing from the millimetre table.
                default: return "The largest area the scanner scans";
            }
        }

        /// <summary>"A4 Portrait": the form Parse reads.</summary>
        public override string ToString()
        {
            // Uses the enum names, which Parse reads back case-insensitively.
            return Size + " " + Orientation;
        }

        /// <summary>Reads the ToString form; throws FormatException for anything else.</summary>
        public static Paper Parse(string text)
        {
            // Spaces and commas both separate, so "a4, landscape" and " A4 " are read; null is
            // read as an empty string and fails below.
            string[] parts = (text ?? string.Empty).Trim().Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
            PaperSize size;
            PaperOrientation orientation = PaperOrientation.Portrait;
            // One part means portrait. IsDefined is needed because Enum.TryParse also accepts
            // numbers, e.g. "99", that name no member.
            if (parts.Length == 0 || parts.Length > 2 || !System.Enum.TryParse(parts[0], true, out size) ||
                (parts.Length == 2 && !System.Enum.TryParse(parts[1], true, out orientation)) ||
                !System.Enum.IsDefined(typeof(PaperSize), size) || !System.Enum.IsDefined(typeof(PaperOrientation), orientation))
                throw new FormatException("No paper: " + text);
            return Get(size, orientation);
        }
    }
}
