// Stands in for the DevExpress WinForms suite, namespace DevExpress.Skins: the skin manager (members only as
// the product calls them). Turning form skins on is recorded; the skins are a small fixed list of names,
// which the ribbon shows in its own colours.
using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.Skins
{
    public enum SkinProductId { Ribbon }

    /// <summary>A part of a skin: its image strip, frames of equal height one above the other.</summary>
    public class SkinElement
    {
        internal SkinElement()
        {
            Image = new SkinImage();
        }

        public SkinImage Image { get; private set; }
    }

    public class SkinImage
    {
        private const int FrameSize = 32, FrameCount = 5;

        public Image Image { get; } = new Bitmap(FrameSize, FrameSize * FrameCount);

        /// <summary>The strip cut into its frames.</summary>
        public ImageCollection GetImages()
        {
            ImageCollection images = new ImageCollection();
            for (int i = 0; i < FrameCount; i++)
                images.Images.Add(((Bitmap)Image).Clone(new Rectangle(0, i * FrameSize, FrameSize, FrameSize), Image.PixelFormat));
            return images;
        }
    }

    public class SkinManager
    {
        /// <summary>The skin used when a name is not one of the known skins.</summary>
        internal const string DefaultSkinName = "DevExpress Style";

        /// <summary>The skins this stand-in knows, in the order a skin gallery lists them.</summary>
        internal static readonly IList<string> SkinNames = new[]
        {
            "Office 2010 Blue", "Office 2010 Black", "Office 2010 Silver", DefaultSkinName,
        };

        public static SkinManager Default { get; } = new SkinManager();

        private static readonly Dictionary<string, SkinElement> s_elements = new Dictionary<string, SkinElement>();

        /// <summary>The element of that name in the product's part of the look and feel's skin.</summary>
        public static SkinElement GetSkinElement(SkinProductId product, UserLookAndFeel lookAndFeel, string elementName)
        {
            string key = product + "/" + lookAndFeel.ActiveSkinName + "/" + elementName;
            SkinElement element;
            if (!s_elements.TryGetValue(key, out element))
                s_elements[key] = element = new SkinElement();
            return element;
        }

        /// <summary>True once EnableFormSkins has been called.</summary>
        public static bool AllowFormSkins { get; private set; }

        public static void EnableFormSkins()
        {
            AllowFormSkins = true;
        }

        /// <summary>The known skin of that name (any case), or the default skin for any other name.</summary>
        public string GetValidSkinName(string skinName)
        {
            foreach (string name in SkinNames)
            {
                if (string.Equals(name, skinName, StringComparison.OrdinalIgnoreCase))
                    return name;
            }
            return DefaultSkinName;
        }
    }
}
