using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using Galtarix.Eclipse.Toolkit.Storage;
using GaltarixVRS.Common;

namespace Galtarix.VRS.FSC.Shared
{
    /// <summary>
    /// The values every application settings object of the product shares: the window position
    /// and size that mean "not set yet", so that the window keeps its designed place.
    /// </summary>
    public abstract class BaseApplicationSettings
    {
        public static readonly Point DefaultLocation = new Point(int.MinValue, int.MinValue);

        public static readonly Size DefaultSize = Size.Empty;
    }

    /// <summary>
    /// The scan console's settings for the current user, kept as XML in
    /// &lt;application data&gt;/Galtarix/VRS/FastScanConsole/FscApplicationSettings.xml: the output
    /// (folder, name, file type, compression, multipage, the choices per file type, the save
    /// dialog kind) and the window, toolbar, viewer and theme state of the last session.
    /// A host may preset the output before the window starts; the environment variables
    /// FSC_OUTPUT_PATH (output folder) and FSC_OUTPUT_APPTYPE (SDK, FastScanWPF, ClientDefined,
    /// EMC, PrintPreview, MultiPageTIFF or BIM) override the stored values at every start.
    /// </summary>
    [XmlRoot("FscApplicationSettings")]
    public class FscApplicationSettings : BaseApplicationSettings
    {
        public const string SettingsFileName = "FscApplicationSettings.xml";
        public const string OutputPathVariable = "FSC_OUTPUT_PATH";
        public const string OutputAppTypeVariable = "FSC_OUTPUT_APPTYPE";

        private static FscApplicationSettings s_instance;
        private static readonly object s_lock = new object();

        private List<FileTypeInformation> m_fileTypes = new List<FileTypeInformation>();
        private string m_outputPath;
        private string m_applicationImagesPath;

        /// <summary>The settings of this user, read from the settings file on first use.</summary>
        public static FscApplicationSettings GetInstance()
        {
            lock (s_lock)
            {
                if (s_instance == null)
                    s_instance = Load(DefaultSettingsFilePath);
                return s_instance;
            }
        }

        /// <summary>Settings with every value at its default (for the XML reader and for tests).</summary>
        public FscApplicationSettings()
        {
            DefaultOutputScannedImageName = "Scan";
            OutputFileType = OutputType.OutputType_PDF;
            OutputFileCompression = CompressionFormat.JPEG;
            IsMultiPage = true;
            ScanOutputAppType = FastScanOutputAppType.FastScanOutputAppType_SDK;
            QuickAccessToolbar = string.Empty;
            QuickAccessToolbarLocation = "Above";
            WindowState = FormWindowState.Normal;
            Location = DefaultLocation;
            Size = DefaultSize;
            SelectedTabIndex = 0;
            ThumbnailSize = 120;
            ZoomMode = ZoomMode.FitToPage;
            ZoomScale = 100;
            BandingMode = eBandingMode.Banding;
            Theme = string.Empty;
            AdhocProfile = string.Empty;
        }

