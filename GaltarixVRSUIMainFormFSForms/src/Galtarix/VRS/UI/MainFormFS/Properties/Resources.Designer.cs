namespace Galtarix.VRS.UI.MainFormFS.Properties {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Galtarix.VRS.UI.MainFormFS.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap a4_landscape_16x16 {
            get {
                object obj = ResourceManager.GetObject("a4_landscape_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap a4_landscape_32x32 {
            get {
                object obj = ResourceManager.GetObject("a4_landscape_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap a4_portrait_16x16 {
            get {
                object obj = ResourceManager.GetObject("a4_portrait_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap a4_portrait_32x32 {
            get {
                object obj = ResourceManager.GetObject("a4_portrait_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap a5_landscape_16x16 {
            get {
                object obj = ResourceManager.GetObject("a5_landscape_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap a5_landscape_32x32 {
            get {
                object obj = ResourceManager.GetObject("a5_landscape_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap a5_portrait_16x16 {
            get {
                object obj = ResourceManager.GetObject("a5_portrait_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap a5_portrait_32x32 {
            get {
                object obj = ResourceManager.GetObject("a5_portrait_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap about_16x16 {
            get {
                object obj = ResourceManager.GetObject("about_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap about_32x32 {
            get {
                object obj = ResourceManager.GetObject("about_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap adf_16x16 {
            get {
                object obj = ResourceManager.GetObject("adf_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap adf_32x32 {
            get {
                object obj = ResourceManager.GetObject("adf_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap admin_console_16x16 {
            get {
                object obj = ResourceManager.GetObject("admin_console_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap admin_console_32x32 {
            get {
                object obj = ResourceManager.GetObject("admin_console_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap annotate_16x16 {
            get {
                object obj = ResourceManager.GetObject("annotate_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap annotate_32x32 {
            get {
                object obj = ResourceManager.GetObject("annotate_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bar_code_128_16x16 {
            get {
                object obj = ResourceManager.GetObject("bar_code_128_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bar_code_128_32x32 {
            get {
                object obj = ResourceManager.GetObject("bar_code_128_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bar_code_16x16 {
            get {
                object obj = ResourceManager.GetObject("bar_code_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bar_code_32x32 {
            get {
                object obj = ResourceManager.GetObject("bar_code_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bar_code_39_16x16 {
            get {
                object obj = ResourceManager.GetObject("bar_code_39_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bar_code_39_32x32 {
            get {
                object obj = ResourceManager.GetObject("bar_code_39_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bar_code_93_16x16 {
            get {
                object obj = ResourceManager.GetObject("bar_code_93_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bar_code_93_32x32 {
            get {
                object obj = ResourceManager.GetObject("bar_code_93_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bar_code_aztec_16x16 {
            get {
                object obj = ResourceManager.GetObject("bar_code_aztec_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bar_code_aztec_32x32 {
            get {
                object obj = ResourceManager.GetObject("bar_code_aztec_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bar_code_codabar_16x16 {
            get {
                object obj = ResourceManager.GetObject("bar_code_codabar_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bar_code_codabar_32x32 {
            get {
                object obj = ResourceManager.GetObject("bar_code_codabar_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bar_code_data_matrix_16x16 {
            get {
                object obj = ResourceManager.GetObject("bar_code_data_matrix_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bar_code_data_matrix_32x32 {
            get {
                object obj = ResourceManager.GetObject("bar_code_data_matrix_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bar_code_ean_16x16 {
            get {
                object obj = ResourceManager.GetObject("bar_code_ean_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bar_code_ean_32x32 {
            get {
                object obj = ResourceManager.GetObject("bar_code_ean_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bar_code_i25_16x16 {
            get {
                object obj = ResourceManager.GetObject("bar_code_i25_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bar_code_i25_32x32 {
            get {
                object obj = ResourceManager.GetObject("bar_code_i25_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bar_code_maxi_code_16x16 {
            get {
                object obj = ResourceManager.GetObject("bar_code_maxi_code_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bar_code_maxi_code_32x32 {
            get {
                object obj = ResourceManager.GetObject("bar_code_maxi_code_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bar_code_orientation_000_16x16 {
            get {
                object obj = ResourceManager.GetObject("bar_code_orientation_000_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bar_code_orientation_090_16x16 {
            get {
                object obj = ResourceManager.GetObject("bar_code_orientation_090_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bar_code_orientation_180_16x16 {
            get {
                object obj = ResourceManager.GetObject("bar_code_orientation_180_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bar_code_orientation_270_16x16 {
            get {
                object obj = ResourceManager.GetObject("bar_code_orientation_270_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bar_code_pdf_417_16x16 {
            get {
                object obj = ResourceManager.GetObject("bar_code_pdf_417_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bar_code_pdf_417_32x32 {
            get {
                object obj = ResourceManager.GetObject("bar_code_pdf_417_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bar_code_postnet_16x16 {
            get {
                object obj = ResourceManager.GetObject("bar_code_postnet_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bar_code_postnet_32x32 {
            get {
                object obj = ResourceManager.GetObject("bar_code_postnet_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bar_code_qr_16x16 {
            get {
                object obj = ResourceManager.GetObject("bar_code_qr_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bar_code_qr_32x32 {
            get {
                object obj = ResourceManager.GetObject("bar_code_qr_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bar_code_upc_16x16 {
            get {
                object obj = ResourceManager.GetObject("bar_code_upc_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bar_code_upc_32x32 {
            get {
                object obj = ResourceManager.GetObject("bar_code_upc_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap batch_16x16 {
            get {
                object obj = ResourceManager.GetObject("batch_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap batch_32x32 {
            get {
                object obj = ResourceManager.GetObject("batch_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bmp_16x16 {
            get {
                object obj = ResourceManager.GetObject("bmp_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bmp_32x32 {
            get {
                object obj = ResourceManager.GetObject("bmp_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string Caption_Import_ErrorDialogCaption {
            get {
                return ResourceManager.GetString("Caption_Import_ErrorDialogCaption", resourceCulture);
            }
        }
        
        internal static string Caption_Scan_ErrorDialogCaption {
            get {
                return ResourceManager.GetString("Caption_Scan_ErrorDialogCaption", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap color_mode_bw_16x16 {
            get {
                object obj = ResourceManager.GetObject("color_mode_bw_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap color_mode_bw_32x32 {
            get {
                object obj = ResourceManager.GetObject("color_mode_bw_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap color_mode_color_16x16 {
            get {
                object obj = ResourceManager.GetObject("color_mode_color_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap color_mode_color_32x32 {
            get {
                object obj = ResourceManager.GetObject("color_mode_color_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap color_mode_gray_16x16 {
            get {
                object obj = ResourceManager.GetObject("color_mode_gray_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap color_mode_gray_32x32 {
            get {
                object obj = ResourceManager.GetObject("color_mode_gray_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap compress_16x16 {
            get {
                object obj = ResourceManager.GetObject("compress_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap compress_32x32 {
            get {
                object obj = ResourceManager.GetObject("compress_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap counter_16x16 {
            get {
                object obj = ResourceManager.GetObject("counter_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap counter_32x32 {
            get {
                object obj = ResourceManager.GetObject("counter_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap counter_length_16x16 {
            get {
                object obj = ResourceManager.GetObject("counter_length_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap counter_length_32x32 {
            get {
                object obj = ResourceManager.GetObject("counter_length_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string Default_File_Name {
            get {
                return ResourceManager.GetString("Default_File_Name", resourceCulture);
            }
        }
        
        internal static string DefaultKeysMapping {
            get {
                return ResourceManager.GetString("DefaultKeysMapping", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap delete_x_16x16 {
            get {
                object obj = ResourceManager.GetObject("delete_x_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap delete_x_32x32 {
            get {
                object obj = ResourceManager.GetObject("delete_x_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap down_24x24 {
            get {
                object obj = ResourceManager.GetObject("down_24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap driver_setting_16x16 {
            get {
                object obj = ResourceManager.GetObject("driver_setting_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap duplex_16x16 {
            get {
                object obj = ResourceManager.GetObject("duplex_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap duplex_32x32 {
            get {
                object obj = ResourceManager.GetObject("duplex_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap excel_16x16 {
            get {
                object obj = ResourceManager.GetObject("excel_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap excel_32x32 {
            get {
                object obj = ResourceManager.GetObject("excel_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap exit_32x32 {
            get {
                object obj = ResourceManager.GetObject("exit_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap first_16x16 {
            get {
                object obj = ResourceManager.GetObject("first_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flatbed_16x16 {
            get {
                object obj = ResourceManager.GetObject("flatbed_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap flatbed_32x32 {
            get {
                object obj = ResourceManager.GetObject("flatbed_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap gif_16x16 {
            get {
                object obj = ResourceManager.GetObject("gif_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap gif_32x32 {
            get {
                object obj = ResourceManager.GetObject("gif_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap help_16x16 {
            get {
                object obj = ResourceManager.GetObject("help_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap help_32x32 {
            get {
                object obj = ResourceManager.GetObject("help_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string Image_Info_BarCodes {
            get {
                return ResourceManager.GetString("Image_Info_BarCodes", resourceCulture);
            }
        }
        
        internal static string Image_Info_BarCodes_Count {
            get {
                return ResourceManager.GetString("Image_Info_BarCodes_Count", resourceCulture);
            }
        }
        
        internal static string Image_Info_BarCodes_N {
            get {
                return ResourceManager.GetString("Image_Info_BarCodes_N", resourceCulture);
            }
        }
        
        internal static string Image_Info_BarCodes_N_Direction {
            get {
                return ResourceManager.GetString("Image_Info_BarCodes_N_Direction", resourceCulture);
            }
        }
        
        internal static string Image_Info_BarCodes_N_Type {
            get {
                return ResourceManager.GetString("Image_Info_BarCodes_N_Type", resourceCulture);
            }
        }
        
        internal static string Image_Info_BarCodes_N_Value {
            get {
                return ResourceManager.GetString("Image_Info_BarCodes_N_Value", resourceCulture);
            }
        }
        
        internal static string Image_Info_BarCodes_N_X {
            get {
                return ResourceManager.GetString("Image_Info_BarCodes_N_X", resourceCulture);
            }
        }
        
        internal static string Image_Info_BarCodes_N_Y {
            get {
                return ResourceManager.GetString("Image_Info_BarCodes_N_Y", resourceCulture);
            }
        }
        
        internal static string Image_Info_Image {
            get {
                return ResourceManager.GetString("Image_Info_Image", resourceCulture);
            }
        }
        
        internal static string Image_Info_Image_Compression {
            get {
                return ResourceManager.GetString("Image_Info_Image_Compression", resourceCulture);
            }
        }
        
        internal static string Image_Info_Image_Height {
            get {
                return ResourceManager.GetString("Image_Info_Image_Height", resourceCulture);
            }
        }
        
        internal static string Image_Info_Image_Imprinted_Text {
            get {
                return ResourceManager.GetString("Image_Info_Image_Imprinted_Text", resourceCulture);
            }
        }
        
        internal static string Image_Info_Image_OuputColor {
            get {
                return ResourceManager.GetString("Image_Info_Image_OuputColor", resourceCulture);
            }
        }
        
        internal static string Image_Info_Image_OuputColor_Value_BW {
            get {
                return ResourceManager.GetString("Image_Info_Image_OuputColor_Value_BW", resourceCulture);
            }
        }
        
        internal static string Image_Info_Image_OuputColor_Value_Color {
            get {
                return ResourceManager.GetString("Image_Info_Image_OuputColor_Value_Color", resourceCulture);
            }
        }
        
        internal static string Image_Info_Image_OuputColor_Value_Grayscale {
            get {
                return ResourceManager.GetString("Image_Info_Image_OuputColor_Value_Grayscale", resourceCulture);
            }
        }
        
        internal static string Image_Info_Image_Resolution {
            get {
                return ResourceManager.GetString("Image_Info_Image_Resolution", resourceCulture);
            }
        }
        
        internal static string Image_Info_Image_Resolution_Value {
            get {
                return ResourceManager.GetString("Image_Info_Image_Resolution_Value", resourceCulture);
            }
        }
        
        internal static string Image_Info_Image_Side {
            get {
                return ResourceManager.GetString("Image_Info_Image_Side", resourceCulture);
            }
        }
        
        internal static string Image_Info_Image_Side_Value_Back {
            get {
                return ResourceManager.GetString("Image_Info_Image_Side_Value_Back", resourceCulture);
            }
        }
        
        internal static string Image_Info_Image_Side_Value_Front {
            get {
                return ResourceManager.GetString("Image_Info_Image_Side_Value_Front", resourceCulture);
            }
        }
        
        internal static string Image_Info_Image_Size {
            get {
                return ResourceManager.GetString("Image_Info_Image_Size", resourceCulture);
            }
        }
        
        internal static string Image_Info_Image_Size_Value {
            get {
                return ResourceManager.GetString("Image_Info_Image_Size_Value", resourceCulture);
            }
        }
        
        internal static string Image_Info_Image_Width {
            get {
                return ResourceManager.GetString("Image_Info_Image_Width", resourceCulture);
            }
        }
        
        internal static string Image_Info_Image_Width_Value {
            get {
                return ResourceManager.GetString("Image_Info_Image_Width_Value", resourceCulture);
            }
        }
        
        internal static string Image_Info_PatchCode {
            get {
                return ResourceManager.GetString("Image_Info_PatchCode", resourceCulture);
            }
        }
        
        internal static string Image_Info_PatchCode_Orientation {
            get {
                return ResourceManager.GetString("Image_Info_PatchCode_Orientation", resourceCulture);
            }
        }
        
        internal static string Image_Info_PatchCode_Orientation_Value_Down {
            get {
                return ResourceManager.GetString("Image_Info_PatchCode_Orientation_Value_Down", resourceCulture);
            }
        }
        
        internal static string Image_Info_PatchCode_Orientation_Value_Left {
            get {
                return ResourceManager.GetString("Image_Info_PatchCode_Orientation_Value_Left", resourceCulture);
            }
        }
        
        internal static string Image_Info_PatchCode_Orientation_Value_Right {
            get {
                return ResourceManager.GetString("Image_Info_PatchCode_Orientation_Value_Right", resourceCulture);
            }
        }
        
        internal static string Image_Info_PatchCode_Orientation_Value_Up {
            get {
                return ResourceManager.GetString("Image_Info_PatchCode_Orientation_Value_Up", resourceCulture);
            }
        }
        
        internal static string Image_Info_PatchCode_Type {
            get {
                return ResourceManager.GetString("Image_Info_PatchCode_Type", resourceCulture);
            }
        }
        
        internal static string Image_Info_Value_None {
            get {
                return ResourceManager.GetString("Image_Info_Value_None", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap imprinter_16x16 {
            get {
                object obj = ResourceManager.GetObject("imprinter_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap imprinter_32x32 {
            get {
                object obj = ResourceManager.GetObject("imprinter_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap jpg_16x16 {
            get {
                object obj = ResourceManager.GetObject("jpg_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap jpg_32x32 {
            get {
                object obj = ResourceManager.GetObject("jpg_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap galtarix_logo_16x16 {
            get {
                object obj = ResourceManager.GetObject("galtarix_logo_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap galtarix_logo_32x32 {
            get {
                object obj = ResourceManager.GetObject("galtarix_logo_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap last_16x16 {
            get {
                object obj = ResourceManager.GetObject("last_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap learn_more_16x16 {
            get {
                object obj = ResourceManager.GetObject("learn_more_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap learn_more_32x32 {
            get {
                object obj = ResourceManager.GetObject("learn_more_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap left_offset_16x16 {
            get {
                object obj = ResourceManager.GetObject("left_offset_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap legal_landscape_16x16 {
            get {
                object obj = ResourceManager.GetObject("legal_landscape_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap legal_landscape_32x32 {
            get {
                object obj = ResourceManager.GetObject("legal_landscape_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap legal_portrait_16x16 {
            get {
                object obj = ResourceManager.GetObject("legal_portrait_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap legal_portrait_32x32 {
            get {
                object obj = ResourceManager.GetObject("legal_portrait_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap letter_landscape_16x16 {
            get {
                object obj = ResourceManager.GetObject("letter_landscape_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap letter_landscape_32x32 {
            get {
                object obj = ResourceManager.GetObject("letter_landscape_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap letter_portrait_16x16 {
            get {
                object obj = ResourceManager.GetObject("letter_portrait_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap letter_portrait_32x32 {
            get {
                object obj = ResourceManager.GetObject("letter_portrait_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap long_paper_vertical_16x16 {
            get {
                object obj = ResourceManager.GetObject("long_paper_vertical_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap long_paper_vertical_32x32 {
            get {
                object obj = ResourceManager.GetObject("long_paper_vertical_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap max_landscape_16x16 {
            get {
                object obj = ResourceManager.GetObject("max_landscape_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap max_landscape_32x32 {
            get {
                object obj = ResourceManager.GetObject("max_landscape_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap max_portrait_16x16 {
            get {
                object obj = ResourceManager.GetObject("max_portrait_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap max_portrait_32x32 {
            get {
                object obj = ResourceManager.GetObject("max_portrait_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap multiple_selected_barcodes_16x16 {
            get {
                object obj = ResourceManager.GetObject("multiple_selected_barcodes_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap multiple_selected_barcodes_32x32 {
            get {
                object obj = ResourceManager.GetObject("multiple_selected_barcodes_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap multiple_selected_patchcodes_32x32 {
            get {
                object obj = ResourceManager.GetObject("multiple_selected_patchcodes_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap next_16x16 {
            get {
                object obj = ResourceManager.GetObject("next_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ok_16x16 {
            get {
                object obj = ResourceManager.GetObject("ok_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ok_32x32 {
            get {
                object obj = ResourceManager.GetObject("ok_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap open_with_arrow_16x16 {
            get {
                object obj = ResourceManager.GetObject("open_with_arrow_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap open_with_arrow_32x32 {
            get {
                object obj = ResourceManager.GetObject("open_with_arrow_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap options_16x16 {
            get {
                object obj = ResourceManager.GetObject("options_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap options_32x32 {
            get {
                object obj = ResourceManager.GetObject("options_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap patch_code_i_32x32 {
            get {
                object obj = ResourceManager.GetObject("patch_code_i_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap patch_code_ii_32x32 {
            get {
                object obj = ResourceManager.GetObject("patch_code_ii_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap patch_code_iii_32x32 {
            get {
                object obj = ResourceManager.GetObject("patch_code_iii_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap patch_code_iv_32x32 {
            get {
                object obj = ResourceManager.GetObject("patch_code_iv_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap patch_code_t_32x32 {
            get {
                object obj = ResourceManager.GetObject("patch_code_t_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap patch_code_vi_32x32 {
            get {
                object obj = ResourceManager.GetObject("patch_code_vi_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string PatchCode_PatchI_Name {
            get {
                return ResourceManager.GetString("PatchCode_PatchI_Name", resourceCulture);
            }
        }
        
        internal static string PatchCode_PatchII_Name {
            get {
                return ResourceManager.GetString("PatchCode_PatchII_Name", resourceCulture);
            }
        }
        
        internal static string PatchCode_PatchIII_Name {
            get {
                return ResourceManager.GetString("PatchCode_PatchIII_Name", resourceCulture);
            }
        }
        
        internal static string PatchCode_PatchIV_Name {
            get {
                return ResourceManager.GetString("PatchCode_PatchIV_Name", resourceCulture);
            }
        }
        
        internal static string PatchCode_PatchT_Name {
            get {
                return ResourceManager.GetString("PatchCode_PatchT_Name", resourceCulture);
            }
        }
        
        internal static string PatchCode_PatchVI_Name {
            get {
                return ResourceManager.GetString("PatchCode_PatchVI_Name", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap pdf_16x16 {
            get {
                object obj = ResourceManager.GetObject("pdf_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap pdf_32x32 {
            get {
                object obj = ResourceManager.GetObject("pdf_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap png_16x16 {
            get {
                object obj = ResourceManager.GetObject("png_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap png_32x32 {
            get {
                object obj = ResourceManager.GetObject("png_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap powerpoint_16x16 {
            get {
                object obj = ResourceManager.GetObject("powerpoint_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap powerpoint_32x32 {
            get {
                object obj = ResourceManager.GetObject("powerpoint_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap previous_16x16 {
            get {
                object obj = ResourceManager.GetObject("previous_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap print_16x16 {
            get {
                object obj = ResourceManager.GetObject("print_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap print_32x32 {
            get {
                object obj = ResourceManager.GetObject("print_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap print_setup_16x16 {
            get {
                object obj = ResourceManager.GetObject("print_setup_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap print_setup_32x32 {
            get {
                object obj = ResourceManager.GetObject("print_setup_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string PrintingPluralPages {
            get {
                return ResourceManager.GetString("PrintingPluralPages", resourceCulture);
            }
        }
        
        internal static string PrintingPrulalCompleted {
            get {
                return ResourceManager.GetString("PrintingPrulalCompleted", resourceCulture);
            }
        }
        
        internal static string PrintingSingularCompleted {
            get {
                return ResourceManager.GetString("PrintingSingularCompleted", resourceCulture);
            }
        }
        
        internal static string PrintingSingularPage {
            get {
                return ResourceManager.GetString("PrintingSingularPage", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap save_all_16x16 {
            get {
                object obj = ResourceManager.GetObject("save_all_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap save_all_32x32 {
            get {
                object obj = ResourceManager.GetObject("save_all_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap scan_batch_16x16 {
            get {
                object obj = ResourceManager.GetObject("scan_batch_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap scan_batch_32x32 {
            get {
                object obj = ResourceManager.GetObject("scan_batch_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap scan_page_16x16 {
            get {
                object obj = ResourceManager.GetObject("scan_page_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap scan_page_32x32 {
            get {
                object obj = ResourceManager.GetObject("scan_page_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string SCANNER_NAME_FORMAT {
            get {
                return ResourceManager.GetString("SCANNER_NAME_FORMAT", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap simplex_16x16 {
            get {
                object obj = ResourceManager.GetObject("simplex_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap simplex_32x32 {
            get {
                object obj = ResourceManager.GetObject("simplex_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap start_16x16 {
            get {
                object obj = ResourceManager.GetObject("start_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap start_32x32 {
            get {
                object obj = ResourceManager.GetObject("start_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string StatusBar_ImportCompleted_Plural {
            get {
                return ResourceManager.GetString("StatusBar_ImportCompleted_Plural", resourceCulture);
            }
        }
        
        internal static string StatusBar_ImportCompleted_Singular {
            get {
                return ResourceManager.GetString("StatusBar_ImportCompleted_Singular", resourceCulture);
            }
        }
        
        internal static string StatusBar_Importing_Plural {
            get {
                return ResourceManager.GetString("StatusBar_Importing_Plural", resourceCulture);
            }
        }
        
        internal static string StatusBar_Importing_Singular {
            get {
                return ResourceManager.GetString("StatusBar_Importing_Singular", resourceCulture);
            }
        }
        
        internal static string StatusBar_Normal {
            get {
                return ResourceManager.GetString("StatusBar_Normal", resourceCulture);
            }
        }
        
        internal static string StatusBar_OnImportStarted {
            get {
                return ResourceManager.GetString("StatusBar_OnImportStarted", resourceCulture);
            }
        }
        
        internal static string StatusBar_OnSaveStarted {
            get {
                return ResourceManager.GetString("StatusBar_OnSaveStarted", resourceCulture);
            }
        }
        
        internal static string StatusBar_OnScanStarted {
            get {
                return ResourceManager.GetString("StatusBar_OnScanStarted", resourceCulture);
            }
        }
        
        internal static string StatusBar_ReservingScanner {
            get {
                return ResourceManager.GetString("StatusBar_ReservingScanner", resourceCulture);
            }
        }
        
        internal static string StatusBar_ScanCompleted_Plural {
            get {
                return ResourceManager.GetString("StatusBar_ScanCompleted_Plural", resourceCulture);
            }
        }
        
        internal static string StatusBar_ScanCompleted_Singular {
            get {
                return ResourceManager.GetString("StatusBar_ScanCompleted_Singular", resourceCulture);
            }
        }
        
        internal static string StatusBar_Scanning_Plural {
            get {
                return ResourceManager.GetString("StatusBar_Scanning_Plural", resourceCulture);
            }
        }
        
        internal static string StatusBar_Scanning_Singular {
            get {
                return ResourceManager.GetString("StatusBar_Scanning_Singular", resourceCulture);
            }
        }
        
        internal static string StatusBar_SelectingScanner {
            get {
                return ResourceManager.GetString("StatusBar_SelectingScanner", resourceCulture);
            }
        }
        
        internal static string StatusBar_Wait_Stop_Importing {
            get {
                return ResourceManager.GetString("StatusBar_Wait_Stop_Importing", resourceCulture);
            }
        }
        
        internal static string StatusBar_Wait_Stop_Scanning {
            get {
                return ResourceManager.GetString("StatusBar_Wait_Stop_Scanning", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap step_16x16 {
            get {
                object obj = ResourceManager.GetObject("step_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap step_32x32 {
            get {
                object obj = ResourceManager.GetObject("step_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap stop_scanner_16x16 {
            get {
                object obj = ResourceManager.GetObject("stop_scanner_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap stop_scanner_32x32 {
            get {
                object obj = ResourceManager.GetObject("stop_scanner_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tiff_16x16 {
            get {
                object obj = ResourceManager.GetObject("tiff_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tiff_32x32 {
            get {
                object obj = ResourceManager.GetObject("tiff_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string Tooltip_InsufficientDigits {
            get {
                return ResourceManager.GetString("Tooltip_InsufficientDigits", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap top_offset_16x16 {
            get {
                object obj = ResourceManager.GetObject("top_offset_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap up_24x24 {
            get {
                object obj = ResourceManager.GetObject("up_24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap vrs_16x16 {
            get {
                object obj = ResourceManager.GetObject("vrs_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap vrs_32x32 {
            get {
                object obj = ResourceManager.GetObject("vrs_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap vrs_setting_16x16 {
            get {
                object obj = ResourceManager.GetObject("vrs_setting_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap vrs_setting_32x32 {
            get {
                object obj = ResourceManager.GetObject("vrs_setting_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap word_16x16 {
            get {
                object obj = ResourceManager.GetObject("word_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap word_32x32 {
            get {
                object obj = ResourceManager.GetObject("word_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
