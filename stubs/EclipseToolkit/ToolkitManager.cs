// Stand-in for the Eclipse scanning toolkit that hosts VRS: the settings objects the engine
// hands to the product, the engine's own actions (reported on its standard output), the ad hoc
// image folder and profile the scan console gives it, display names of the toolkit's enums, the
// scan error arguments and the path helper.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Galtarix.Eclipse.Toolkit
{
    /// <summary>The VRS engine's settings.</summary>
    public class CondorSettings
    {
    }

    /// <summary>The engine's exception (trap) settings.</summary>
    public class TrapSettings
    {
    }

    public static class ToolkitManager
    {
        private static readonly CondorSettings s_condorSettings = new CondorSettings();
        private static readonly TrapSettings s_trapSettings = new TrapSettings();

        public static CondorSettings CondorSettings { get { return s_condorSettings; } }

        public static TrapSettings TrapSettings { get { return s_trapSettings; } }

        /// <summary>The folder where the engine keeps the images of ad hoc (console) scans.</summary>
        public static string AdhocImageFolder { get; set; }

        /// <summary>The VRS profile the engine uses for ad hoc (console) scans.</summary>
        public static string CurrentAdhocProfile { get; set; }

        /// <summary>The engine shows its preview window of the current page.</summary>
        public static void ShowPreview()
        {
            Console.WriteLine("{0:HH:mm:ss} VRS preview shown", DateTime.Now);
        }

        /// <summary>
        /// The display name of an enum value: the [Description] of the member with that value when
        /// one has it, otherwise the member's name in words ("Rotate_Plus90andAdjust" gives
        /// "Rotate plus 90 and adjust"). A combination of [Flags] is its flags' names joined by ", ";
        /// a value with no member is its number.
        /// </summary>
        public static string GetEnumString(Enum value)
        {
            if (value == null)
                return string.Empty;
            Type type = value.GetType();
            string single = SingleName(type, value);
            if (single != null)
                return single;
            if (type.IsDefined(typeof(FlagsAttribute), false))
            {
                ulong bits = Convert.ToUInt64(value, CultureInfo.InvariantCulture);
                var parts = Enumerable.Range(0, 64).Select(i => 1UL << i).Where(bit => (bits & bit) != 0)
                    .Select(bit => SingleName(type, (Enum)Enum.ToObject(type, bit))).ToList();
                if (parts.All(p => p != null))
                    return string.Join(", ", parts);
            }
            return Convert.ToInt64(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        private static string SingleName(Type type, Enum value)
        {
            FieldInfo[] members = type.GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => value.Equals(f.GetValue(null))).ToArray();
            if (members.Length == 0)
                return null;
            foreach (FieldInfo member in members)
            {
                var description = (DescriptionAttribute)Attribute.GetCustomAttribute(member, typeof(DescriptionAttribute));
                if (description != null)
                    return description.Description;
            }
            return InWords(members[0].Name);
        }

        /// <summary>Splits a member name into words at '_', case changes and digits.</summary>
        private static string InWords(string name)
        {
            var text = new StringBuilder();
            for (int i = 0; i < name.Length; i++)
            {
                char c = name[i], previous = i > 0 ? name[i - 1] : '_';
                if (c == '_')
                {
                    text.Append(' ');
                    continue;
                }
                bool boundary = (char.IsUpper(c) && char.IsLower(previous))
                    || (char.IsDigit(c) && char.IsLower(previous))   // "Minus90" but not "A4"
                    || (char.IsLetter(c) && char.IsDigit(previous));
                if (boundary)
                    text.Append(' ');
                text.Append(c);
            }
            string[] words = text.ToString().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 1; i < words.Length; i++)
                if (words[i].Skip(1).All(ch => !char.IsUpper(ch)))   // "Adjust" -> "adjust", "PDF" stays
                    words[i] = words[i].ToLowerInvariant();
            return string.Join(" ", words);
        }
    }

    /// <summary>A scanner's error, as the device reports it: its kerr code and its message.</summary>
    public class ScanErrorArgs : EventArgs
    {
        public ScanErrorArgs(int kerrCode, string message)
        {
            KerrCode = kerrCode;
            Message = message ?? string.Empty;
        }

        public int KerrCode { get; private set; }

        public string Message { get; private set; }

        public override string ToString()
        {
            return KerrCode.ToString(CultureInfo.InvariantCulture) + " - " + Message;
        }
    }

    public static class Utils
    {
        /// <summary>The long form of a path. Linux has no 8.3 short names: the path itself.</summary>
        public static string ToLongPathName(string path)
        {
            return path;
        }
    }
}
