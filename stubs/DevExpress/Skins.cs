// Stands in for the DevExpress WinForms suite, namespace DevExpress.Skins: the skin manager (members only as
// the product calls them). Turning form skins on is recorded; nothing is drawn differently.
namespace DevExpress.Skins
{
    public class SkinManager
    {
        /// <summary>True once EnableFormSkins has been called.</summary>
        public static bool AllowFormSkins { get; private set; }

        public static void EnableFormSkins()
        {
            AllowFormSkins = true;
        }
    }
}
