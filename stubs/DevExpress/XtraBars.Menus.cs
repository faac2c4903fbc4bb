// Stands in for the DevExpress WinForms suite, namespace DevExpress.XtraBars: how menus draw bar item links
// (PopupMenu, a BarSubItem's sub-menu, a ribbon's application menu). Nothing here is public: a menu is a real
// WinForms ContextMenuStrip whose entries follow their items.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
    /// <summary>A menu entry that follows an item: Detach stops it (before its strip is disposed).</summary>
    internal interface IMenuEntry
    {
        void Detach();
    }

    /// <summary>
    /// Builds menu strips from link collections. One entry per link whose item is shown at runtime, a
    /// separator before a BeginGroup link: a BarEditItem as its editor (EditLinkEntry), a BarStaticItem as
    /// text, a BarSubItem as an entry with its own drop-down, anything else as a clickable entry (LinkEntry).
    /// </summary>
    internal static class LinkMenu
    {
        /// <summary>An empty strip that shows tooltips and stays open while an editor's list in it is open.</summary>
        public static ContextMenuStrip NewStrip(string name)
        {
            ContextMenuStrip strip = new ContextMenuStrip { ShowItemToolTips = true, Name = name };
            strip.Closing += (sender, e) =>
            {
                bool outside = e.CloseReason == ToolStripDropDownCloseReason.AppClicked
                               || e.CloseReason == ToolStripDropDownCloseReason.AppFocusChange;
                if (outside && HasOpenEditorList(strip.Items))
                    e.Cancel = true;
            };
            return strip;
        }

        public static ToolStripItem[] CreateEntries(BarItemLinkCollection links)
        {
            List<ToolStripItem> entries = new List<ToolStripItem>();
            foreach (BarItemLink link in links)
            {
                if (!link.Item.IsShownAtRuntime)
                    continue;
                if (link.BeginGroup && entries.Count > 0)
                    entries.Add(new ToolStripSeparator());
                entries.Add(CreateEntry(link));
            }
            return entries.ToArray();
        }

        public static ToolStripItem CreateEntry(BarItemLink link)
        {
            if (link.Item is BarEditItem)
                return new EditLinkEntry(link);
            if (link.Item is BarStaticItem)
                return new StaticLinkEntry(link);
            LinkEntry entry = new LinkEntry(link);
            BarSubItem subItem = link.Item as BarSubItem;
            if (subItem != null)
                entry.DropDownItems.AddRange(CreateEntries(subItem.ItemLinks));
            return entry;
        }

        /// <summary>A caption band across the menu (a PopupMenu's MenuCaption, a gallery group's caption).</summary>
        public static ToolStripItem CreateCaption(string text, AppearanceObject appearance)
        {
            CaptionEntry caption = new CaptionEntry { Name = "MenuCaption", Text = text };
            bool ownFont = appearance != null && appearance.Options.UseFont && appearance.Font != null;
            caption.Font = ownFont ? appearance.Font : new Font(caption.Font, FontStyle.Bold);
            bool centred = appearance != null && appearance.Options.UseTextOptions
                           && appearance.TextOptions.HAlignment == HorzAlignment.Center;
            caption.TextAlign = centred ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft;
            return caption;
        }

        /// <summary>Detaches the strip's entries from their items, then disposes it. Null does nothing.</summary>
        public static void DisposeStrip(ToolStrip strip)
        {
            if (strip == null)
                return;
            Detach(strip.Items);
            strip.Dispose();
        }

        private static void Detach(ToolStripItemCollection entries)
        {
            foreach (ToolStripItem entry in entries)
            {
                (entry as IMenuEntry)?.Detach();
                ToolStripDropDownItem dropDownItem = entry as ToolStripDropDownItem;
                if (dropDownItem != null && dropDownItem.HasDropDownItems)
                    Detach(dropDownItem.DropDownItems);
            }
        }

        private static bool HasOpenEditorList(ToolStripItemCollection entries)
        {
            foreach (ToolStripItem entry in entries)
            {
                EditLinkEntry editEntry = entry as EditLinkEntry;
                if (editEntry != null && editEntry.IsListOpen)
                    return true;
                ToolStripDropDownItem dropDownItem = entry as ToolStripDropDownItem;
                if (dropDownItem != null && dropDownItem.HasDropDownItems && HasOpenEditorList(dropDownItem.DropDownItems))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A caption band: the caption, centred or left as TextAlign says (drawn here: Mono draws a label in a
        /// menu left-aligned after the image margin).
        /// </summary>
        private class CaptionEntry : ToolStripLabel
        {
            protected override void OnPaint(PaintEventArgs e)
            {
                Rectangle band = new Rectangle(Point.Empty, Size);
                e.Graphics.FillRectangle(SystemBrushes.ControlLight, band);
                TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine
                    | (TextAlign == ContentAlignment.MiddleCenter ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Left);
                TextRenderer.DrawText(e.Graphics, Text, Font, Rectangle.Inflate(band, -4, 0), ForeColor, flags);
            }
        }

        /// <summary>
        /// The menu entry of one link (Tag = the link, Name = the item's Name), showing the item's caption,
        /// image, check (BarCheckItem.Checked, a check button's Down), enabled state and SuperTip text, and
        /// following every change of the item. A click calls the item's PerformClick. The base click closes the
        /// whole menu first (on Mono before Click is raised), so it is skipped for a BarCheckItem whose
        /// CloseSubMenuOnClick is false: that menu stays open.
        /// </summary>
        private class LinkEntry : ToolStripMenuItem, IMenuEntry
        {
            public LinkEntry(BarItemLink link)
            {
                Tag = link;
                Name = link.Item.Name;
                link.MenuEntry = this;
                link.Item.Changed += Item_Changed;
                UpdateFromItem();
            }

            private BarItemLink Link => (BarItemLink)Tag;

            private BarItem Item => Link.Item;

            public void Detach()
            {
                Item.Changed -= Item_Changed;
                if (Link.MenuEntry == this)
                    Link.MenuEntry = null;
            }

            protected override void OnClick(EventArgs e)
            {
                if (!Enabled)
                    return;
                if (Item is BarSubItem)
                {
                    base.OnClick(e);
                    return;
                }
                BarCheckItem checkItem = Item as BarCheckItem;
                if (checkItem == null || checkItem.CloseSubMenuOnClick)
                    base.OnClick(e);
                Item.PerformClick(Link);
            }

            private void Item_Changed(object sender, EventArgs e)
            {
                UpdateFromItem();
            }

            private void UpdateFromItem()
            {
                Text = Item.Caption;
                Image = Item.Glyph;
                Enabled = Item.Enabled;
                Available = Item.IsShownAtRuntime;
                BarCheckItem checkItem = Item as BarCheckItem;
                BarButtonItem button = Item as BarButtonItem;
                Checked = (checkItem != null && checkItem.Checked) || (button != null && button.IsCheckButton && button.Down);
                ToolTipText = Item.SuperTip?.ToText();
            }
        }

        /// <summary>The text of a BarStaticItem's link, following its caption.</summary>
        private class StaticLinkEntry : ToolStripLabel, IMenuEntry
        {
            private readonly BarItemLink link;

            public StaticLinkEntry(BarItemLink link)
            {
                this.link = link;
                Tag = link;
                Name = link.Item.Name;
                link.MenuEntry = this;
                link.Item.Changed += Item_Changed;
                UpdateFromItem();
            }

            public void Detach()
            {
                link.Item.Changed -= Item_Changed;
                if (link.MenuEntry == this)
                    link.MenuEntry = null;
            }

            private void Item_Changed(object sender, EventArgs e)
            {
                UpdateFromItem();
            }

            private void UpdateFromItem()
            {
                Text = link.Item.Caption;
                Enabled = link.Item.Enabled;
                Available = link.Item.IsShownAtRuntime;
                ToolTipText = link.Item.SuperTip?.ToText();
            }
        }

        /// <summary>A BarEditItem's link in a menu: its caption and its editor (an EditLinkView).</summary>
        private class EditLinkEntry : ToolStripControlHost, IMenuEntry
        {
            public EditLinkEntry(BarItemLink link) : base(new EditLinkView(link, null, true))
            {
                Tag = link;
                Name = link.Item.Name;
                // The ribbon's font, not the menu's, so that the size measured here is the size drawn.
                Font = Control.DefaultFont;
                AutoSize = false;
                Size = View.PreferredLinkSize + new Size(0, 4);
                ControlAlign = ContentAlignment.MiddleLeft;
            }

            public EditLinkView View => (EditLinkView)Control;

            public bool IsListOpen => View.IsListOpen;

            public void Detach()
            {
                View.Dispose();
            }
        }
    }
}
