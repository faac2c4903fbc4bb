using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Galtarix.VRS.UI.Common.Utilities
{
    /// <summary>Something that acts on keyboard actions: the main window ("Global") and the viewers ("SIV", "Thumbnail").</summary>
    public interface IKeyboardActor
    {
        /// <summary>The actor's name in the key mapping.</summary>
        string GetActorName();

        /// <summary>Acts on the action; true when the key is used up.</summary>
        bool HandleKeyboardAction(KeyboardAction action);
    }

    /// <summary>The actions keys can be mapped to.</summary>
    public enum KeyboardAction
    {
        None,
        ScanOne,
        ScanAll,
        EscapeCommand,
        Home_File_SaveAll,
        Home_ImageQuality_VRSSettings,
        Settings_ColorMode_BW,
        Settings_ColorMode_Color,
        Settings_ColorMode_GrayScale,
        Settings_Feeder_ADF,
        Settings_Feeder_Flatbed,
        Settings_Sides_BothSides,
        Settings_Sides_OneSide,
        Menu_Exit,
        Delete,
        PageFit,
        VerticalFit,
        HorizontalFit,
        FulSize,
        Pan,
        ZoomOnRectangle,
        SingleImageView,
        ThumbnailView,
        ZoomIn,
        ZoomOut,
        GotoBeginOfDocument,
        GotoEndOfDocument,
        GotoNextPage,
        GotoPreviousPage,
        Resources_Support_Help
    }

    /// <summary>
    /// The keyboard shortcuts of the scan console. The mapping (Load) has one line per actor and
    /// action: <c>Actor|KeyboardAction|Keys[;Keys...]</c>, the keys in the form System.Enum.Parse reads
    /// (e.g. <c>Control, Add</c>); blank lines and lines starting with '#' are skipped, a line that
    /// does not parse is logged and skipped.
    /// Keys of the "Global" actor that GetRibbonShortcutKey has given to a ribbon or status bar
    /// item are the item's shortcut: ProcessCmdKeys leaves them to the item, and it leaves the
    /// help action to the system's help key (HelpRequested).
    /// </summary>
    public class ShortcutKeysManager
    {
        public const string GlobalActorName = "Global";

        private static ShortcutKeysManager s_instance;

        private readonly Dictionary<string, Dictionary<KeyboardAction, List<Keys>>> m_mapping =
            new Dictionary<string, Dictionary<KeyboardAction, List<Keys>>>(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<KeyboardAction> m_itemActions = new HashSet<KeyboardAction>();

        public static ShortcutKeysManager GetInstance()
        {
            return s_instance ?? (s_instance = new ShortcutKeysManager());
        }

        /// <summary>Replaces the mapping with the one read.</summary>
        public void Load(TextReader reader)
        {
            m_mapping.Clear();
            m_itemActions.Clear();
            string line;
            int number = 0;
            while ((line = reader.ReadLine()) != null)
            {
                number++;
                string text = line.Trim();
                if (text.Length == 0 || text.StartsWith("#", StringComparison.Ordinal))
                    continue;
                string[] fields = text.Split('|');
                KeyboardAction action;
                if (fields.Length != 3 || fields[0].Trim().Length == 0 ||
                    !System.Enum.TryParse(fields[1].Trim(), false, out action))
                {
                    LogManager.GetInstance().Log(this, string.Format(CultureInfo.InvariantCulture,
                        "Key mapping line {0} skipped: {1}", number, text), LogLevel.Error);
                    continue;
                }
                List<Keys> keys = new List<Keys>();
                foreach (string keyText in fields[2].Split(';'))
                {
                    try
                    {
                        Keys key = (Keys)System.Enum.Parse(typeof(Keys), keyText.Trim(), true);
                        if (key != Keys.None)
                            keys.Add(key);
                    }
                    catch (ArgumentException)
                    {
                        LogManager.GetInstance().Log(this, string.Format(CultureInfo.InvariantCulture,
                            "Key mapping line {0}: no key {1}", number, keyText.Trim()), LogLevel.Error);
                    }
                }
                if (keys.Count == 0)
                    continue;
                Dictionary<KeyboardAction, List<Keys>> actions;
                string actor = fields[0].Trim();
                if (!m_mapping.TryGetValue(actor, out actions))
                    m_mapping[actor] = actions = new Dictionary<KeyboardAction, List<Keys>>();
                List<Keys> existing;
                if (actions.TryGetValue(action, out existing))
                    existing.AddRange(keys.Where(k => !existing.Contains(k)));
                else
                    actions[action] = keys;
            }
        }

        /// <summary>
        /// The first key of a Global action, for the ribbon or status bar item that carries the
        /// action (Keys.None when it has no key); from then on the item handles that key.
        /// </summary>
        public Keys GetRibbonShortcutKey(KeyboardAction action)
        {
            List<Keys> keys = KeysOf(GlobalActorName, action);
            if (keys.Count == 0)
                return Keys.None;
            m_itemActions.Add(action);
            return keys[0];
        }

        /// <summary>Every key of the actor's action, first the main one; { Keys.None } when it has none.</summary>
        public Keys[] GetShortcutKeyOf(IKeyboardActor actor, KeyboardAction action)
        {
            List<Keys> keys = KeysOf(actor == null ? GlobalActorName : actor.GetActorName(), action);
            return keys.Count == 0 ? new[] { Keys.None } : keys.ToArray();
        }

        /// <summary>The action of a key for the actor; KeyboardAction.None when the key has none.</summary>
        public KeyboardAction GetAction(string actorName, Keys key)
        {
            Dictionary<KeyboardAction, List<Keys>> actions;
            if (key == Keys.None || actorName == null || !m_mapping.TryGetValue(actorName, out actions))
                return KeyboardAction.None;
            foreach (KeyValuePair<KeyboardAction, List<Keys>> entry in actions)
                if (entry.Value.Contains(key))
                    return entry.Key;
            return KeyboardAction.None;
        }

        /// <summary>
        /// Gives the actor the action of the key (see the class notes for the keys it leaves);
        /// true when the actor used the key up.
        /// </summary>
        public bool ProcessCmdKeys(IKeyboardActor actor, Keys keyData)
        {
            if (actor == null)
                return false;
            string actorName = actor.GetActorName();
            KeyboardAction action = GetAction(actorName, keyData);
            if (action == KeyboardAction.None)
                return false;
            if (string.Equals(actorName, GlobalActorName, StringComparison.OrdinalIgnoreCase) &&
                (m_itemActions.Contains(action) || action == KeyboardAction.Resources_Support_Help))
                return false;
            return actor.HandleKeyboardAction(action);
        }

        private List<Keys> KeysOf(string actorName, KeyboardAction action)
        {
            Dictionary<KeyboardAction, List<Keys>> actions;
            List<Keys> keys;
            if (actorName != null && m_mapping.TryGetValue(actorName, out actions) && actions.TryGetValue(action, out keys))
                return keys;
            return new List<Keys>();
        }
    }
}
