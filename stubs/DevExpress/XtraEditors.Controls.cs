// Stands in for the DevExpress WinForms suite, namespace DevExpress.XtraEditors.Controls: the editors' enums
// (values only as the product uses them, plus the default).
namespace DevExpress.XtraEditors.Controls
{
    /// <summary>Editor border; both values give a sunken 3-D border.</summary>
    public enum BorderStyles { Default, Style3D }

    public enum ProgressViewStyle { Solid }

    public enum CheckStyles { Standard }
}
