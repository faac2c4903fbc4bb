using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;

namespace Galtarix.VRS.UI.Common.Utilities
{
    /// <summary>The product's adjustments of DevExpress controls.</summary>
    public static class DevExExtensions
    {
        /// <summary>
        /// Arranges the theme gallery the product's way: the Galtarix themes first, the others in
        /// name order, each with its name as its hint, and the theme in use checked.
        /// </summary>
        public static void GaltarixCustomizeSkinRibbonGallery(SkinRibbonGalleryBarItem gallery)
        {
            if (gallery == null)
                return;
            string active = SkinManager.Default.GetValidSkinName(UserLookAndFeel.Default.ActiveSkinName);
            foreach (GalleryItemGroup group in gallery.Gallery.Groups)
            {
                List<GalleryItem> items = group.Items.Cast<GalleryItem>()
                    .OrderBy(i => SkinName(i).StartsWith("Galtarix", StringComparison.OrdinalIgnoreCase) ? 0 : 1)
                    .ThenBy(i => SkinName(i), StringComparer.OrdinalIgnoreCase)
                    .ToList();
                group.Items.Clear();
                foreach (GalleryItem item in items)
                {
                    if (string.IsNullOrEmpty(item.Description))
                        item.Description = SkinName(item);
                    group.Items.Add(item);
                    if (string.Equals(SkinName(item), active, StringComparison.OrdinalIgnoreCase))
                        item.Checked = true;
                }
            }
        }

        private static string SkinName(GalleryItem item)
        {
            return (item.Tag as string) ?? item.Caption ?? string.Empty;
        }
    }
}
