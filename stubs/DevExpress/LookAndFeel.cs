// Stands in for the DevExpress WinForms suite, namespace DevExpress.LookAndFeel: the look-and-feel settings
// (members only as the product calls them). Styles and skin names are recorded; the ribbon colours itself by
// the skin of UserLookAndFeel.Default.
using System;
using System.ComponentModel;

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Style3D, Skin }

    /// <summary>
    /// A look-and-feel setting. Default is the application-wide one; each editor's Properties has its own,
    /// which follows Default while UseDefaultLookAndFeel is on. StyleChanged follows every change of the skin.
    /// </summary>
    public class UserLookAndFeel
    {
        private string skinName = string.Empty;

        public event EventHandler StyleChanged;

        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();

        public LookAndFeelStyle Style { get; set; } = LookAndFeelStyle.Skin;

        public bool UseDefaultLookAndFeel { get; set; } = true;

        /// <summary>The skin in use: Default's when this one follows Default, otherwise its own.</summary>
        public string ActiveSkinName
        {
            get { return UseDefaultLookAndFeel && this != Default ? Default.ActiveSkinName : skinName; }
        }

        /// <summary>This setting's own skin name (Default's is the application-wide skin).</summary>
        public string SkinName
        {
            get { return skinName; }
            set { SetSkinName(value); }
        }

        public void SetSkinStyle(string skinName)
        {
            Style = LookAndFeelStyle.Skin;
            UseDefaultLookAndFeel = false;
            SetSkinName(skinName);
        }

        private void SetSkinName(string value)
        {
            value = value ?? string.Empty;
            if (value == skinName)
                return;
            skinName = value;
            OnStyleChanged();
        }

        internal void OnStyleChanged()
        {
            StyleChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public static class LookAndFeelHelper
    {
        /// <summary>Tells everything that follows the application-wide look and feel to redraw.</summary>
        public static void ForceDefaultLookAndFeelChanged()
        {
            UserLookAndFeel.Default.OnStyleChanged();
        }
    }

    /// <summary>A component on a form that gives the application-wide look and feel (UserLookAndFeel.Default).</summary>
    public class DefaultLookAndFeel : Component
    {
        public DefaultLookAndFeel()
        {
        }

        public DefaultLookAndFeel(IContainer container)
        {
            container?.Add(this);
        }

        public UserLookAndFeel LookAndFeel => UserLookAndFeel.Default;
    }
}