        /// <summary>&lt;application data&gt;/Galtarix/VRS/FastScanConsole, made when missing.</summary>
        [XmlIgnore]
        public static string DefaultApplicationDataPath
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                                    "Galtarix", "VRS", "FastScanConsole");
            }
        }

        [XmlIgnore]
        public static string DefaultSettingsFilePath
        {
            get { return Path.Combine(DefaultApplicationDataPath, SettingsFileName); }
        }

        /// <summary>The file these settings are saved to.</summary>
        [XmlIgnore]
        public string SettingsFilePath { get; set; }

        /// <summary>The folder of the console's own files (ScanSettings.xml, the toolkit's log).</summary>
        [XmlIgnore]
        public string ApplicationDataPath
        {
            get
            {
                string folder = Path.GetDirectoryName(SettingsFilePath ?? DefaultSettingsFilePath);
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        /// <summary>
        /// The folder of this session's page images (temporary; the window deletes it when it
        /// closes): Images/&lt;process id&gt; under ApplicationDataPath, so that two sessions never
        /// share it.
        /// </summary>
        [XmlIgnore]
        public string ApplicationImagesPath
        {
            get
            {
                if (m_applicationImagesPath == null)
                    m_applicationImagesPath = Path.Combine(ApplicationDataPath, "Images",
                        System.Diagnostics.Process.GetCurrentProcess().Id.ToString());
                return m_applicationImagesPath;
            }
            set { m_applicationImagesPath = value; }
        }

        // ------------------------------------------------------------------ output

        /// <summary>The folder documents are saved to; the user's documents folder by default.</summary>
        public string OutputScannedImagePath
        {
            get
            {
                if (string.IsNullOrEmpty(m_outputPath))
                {
                    string documents = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                    return string.IsNullOrEmpty(documents) ? Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) : documents;
                }
                return m_outputPath;
            }
            set { m_outputPath = value; }
        }

        /// <summary>The document's file name, without folder and extension.</summary>
        public string DefaultOutputScannedImageName { get; set; }

        public OutputType OutputFileType { get; set; }

        public CompressionFormat OutputFileCompression { get; set; }

        public bool IsMultiPage { get; set; }

        /// <summary>The compression and multipage choice of each file type of the file type gallery.</summary>
        public List<FileTypeInformation> FileTypes
        {
            get { return m_fileTypes; }
            set { m_fileTypes = value ?? new List<FileTypeInformation>(); }
        }

        /// <summary>Which save dialog the console shows (SDK: the file dialog).</summary>
        public FastScanOutputAppType ScanOutputAppType { get; set; }

        // ------------------------------------------------------------------ window and views

        /// <summary>The quick access toolbar: its bar item ids, each followed by a comma.</summary>
        public string QuickAccessToolbar { get; set; }

        public string QuickAccessToolbarLocation { get; set; }

        private FormWindowState m_windowState;

        /// <summary>The window state; a minimized window comes back normal.</summary>
        public FormWindowState WindowState
        {
            get { return m_windowState == FormWindowState.Minimized ? FormWindowState.Normal : m_windowState; }
            set { m_windowState = value; }
        }

        public Point Location { get; set; }

        public Size Size { get; set; }

        public bool IsRibbonMinimized { get; set; }

        public int SelectedTabIndex { get; set; }

        public int ThumbnailSize { get; set; }

        public ZoomMode ZoomMode { get; set; }

        public int ZoomScale { get; set; }

        public eBandingMode BandingMode { get; set; }

        public string Theme { get; set; }

        public string AdhocProfile { get; set; }

        // ------------------------------------------------------------------ load and save

        /// <summary>
        /// Reads the settings file (defaults where it is missing or unreadable), completes the
        /// file types and applies the environment overrides.
        /// </summary>
        public static FscApplicationSettings Load(string settingsFilePath)
        {
            FscApplicationSettings settings = null;
            try
            {
                if (File.Exists(settingsFilePath))
                {
                    using (FileStream stream = File.OpenRead(settingsFilePath))
                        settings = (FscApplicationSettings)new XmlSerializer(typeof(FscApplicationSettings)).Deserialize(stream);
                }
            }
            catch (Exception ex)
            {
                Galtarix.VRS.UI.Common.Utilities.LogManager.GetInstance().Log(null,
                    "The scan console settings could not be read, the defaults are used: " + ex.Message,
                    Galtarix.VRS.UI.Common.Utilities.LogLevel.Error);
                settings = null;
            }
            if (settings == null)
                settings = new FscApplicationSettings();
            settings.SettingsFilePath = settingsFilePath;
            settings.CompleteFileTypes();
            settings.ApplyEnvironment();
            return settings;
        }

        /// <summary>Writes the settings file.</summary>
        public void SaveSettings()
        {
            string path = SettingsFilePath ?? DefaultSettingsFilePath;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            string temporary = path + ".tmp";
            using (FileStream stream = File.Create(temporary))
                new XmlSerializer(typeof(FscApplicationSettings)).Serialize(stream, this);
            if (File.Exists(path))
                File.Delete(path);
            File.Move(temporary, path);
        }

        /// <summary>One entry per file type of the gallery, each with its default when missing.</summary>
        private void CompleteFileTypes()
        {
            AddFileType(OutputType.OutputType_PDF, CompressionFormat.JPEG, true);
            AddFileType(UtilityHelper.GetOutputType("tif"), CompressionFormat.LZW, true);
            AddFileType(UtilityHelper.GetOutputType("jpg"), CompressionFormat.JPEG, false);
            AddFileType(UtilityHelper.GetOutputType("png"), CompressionFormat.DEFLATEINFLATE, false);
            AddFileType(UtilityHelper.GetOutputType("bmp"), CompressionFormat.UNCOMPRESSED, false);
        }

        private void AddFileType(OutputType type, CompressionFormat compression, bool multiPage)
        {
            foreach (FileTypeInformation fileType in m_fileTypes)
                if (fileType.FileType == type)
                    return;
            m_fileTypes.Add(new FileTypeInformation { FileType = type, CompressionFormat = compression, IsMultiPage = multiPage });
        }

        private void ApplyEnvironment()
        {
            string path = Environment.GetEnvironmentVariable(OutputPathVariable);
            if (!string.IsNullOrEmpty(path))
                OutputScannedImagePath = path;

            string appType = Environment.GetEnvironmentVariable(OutputAppTypeVariable);
            if (!string.IsNullOrEmpty(appType))
            {
                FastScanOutputAppType parsed;
                if (TryParseAppType(appType, out parsed))
                    ScanOutputAppType = parsed;
                else
                    Galtarix.VRS.UI.Common.Utilities.LogManager.GetInstance().Log(null,
                        OutputAppTypeVariable + " names no output application type: " + appType,
                        Galtarix.VRS.UI.Common.Utilities.LogLevel.Error);
            }
        }

        /// <summary>Accepts the full name (FastScanOutputAppType_SDK) or its short form (SDK), any case.</summary>
        public static bool TryParseAppType(string text, out FastScanOutputAppType appType)
        {
            text = text.Trim();
            foreach (FastScanOutputAppType value in System.Enum.GetValues(typeof(FastScanOutputAppType)))
            {
                string name = value.ToString();
                string shortName = name.StartsWith("FastScanOutputAppType_") ? name.Substring("FastScanOutputAppType_".Length) : name;
                if (string.Equals(text, name, StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(text, shortName, StringComparison.OrdinalIgnoreCase))
                {
                    appType = value;
                    return true;
                }
            }
            appType = FastScanOutputAppType.FastScanOutputAppType_SDK;
            return false;
        }
    }

    /// <summary>The compression and multipage choice for one output file type.</summary>
    public class FileTypeInformation
    {
        public FileTypeInformation()
        {
            FileType = OutputType.OutputType_PDF;
            CompressionFormat = CompressionFormat.CompressionFormat_Invalid;
            IsMultiPage = false;
        }

        public OutputType FileType { get; set; }

        public CompressionFormat CompressionFormat { get; set; }

        public bool IsMultiPage { get; set; }
    }

    /// <summary>
    /// The kind of application the console saves for, which decides the save dialog: SDK the file
    /// dialog, FastScanWPF the console's own Save As form, ClientDefined, EMC and PrintPreview no
    /// dialog (the host chose the output).
    /// </summary>
    public enum FastScanOutputAppType
    {
        FastScanOutputAppType_SDK,
        FastScanOutputAppType_FastScanWPF,
        FastScanOutputAppType_ClientDefined,
        FastScanOutputAppType_EMC,
        FastScanOutputAppType_PrintPreview,
        MultiPageTIFF,
        BIM
    }
}
