// Stand-in for what a scanner of the device list can do (the simulated scanner's hardware; every
// listed scanner is the same simulated model). Everything is derived from three facts per feeder:
//   colour modes  Black (1 bit), Grayscale (8 bit), Color (24 bit)
//   resolutions   100, 150, 200, 240, 300, 400, 600 dpi
//   ADF           8.5 x 14 in at most, one or both sides, long paper (up to 100 in long)
//   Flatbed       8.5 x 11.69 in at most (the glass), one side, no long paper, one sheet per scan
//   both          2 x 2 in at least
// A paper size is offered for a feeder in portrait when it fits the feeder's area, and in
// landscape when it fits turned (and is not square). PaperSize.None (the sheet's own size), Min
// and Max (the feeder's smallest and largest area) are always offered, in portrait.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using Galtarix.Eclipse.Toolkit.ScannerSetting;

namespace Galtarix.Eclipse.Toolkit.Scanning
{
    /// <summary>A paper size in one orientation; Width and Length in inches (0 for None).</summary>
    public sealed class PaperSetup : IEquatable<PaperSetup>
    {
        public PaperSetup(PaperSize size, PaperOrientation orientation, double width, double length)
        {
            Size = size;
            Orientation = orientation;
            Width = width;
            Length = length;
        }

        public PaperSize Size { get; private set; }
        public PaperOrientation Orientation { get; private set; }
        public double Width { get; private set; }
        public double Length { get; private set; }

        public bool Equals(PaperSetup other)
        {
            return other != null && other.Size == Size && other.Orientation == Orientation;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as PaperSetup);
        }

        public override int GetHashCode()
        {
            return (int)Size * 2 + (int)Orientation;
        }

        public override string ToString()
        {
            return Size == PaperSize.None ? "None (sheet size)"
                : string.Format("{0} {1} ({2:0.##} x {3:0.##} in)", Size, Orientation, Width, Length);
        }
    }

    public sealed class ScannerCapabilities
    {
        /// <summary>The longest sheet the ADF takes with long paper on, in inches.</summary>
        public const double LongPaperMaxLength = 100;

        /// <summary>The smallest area either feeder scans, in inches.</summary>
        public static readonly SizeF MinArea = new SizeF(2f, 2f);

        private static readonly ReadOnlyCollection<ColorMode> s_colorModes =
            Array.AsReadOnly(new[] { ColorMode.Black, ColorMode.Grayscale, ColorMode.Color });
        private static readonly ReadOnlyCollection<int> s_resolutions =
            Array.AsReadOnly(new[] { 100, 150, 200, 240, 300, 400, 600 });
        private static readonly ReadOnlyCollection<Feeder> s_feeders =
            Array.AsReadOnly(new[] { Feeder.Autofeed, Feeder.Flatbed });

        // Portrait width x length in millimetres (ISO A and B; ANSI B is 11 x 17 in).
        private static readonly Dictionary<PaperSize, double[]> s_paperMm = new Dictionary<PaperSize, double[]>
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

        public IList<ColorMode> ColorModes { get { return s_colorModes; } }

        public IList<int> Resolutions { get { return s_resolutions; } }

        public IList<Feeder> Feeders { get { return s_feeders; } }

        /// <summary>The largest area of the feeder, in inches (width x length).</summary>
        public SizeF MaxArea(Feeder feeder)
        {
            return feeder == Feeder.Flatbed ? new SizeF(8.5f, 297f / 25.4f) : new SizeF(8.5f, 14f);
        }

        public IList<Sides> SidesFor(Feeder feeder)
        {
            return feeder == Feeder.Flatbed ? new[] { Sides.Single } : new[] { Sides.Single, Sides.Duplex };
        }

        public bool LongPaperFor(Feeder feeder)
        {
            return feeder == Feeder.Autofeed;
        }

        /// <summary>The paper setups the feeder offers: None, the sizes that fit, Min and Max.</summary>
        public IList<PaperSetup> PapersFor(Feeder feeder)
        {
            SizeF max = MaxArea(feeder);
            var papers = new List<PaperSetup> { new PaperSetup(PaperSize.None, PaperOrientation.Portrait, 0, 0) };
            foreach (var paper in s_paperMm)
            {
                double width = paper.Value[0] / 25.4, length = paper.Value[1] / 25.4;
                if (width <= max.Width + 1e-6 && length <= max.Height + 1e-6)
                    papers.Add(new PaperSetup(paper.Key, PaperOrientation.Portrait, width, length));
                if (length <= max.Width + 1e-6 && width <= max.Height + 1e-6 && width != length)
                    papers.Add(new PaperSetup(paper.Key, PaperOrientation.Landscape, length, width));
            }
            papers.Add(new PaperSetup(PaperSize.Min, PaperOrientation.Portrait, MinArea.Width, MinArea.Height));
            papers.Add(new PaperSetup(PaperSize.Max, PaperOrientation.Portrait, max.Width, max.Height));
            return papers;
        }

        /// <summary>The feeder's setup of that size and orientation, or null when it does not offer it.</summary>
        public PaperSetup FindPaper(Feeder feeder, PaperSize size, PaperOrientation orientation)
        {
            return PapersFor(feeder).FirstOrDefault(p => p.Size == size && p.Orientation == orientation);
        }
    }
}
