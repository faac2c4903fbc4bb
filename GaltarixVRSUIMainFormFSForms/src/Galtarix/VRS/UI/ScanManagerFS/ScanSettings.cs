/*
 * Keeps one controller per distinct setting id and lets callers change them, report them, match
 * them to a scanner and store them as XML. The constructor builds every setting with its defaults
 * and only then hooks each controller to OnControllerChanged, which forwards the controller's
 * changes as ScanSettingsChanged. A Feeder value change also runs ApplyFeederCapabilities before
 * the Feeder event goes out. SetSetting is the checked path for user values, while FromFile writes
 * saved values straight into a fresh instance. ApplyCapabilities narrows the offered values to the
 * reserved scanner, and ToScanParameters reads the current values for a scan.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Controllers;
using Galtarix.Eclipse.Toolkit.Scanning;
using Galtarix.Eclipse.Toolkit.ScannerSetting;
using Galtarix.VRS.UI.Common.Utilities;
using Galtarix.VRS.UI.ScanManagerFS.EventArguments;

namespace Galtarix.VRS.UI.ScanManagerFS
{
    /// <summary>
    /// The scan settings of the console: one controller per ScanSettingsId, kept as XML
    /// (ScanSettings.xml in the application data folder).
    /// <para>
    /// ScanSettingsChanged is raised on the thread that made the change, for every real change
    /// of a controller (value, enabled state, capable values), and for every id by Initialize
    /// and when Enabled becomes true. SetSetting converts the value to the setting's type and
    /// changes nothing when the value is the same, so the ribbon can write its items back
    /// without a loop. While Enabled is false SetSetting changes nothing (the console disables
    /// its settings while scanning, saving or without a scanner).
    /// </para>
    /// <para>
    /// ApplyCapabilities gives the settings the capable values of the reserved scanner; the
    /// feeder decides the sides, papers and long paper on offer, so a change of feeder applies
    /// them again. A value the scanner does not offer is replaced by the nearest one it offers.
    /// </para>
    /// </summary>
    public class ScanSettings
    {
        public const string DefaultFileName = "ScanSettings.xml";

        /// <summary>The reason a setting the scanner does not have is disabled.</summary>
        public const string NotSupportedMessage = "Not supported by the scanner.";

        /// <summary>
        /// The reason given for the two-dimensional barcode types when the Security Manager licence
        /// is neither Level1 nor Level2.
        /// </summary>
        public const string SecurityManagerLicenseMessage = "Requires a Security Manager licence.";

        /// <summary>
        /// Resolutions offered before any scanner's capabilities are applied; ApplyCapabilities
        /// replaces them.
        /// </summary>
        private static readonly int[] s_defaultResolutions = { 100, 150, 200, 240, 300, 400, 600 };

        private readonly Dictionary<ScanSettingsId, Setting> m_settings = new Dictionary<ScanSettingsId, Setting>();
        /// <summary>
        /// Each enum value once, ordered by number; aliases of the same number collapse into one
        /// entry.
        /// </summary>
        private readonly ScanSettingsId[] m_ids;
        /// <summary>
        /// Null until ApplyCapabilities gets a scanner; while null, ApplyFeederCapabilities does
        /// nothing.
        /// </summary>
        private ScannerCapabilities m_capabilities;
        private bool m_enabled = true;
        /// <summary>
        /// True while ApplyFeederCapabilities runs, so that a nested call made during it returns at
        /// once.
        /// </summary>
        private bool m_applyingFeeder;

        public event EventHandler<ScanSettingsChangedEventArgs> ScanSettingsChanged;

        public ScanSettings()
        {
            // Enum.GetValues lists an aliased number once per name, so Distinct is needed to keep
            // one entry per setting. Without it, RaiseAll and Save would repeat those ids.
            m_ids = System.Enum.GetValues(typeof(ScanSettingsId)).Cast<ScanSettingsId>().Distinct().OrderBy(id => (int)id).ToArray();

            VRSProcessing = Add(ScanSettingsId.VRSProcessing, new ToggleSetting(),
                "VRS image processing: VRS adjusts and cleans up every scanned page.");
            // Image processing starts switched on; the other toggles keep their type's default.
            VRSProcessing.Value = true;

            Color = Add(ScanSettingsId.Color, new DiscreteSetting<ColorMode>(),
                "Output color: black and white, grayscale or color.");
            Color.CapableValues = new[] { ColorMode.Black, ColorMode.Grayscale, ColorMode.Color };
            Color.Value = ColorMode.Black;

            Resolution = Add(ScanSettingsId.Resolution_DPI, new DiscreteSetting<int>(),
                "Resolution: the dots per inch of the scanned pages.");
            Resolution.CapableValues = s_defaultResolutions;
            Resolution.Value = 200;

            Feeder = Add(ScanSettingsId.Feeder, new DiscreteSetting<Feeder>(),
                "Feeder: the automatic document feeder or the flatbed.");
            Feeder.CapableValues = new[] { Galtarix.Eclipse.Toolkit.ScannerSetting.Feeder.Autofeed, Galtarix.Eclipse.Toolkit.ScannerSetting.Feeder.Flatbed };
            Feeder.Value = Galtarix.Eclipse.Toolkit.ScannerSetting.Feeder.Autofeed;

            Sides = Add(ScanSettingsId.Sides, new DiscreteSetting<Sides>(),
                "Sides: scan one side or both sides of each sheet.");
            Sides.CapableValues = new[] { Galtarix.Eclipse.Toolkit.ScannerSetting.Sides.Single, Galtarix.Eclipse.Toolkit.ScannerSetting.Sides.Duplex };
            Sides.Value = Galtarix.Eclipse.Toolkit.ScannerSetting.Sides.Single;

            PaperSetup = Add(ScanSettingsId.Paper_PaperSetup, new DiscreteSetting<Paper>(),
                "Paper size: the area of each sheet that is scanned.");
            PaperSetup.CapableValues = new[] { Paper.SheetSize, Paper.Get(PaperSize.A4, PaperOrientation.Portrait),
                                               Paper.Get(PaperSize.Letter, PaperOrientation.Portrait) };
            PaperSetup.Value = Paper.SheetSize;

            LongPaper = Add(ScanSettingsId.LongPaper, new ToggleSetting(),
                "Long paper: scan sheets longer than the paper size, up to 100 inches.");

            BarcodeReading = Add(ScanSettingsId.BarcodeReading, new ToggleSetting(), "Barcode reading: find the barcodes on each page.");
            BarcodeTypes = Add(ScanSettingsId.BarcodeReading_Types, new FlagsSetting<BarcodeTypeFlags>(), "The barcode types to find.");
            // Without a Level1 or Level2 licence, Aztec, DataMatrix, PDF417 and QR stay
            // unselectable, and SetSetting refuses any value holding them through IsEnabledValue.
            if (EclipseLicensing.GetSecurityManagerLicense() != EclipseLicenseLevel.Level1 &&
                EclipseLicensing.GetSecurityManagerLicense() != EclipseLicenseLevel.Level2)
                BarcodeTypes.DisableValue(BarcodeTypeFlags.Aztec | BarcodeTypeFlags.DataMatrix | BarcodeTypeFlags.Pdf417 | BarcodeTypeFlags.Qr,
                                          SecurityManagerLicenseMessage);
            PatchcodeReading = Add(ScanSettingsId.PatchcodeReading, new ToggleSetting(), "Patch code reading: find the patch codes on each sheet.");

            Annotation = Add(ScanSettingsId.Annotation, new ToggleSetting(), "Annotation: print the annotation on each page image.");
            Imprinter = Add(ScanSettingsId.Imprinter, new ToggleSetting(), "Imprinter: print the counter on each sheet.");
            ImprinterParts = Add(ScanSettingsId.Imprinter_Parts, new Setting<int>(), "The characters the imprinter prints (prefix and counter).");
            ImprinterParts.Value = 40;
            ImprinterPrefix = Add(ScanSettingsId.Imprinter_Prefix, new Setting<string>(), "Imprinter prefix: the text before the counter.");
            ImprinterPrefix.Value = string.Empty;
            ImprinterCounterStart = Add(ScanSettingsId.Imprinter_CounterStartingValue, new RangeSetting(0, 99999999), "Counter start: the counter's first value.");
            ImprinterCounterStart.Value = 1;
            ImprinterCounterStep = Add(ScanSettingsId.Imprinter_CounterIncrementValue, new RangeSetting(1, 100), "Counter step: what the counter adds per sheet.");
            ImprinterCounterDigits = Add(ScanSettingsId.Imprinter_CounterDigits, new RangeSetting(1, 8), "Counter digits: the digits the counter prints.");
            ImprinterCounterDigits.Value = 6;
            ImprinterTopOffset = Add(ScanSettingsId.Imprinter_TopOffset, new RangeSetting(0, 1000), "Vertical offset of the imprint, in millimetres.");
            ImprinterLeftOffset = Add(ScanSettingsId.Imprinter_LeftOffset, new RangeSetting(0, 1000), "Left offset of the imprint, in millimetres.");
            ImprinterTextOrientation = Add(ScanSettingsId.Imprinter_TextOrientation, new DiscreteSetting<TextOrientationIA>(), "Text orientation of the imprint.");
            ImprinterTextOrientation.CapableValues = System.Enum.GetValues(typeof(TextOrientationIA)).Cast<TextOrientationIA>();
            ImprinterFontSize = Add(ScanSettingsId.Imprinter_FontSize, new DiscreteSetting<FontSize>(), "Font size of the imprint.");
            ImprinterFontSize.CapableValues = System.Enum.GetValues(typeof(FontSize)).Cast<FontSize>();

            // The simulated scanners have no imprinter: its settings stay disabled.
            foreach (ScanSettingsId id in new[] { ScanSettingsId.Annotation, ScanSettingsId.Imprinter, ScanSettingsId.Imprinter_Parts,
                                                  ScanSettingsId.Imprinter_Prefix, ScanSettingsId.Imprinter_CounterStartingValue,
                                                  ScanSettingsId.Imprinter_CounterIncrementValue, ScanSettingsId.Imprinter_CounterDigits,
                                                  ScanSettingsId.Imprinter_TopOffset, ScanSettingsId.Imprinter_LeftOffset,
                                                  ScanSettingsId.Imprinter_TextOrientation, ScanSettingsId.Imprinter_FontSize })
            {
                m_settings[id].DisabledMessage = NotSupportedMessage;
                m_settings[id].Enabled = false;
            }

            // Controllers are hooked only after all defaults and disabled states above are set.
            // The id is the control key that OnControllerChanged casts back to ScanSettingsId.
            foreach (ScanSettingsId id in m_ids)
            {
                ScanSettingsId settingId = id;
                m_settings[id].AddControl(settingId, OnControllerChanged);
            }
        }

        // ------------------------------------------------------------------ the settings

        public ToggleSetting VRSProcessing { get; private set; }
        public DiscreteSetting<ColorMode> Color { get; private set; }
        public DiscreteSetting<int> Resolution { get; private set; }
        public DiscreteSetting<Feeder> Feeder { get; private set; }
        public DiscreteSetting<Sides> Sides { get; private set; }
        public DiscreteSetting<Paper> PaperSetup { get; private set; }
        public ToggleSetting LongPaper { get; private set; }
        public ToggleSetting BarcodeReading { get; private set; }
        public FlagsSetting<BarcodeTypeFlags> BarcodeTypes { get; private set; }
        public ToggleSetting PatchcodeReading { get; private set; }
        public ToggleSetting Annotation { get; private set; }
        public ToggleSetting Imprinter { get; private set; }
        public Setting<int> ImprinterParts { get; private set; }
        public Setting<string> ImprinterPrefix { get; private set; }
        public RangeSetting ImprinterCounterStart { get; private set; }
        public RangeSetting ImprinterCounterStep { get; private set; }
        public RangeSetting ImprinterCounterDigits { get; private set; }
        public RangeSetting ImprinterTopOffset { get; private set; }
        public RangeSetting ImprinterLeftOffset { get; private set; }
        public DiscreteSetting<TextOrientationIA> ImprinterTextOrientation { get; private set; }
        public DiscreteSetting<FontSize> ImprinterFontSize { get; private set; }

        /// <summary>Every setting id once (the first spelling of each).</summary>
        public IList<ScanSettingsId> Ids
        {
            // The same array the class iterates, exposed as a list.
            get { return m_ids; }
        }

        /// <summary>The image the VRS settings dialog shows (the current page's file).</summary>
        public string CurrentImagePath { get; private set; }

        /// <summary>Remembers the current page's image for the VRS settings dialog.</summary>
        public void SaveCurrentImagePath(string path)
        {
            CurrentImagePath = path;
        }

        /// <summary>The controller of a setting.</summary>
        public Controller GetController(ScanSettingsId id)
        {
            Setting setting;
            // Every id from m_ids is added in the constructor, so this throws only for a number
            // outside the enum's distinct values.
            if (!m_settings.TryGetValue(id, out setting))
                throw new ArgumentOutOfRangeException("id", id, "No such scan setting.");
            return setting;
        }

        /// <summary>
        /// Whether the user may change the settings. Setting it to true tells the console of every
        /// setting again, so that the ribbon shows the values and capable values anew.
        /// </summary>
        public bool Enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value)
                    return;
                m_enabled = value;
                if (value)
                    RaiseAll(new Changes { ValueChanged = true, EnabledChanged = true });
            }
        }

        /// <summary>Tells the console of every setting, as for a first display.</summary>
        public void Initialize()
        {
            RaiseAll(new Changes { ValueChanged = true, EnabledChanged = true, CapableChanged = true });
        }

        /// <summary>
        /// Sets a setting from a ribbon value (converted to the setting's type: an enum from its
        /// number or name, a number from text or a decimal, a paper from a Paper or its text). An
        /// equal value changes nothing; a disabled setting, a value the scanner does not offer, and
        /// any change while Enabled is false are refused (logged).
        /// </summary>
        public void SetSetting(ScanSettingsId id, object value)
        {
            // Convert, Format and IsEnabledValue work on the base Setting, so the controller is
            // cast back to it.
            Setting setting = (Setting)GetController(id);
            // Checked before conversion, so nothing at all changes while the console is busy or
            // has no scanner, and the refusal is logged.
            if (!m_enabled)
            {
                Log("Scan settings are disabled; " + CanonicalName(id) + " stays " + Format(setting.ValueObject));
                return;
            }
            object converted;
            try
            {
                // A value that cannot be converted, such as the text "abc" for Resolution, is
                // logged and dropped instead of throwing to the ribbon.
                converted = Convert(setting, value);
            }
            catch (Exception ex)
            {
                Log("Scan setting " + CanonicalName(id) + " cannot take " + value + ": " + ex.Message);
                return;
            }
            // The equality test runs before the enabled and offered checks. A ribbon writing back
            // the current value of a disabled setting therefore returns quietly, without a log
            // line or an event.
            if (Equals(converted, setting.ValueObject))
                return;
            if (!setting.Enabled)
            {
                Log("Scan setting " + CanonicalName(id) + " is disabled: " + setting.DisabledMessage);
                return;
            }
            // Only discrete and flags settings can refuse a value here. For example, 600 dpi is
            // refused when the scanner's resolutions stop at 300.
            if (!IsEnabledValue(setting, converted))
            {
                Log("Scan setting " + CanonicalName(id) + ": the scanner does not offer " + Format(converted));
                return;
            }
            // Setting the value lets the controller report the change, which reaches
            // ScanSettingsChanged through OnControllerChanged.
            setting.ValueObject = converted;
        }

        // ------------------------------------------------------------------ capabilities

        /// <summary>The capabilities of the reserved scanner, or null before one is reserved.</summary>
        public ScannerCapabilities Capabilities
        {
            get { return m_capabilities; }
        }

        /// <summary>Gives the settings what the reserved scanner offers.</summary>
        public void ApplyCapabilities(ScannerCapabilities capabilities)
        {
            m_capabilities = capabilities;
            // Passing null only forgets the scanner; the capable values and values applied before
            // stay as they are.
            if (capabilities == null)
                return;
            Color.CapableValues = capabilities.ColorModes;
            // The colour is kept if still offered. Otherwise Black is used, then the first mode
            // offered.
            Color.Value = Nearest(Color.EnabledValues, Color.Value, ColorMode.Black);
            Resolution.CapableValues = capabilities.Resolutions;
            // Resolution takes the closest number rather than a preferred default, so 200 dpi on a
            // scanner offering 150 and 300 becomes 150.
            Resolution.Value = NearestNumber(Resolution.EnabledValues, Resolution.Value);
            Feeder.CapableValues = capabilities.Feeders;
            // Setting Feeder may already run ApplyFeederCapabilities through OnControllerChanged.
            // The explicit call below covers a feeder that did not change, whose sides and papers
            // still need the new scanner's lists.
            Feeder.Value = Nearest(Feeder.EnabledValues, Feeder.Value, Galtarix.Eclipse.Toolkit.ScannerSetting.Feeder.Autofeed);
            ApplyFeederCapabilities();
        }

        /// <summary>Sides, papers and long paper of the chosen feeder.</summary>
        private void ApplyFeederCapabilities()
        {
            if (m_capabilities == null || m_applyingFeeder)
                return;
            // The guard is cleared in the finally block, so an exception thrown by the
            // capabilities does not block later feeder changes.
            m_applyingFeeder = true;
            try
            {
                Feeder feeder = Feeder.Value;
                // Sides and papers depend on the feeder, because a flatbed and a feeder can offer
                // different lists.
                Sides.CapableValues = m_capabilities.SidesFor(feeder);
                Sides.Value = Nearest(Sides.EnabledValues, Sides.Value, Galtarix.Eclipse.Toolkit.ScannerSetting.Sides.Single);

                // Each offered paper is rebuilt with Paper.Get from its size and orientation, the
                // way the defaults are made, so Nearest compares the current value against papers
                // built alike.
                PaperSetup.CapableValues = m_capabilities.PapersFor(feeder).Select(p => Paper.Get(p.Size, p.Orientation)).ToList();
                // An unsupported paper falls back to SheetSize, then to the first paper the feeder
                // offers.
                PaperSetup.Value = Nearest(PaperSetup.EnabledValues, PaperSetup.Value, Paper.SheetSize);

                bool longPaper = m_capabilities.LongPaperFor(feeder);
                // The disabled message names the feeder by its lower-cased display string; it is
                // empty when long paper is allowed.
                LongPaper.DisabledMessage = longPaper ? string.Empty : "The " + ToolkitManager.GetEnumString(feeder).ToLowerInvariant() + " takes no long paper.";
                // The value is cleared before the setting is disabled because ToScanParameters
                // reads LongPaper.Value whatever its enabled state.
                if (!longPaper)
                    LongPaper.Value = false;
                LongPaper.Enabled = longPaper;
            }
            finally
            {
                m_applyingFeeder = false;
            }
        }

        /// <summary>The scan's parameters from the settings.</summary>
        public ScanParameters ToScanParameters(bool scanOne)
        {
            // Paper size and orientation both come from the single PaperSetup value; scanOne is
            // the caller's choice between one sheet and the whole feeder.
            return new ScanParameters
            {
                Color = Color.Value,
                Dpi = Resolution.Value,
                Feeder = Feeder.Value,
                Sides = Sides.Value,
                Paper = PaperSetup.Value.Size,
                Orientation = PaperSetup.Value.Orientation,
                LongPaper = LongPaper.Value,
                ScanOne = scanOne,
            };
        }

        // ------------------------------------------------------------------ XML

        /// <summary>Reads settings saved by Save; throws when the file cannot be read (the console then starts anew).</summary>
        public static ScanSettings FromFile(string path)
        {
            XmlDocument document = new XmlDocument();
            document.Load(path);
            // Any other root element is rejected outright, as is an empty document.
            if (document.DocumentElement == null || document.DocumentElement.Name != "ScanSettings")
                throw new InvalidDataException(path + " holds no scan settings.");
            // A fresh instance supplies the defaults for ids the file lacks. Its events have no
            // subscribers yet, so loading notifies no one.
            ScanSettings settings = new ScanSettings();
            foreach (XmlElement element in document.DocumentElement.GetElementsByTagName("Setting"))
            {
                ScanSettingsId id;
                // Names are matched case-sensitively; an unknown id is skipped silently.
                // Enum.TryParse also accepts a numeric string.
                if (!System.Enum.TryParse(element.GetAttribute("Id"), false, out id))
                    continue;
                Setting setting = (Setting)settings.GetController(id);
                try
                {
                    // Values are written through ValueObject directly, bypassing SetSetting's
                    // checks on the Enabled flag, disabled settings and offered values.
                    // ApplyCapabilities later replaces values the scanner lacks.
                    setting.ValueObject = Convert(setting, element.GetAttribute("Value"));
                }
                catch (Exception ex)
                {
                    // A bad value loses only that setting, which keeps its default.
                    settings.Log("Saved scan setting " + element.GetAttribute("Id") + " skipped: " + ex.Message);
                }
            }
            return settings;
        }

        /// <summary>Writes every setting's value.</summary>
        public void Save(string path)
        {
            // GetFullPath gives a bare file name such as ScanSettings.xml a folder;
            // CreateDirectory does nothing when the folder exists.
            string folder = Path.GetDirectoryName(Path.GetFullPath(path));
            Directory.CreateDirectory(folder);
            XmlWriterSettings writerSettings = new XmlWriterSettings { Indent = true };
            using (XmlWriter writer = XmlWriter.Create(path, writerSettings))
            {
                writer.WriteStartElement("ScanSettings");
                foreach (ScanSettingsId id in m_ids)
                {
                    writer.WriteStartElement("Setting");
                    // Ids are saved under their first declared name, which FromFile parses back.
                    writer.WriteAttributeString("Id", CanonicalName(id));
                    // Format uses the invariant culture and enum names, so the file reads back the
                    // same under any regional settings.
                    writer.WriteAttributeString("Value", Format(m_settings[id].ValueObject));
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }

        // ------------------------------------------------------------------ helpers

        private T Add<T>(ScanSettingsId id, T setting, string description) where T : Setting
        {
            // The controller's name is the same canonical name Save writes and the logs show.
            setting.Name = CanonicalName(id);
            setting.Description = description;
            // Settings start with an empty reason; the constructor and ApplyFeederCapabilities
            // fill it where a setting is disabled.
            setting.DisabledMessage = string.Empty;
            m_settings[id] = setting;
            return setting;
        }

        private void OnControllerChanged(object sender, ChangedEventArgs e)
        {
            // The control key is the id given to AddControl in the constructor.
            ScanSettingsId id = (ScanSettingsId)e.Control;
            // Sides, paper and long paper are refitted before the Feeder event is raised, so their
            // change events reach subscribers first.
            if (id == ScanSettingsId.Feeder && e.Changes.ValueChanged)
                ApplyFeederCapabilities();
            Raise(id, e.Changes);
        }

        /// <summary>
        /// Raises one event per distinct id with the same change flags. It is used when the console
        /// must redraw every setting.
        /// </summary>
        private void RaiseAll(Changes changes)
        {
            foreach (ScanSettingsId id in m_ids)
                Raise(id, changes);
        }

        private void Raise(ScanSettingsId id, Changes changes)
        {
            // Copying the handler first means an unsubscribe between the null check and the call
            // cannot leave a null delegate.
            EventHandler<ScanSettingsChangedEventArgs> handler = ScanSettingsChanged;
            if (handler != null)
                handler(this, new ScanSettingsChangedEventArgs(id, m_settings[id], changes));
        }

        /// <summary>The first spelling of an id (the one this class saves).</summary>
        private static string CanonicalName(ScanSettingsId id)
        {
            // For a number with no name, the number is written in invariant digits. Otherwise the
            // first literal field holding that number is used.
            return System.Enum.GetName(typeof(ScanSettingsId), id) == null ? ((int)id).ToString(CultureInfo.InvariantCulture)
                : typeof(ScanSettingsId).GetFields().Where(f => f.IsLiteral && (int)f.GetValue(null) == (int)id)
                      .Select(f => f.Name).First();
        }

        private static object Convert(Setting setting, object value)
        {
            // A Paper passes through unchanged; anything else goes through its text to
            // Paper.Parse, including null.
            if (setting.ValueType == typeof(Paper))
            {
                if (value is Paper)
                    return value;
                return Paper.Parse(value == null ? null : value.ToString());
            }
            if (setting.ValueType == typeof(string))
                return value == null ? string.Empty : value.ToString();
            return Setting.Convert(value, setting.ValueType);
        }

        private static string Format(object value)
        {
            if (value == null)
                return string.Empty;
            // Enums go through FirstName, so an aliased value always prints under one spelling.
            if (value is System.Enum)
                return FirstName((System.Enum)value);
            // Numbers use the invariant culture, so 1.5 is never written as 1,5.
            if (value is IFormattable)
                return ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
            return value.ToString();
        }

        /// <summary>The first declared name of an enum value (its aliases come after it); flags joined by ", ".</summary>
        private static string FirstName(System.Enum value)
        {
            Type type = value.GetType();
            foreach (System.Reflection.FieldInfo field in type.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
                if (value.Equals(field.GetValue(null)))
                    return field.Name;
            // An unnamed flags value is split into single bits. For example, Aztec | Qr with no
            // field of their own becomes "Aztec, Qr", each bit named through FirstName.
            if (type.IsDefined(typeof(FlagsAttribute), false))
            {
                ulong bits = System.Convert.ToUInt64(value, CultureInfo.InvariantCulture);
                List<string> names = new List<string>();
                for (int i = 0; i < 64; i++)
                    if ((bits & (1UL << i)) != 0)
                        names.Add(FirstName((System.Enum)System.Enum.ToObject(type, 1UL << i)));
                return string.Join(", ", names);
            }
            // An unnamed value of an enum without flags is written as its number.
            return System.Convert.ToInt64(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>Whether a discrete or flags setting offers the value now (other kinds: always).</summary>
        private static bool IsEnabledValue(Setting setting, object value)
        {
            // The method is looked up by name because the settings differ in value type. Settings
            // without ValueEnabled accept any value that converts.
            System.Reflection.MethodInfo valueEnabled = setting.GetType().GetMethod("ValueEnabled");
            if (valueEnabled == null)
                return true;
            return (bool)valueEnabled.Invoke(setting, new[] { value });
        }

        private static T Nearest<T>(IList<T> values, T current, T preferred)
        {
            // The current value is kept if offered, else the preferred one, else the first
            // offered. With Grayscale and Color offered, a current and preferred Black gives
            // Grayscale. An empty list keeps the current value.
            if (values.Contains(current))
                return current;
            if (values.Contains(preferred))
                return preferred;
            return values.Count > 0 ? values[0] : current;
        }

        private static int NearestNumber(IList<int> values, int current)
        {
            // An empty list keeps the current value rather than failing in First.
            if (values.Count == 0 || values.Contains(current))
                return current;
            // The closest value wins and ties go to the lower value. With 100 and 300 offered, 200
            // gives 100.
            return values.OrderBy(v => Math.Abs(v - current)).ThenBy(v => v).First();
        }

        private void Log(string message)
        {
            // Every refusal and skipped value in this class is logged at Info level.
            LogManager.GetInstance().Log(this, message, LogLevel.Info);
        }
    }
}
