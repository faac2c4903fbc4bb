// Stands in for the DevExpress WinForms suite, namespace DevExpress.LookAndFeel: the look-and-feel settings
// (members only as the product calls them). Styles and skin names are recorded, not drawn.
using System.ComponentModel;

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Style3D, Skin }

    /// <summary>
    /// A look-and-feel setting. Default is the application-wide one; each editor's Properties has its own,
    /// which follows Default while UseDefaultLookAndFeel is on.
    /// </summary>
    public class UserLookAndFeel
    {
        private string skinName = string.Empty;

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
            set { skinName = value ?? string.Empty; }
        }

        public void SetSkinStyle(string skinName)
        {
            this.skinName = skinName ?? string.Empty;
            Style = LookAndFeelStyle.Skin;
            UseDefaultLookAndFeel = false;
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
