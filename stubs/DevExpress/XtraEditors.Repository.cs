// Stands in for the DevExpress WinForms suite, namespace DevExpress.XtraEditors.Repository: the editors'
// settings objects, each editor's `Properties` (members only as the product calls them).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>
    /// Settings of one editor. Changed tells the editor to apply them again; every setter raises it.
    /// BeginInit/EndInit (called by the designer code) need no work: values apply as they are set.
    /// </summary>
    public abstract class RepositoryItem : ISupportInitialize
    {
        private BorderStyles borderStyle;

        protected RepositoryItem()
        {
            Appearance = NewAppearance();
            AppearanceFocused = NewAppearance();
            AppearanceReadOnly = NewAppearance();
        }

        internal event EventHandler Changed;

        public AppearanceObject Appearance { get; }

        /// <summary>Kept, not applied.</summary>
        public AppearanceObject AppearanceFocused { get; }

        /// <summary>Kept, not applied.</summary>
        public AppearanceObject AppearanceReadOnly { get; }

        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public BorderStyles BorderStyle
        {
            get => borderStyle;
            set { borderStyle = value; OnChanged(); }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        private AppearanceObject NewAppearance()
        {
            AppearanceObject appearance = new AppearanceObject();
            appearance.Changed += (sender, e) => OnChanged();
            return appearance;
        }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private bool readOnly;
        private int maxLength;
        private CharacterCasing characterCasing;

        public bool ReadOnly
        {
            get => readOnly;
            set { readOnly = value; OnChanged(); }
        }

        /// <summary>0 means no limit.</summary>
        public int MaxLength
        {
            get => maxLength;
            set { maxLength = value; OnChanged(); }
        }

        public CharacterCasing CharacterCasing
        {
            get => characterCasing;
            set { characterCasing = value; OnChanged(); }
        }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string caption = string.Empty;
        private CheckStyles checkStyle;

        /// <summary>The text beside the box.</summary>
        public string Caption
        {
            get => caption;
            set { caption = value ?? string.Empty; OnChanged(); }
        }

        public CheckStyles CheckStyle
        {
            get => checkStyle;
            set { checkStyle = value; OnChanged(); }
        }
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
        private Color startColor;
        private Color endColor;
        private ProgressViewStyle progressViewStyle;
        private int step = 10;

        /// <summary>Colour at the bar's left end; Empty gives the system highlight colour.</summary>
        public Color StartColor
        {
            get => startColor;
            set { startColor = value; OnChanged(); }
        }

        /// <summary>Colour at the bar's right end; Empty gives StartColor.</summary>
        public Color EndColor
        {
            get => endColor;
            set { endColor = value; OnChanged(); }
        }

        public ProgressViewStyle ProgressViewStyle
        {
            get => progressViewStyle;
            set { progressViewStyle = value; OnChanged(); }
        }

        /// <summary>Kept, not used: the product sets Position directly.</summary>
        public int Step
        {
            get => step;
            set { step = value; OnChanged(); }
        }
    }
}
