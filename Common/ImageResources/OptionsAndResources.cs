/*
 * Hands out one blank 32 by 32 bitmap, created on first read and returned again on each later
 * read.
 */
using System.Drawing;

namespace Galtarix.VRS.UI.Common.ImageResources
{
    /// <summary>The product's shared pictures (blank placeholders).</summary>
    public static class OptionsAndResources
    {
        private static Image s_condition;

        public static Image condition_32x32
        {
            get { return s_condition ?? (s_condition = new Bitmap(32, 32)); }
        }
    }
}
