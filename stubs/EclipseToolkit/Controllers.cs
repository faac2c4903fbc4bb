// Stand-in for the Eclipse toolkit's controllers model: the engine's settings and commands as
// objects that tell their user interfaces about changes. Each control a user interface registers
// with AddControl is told of every real change (value, enabled state, capable or enabled values),
// with the control's own id; setting a value to the one it has changes nothing and tells nobody.
//
// Kinds (callers: the tray, the scan console and its ScanSettings):
//   Controller          Name, Description, Enabled, DisabledMessage
//   Setting             a controller with a value: ValueObject (object, converted on set), ValueType
//   Setting<T>          Value of type T
//   ToggleSetting       Setting<bool>
//   DiscreteSetting<T>  one of a set of values: CapableValues (what the device offers) and
//                       EnabledValues (the capable values allowed now; the rest are disabled,
//                       each with a message); per-value tooltips
//   FlagsSetting<T>     a [Flags] enum: CapableValues is a mask; flags can be disabled with a message
//   RangeSetting        Setting<int> kept inside Range (Min..Max)
//   ButtonController    a command: Push runs its action
// Notifications: ValueChanged, EnabledChanged, CapableChanged (capable or enabled values, the
// disabled messages, or the range changed). They are raised on the thread that made the change,
// after the controller's state is updated, and never while a lock is held.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Galtarix.Eclipse.Toolkit.Controllers
{
    /// <summary>What changed in a controller.</summary>
    public class Changes
    {
        public bool ValueChanged { get; set; }
        public bool EnabledChanged { get; set; }
        public bool CapableChanged { get; set; }
    }

    public class ChangedEventArgs : EventArgs
    {
        public ChangedEventArgs(object control, Controller controller, Changes changes)
        {
            Control = control;
            Controller = controller;
            Changes = changes;
        }

        /// <summary>The id the control was registered with.</summary>
        public object Control { get; private set; }

        public Controller Controller { get; private set; }

        public Changes Changes { get; private set; }
    }

    public class Controller
    {
        private readonly List<KeyValuePair<object, EventHandler<ChangedEventArgs>>> m_controls =
            new List<KeyValuePair<object, EventHandler<ChangedEventArgs>>>();
        private bool m_enabled = true;

        /// <summary>Guards the state of this controller (not held while controls are told).</summary>
        protected readonly object SyncRoot = new object();

        public void AddControl(object control, EventHandler<ChangedEventArgs> handler)
        {
            lock (m_controls)
                m_controls.Add(new KeyValuePair<object, EventHandler<ChangedEventArgs>>(control, handler));
        }

        /// <summary>Removes every registration of the control.</summary>
        public void RemoveControl(object control)
        {
            lock (m_controls)
                m_controls.RemoveAll(c => Equals(c.Key, control));
        }

        /// <summary>The controller's name (the setting's id), as its owner gives it.</summary>
        public string Name { get; set; }

        public bool Enabled
        {
            get { return m_enabled; }
            set
            {
                lock (SyncRoot)
                {
                    if (m_enabled == value)
                        return;
                    m_enabled = value;
                }
                OnChanged(new Changes { EnabledChanged = true });
            }
        }

        public string Description { get; set; }

        /// <summary>Why the controller is disabled (shown while it is).</summary>
        public string DisabledMessage { get; set; }

        /// <summary>Tells every registered control of the changes.</summary>
        protected void OnChanged(Changes changes)
        {
            List<KeyValuePair<object, EventHandler<ChangedEventArgs>>> controls;
            lock (m_controls)
                controls = m_controls.ToList();
            foreach (KeyValuePair<object, EventHandler<ChangedEventArgs>> control in controls)
                control.Value(this, new ChangedEventArgs(control.Key, this, changes));
        }

        /// <summary>Tells every registered control of the whole state, as for a first display.</summary>
        public void Refresh()
        {
            OnChanged(new Changes { ValueChanged = true, EnabledChanged = true, CapableChanged = true });
        }

        public override string ToString()
        {
            return Name ?? GetType().Name;
        }
    }

    /// <summary>A controller with a value, whatever its type.</summary>
    public abstract class Setting : Controller
    {
        /// <summary>The value as an object; a value set is converted to ValueType (see Convert).</summary>
        public abstract object ValueObject { get; set; }

        public abstract Type ValueType { get; }

        /// <summary>The message for a value the device does not offer.</summary>
        public const string NotCapableMessage = "Not supported by the scanner.";

        /// <summary>The message for a value disabled through EnabledValues without its own message.</summary>
        public const string NotAllowedMessage = "Not available with the current settings.";

        /// <summary>
        /// Converts value to type: a value of that type as it is; enums from their name (any alias,
        /// any case) or number; bool from "1"/"0"/"true"/"false" or a number; anything else through
        /// IConvertible (invariant culture), e.g. a decimal or a string to int. null gives the
        /// default of a reference or nullable type. Throws ArgumentException when it cannot.
        /// </summary>
        public static object Convert(object value, Type type)
        {
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null)
            {
                if (!type.IsValueType || target != type)
                    return null;
                throw new ArgumentNullException("value", "A " + type.Name + " setting cannot take null.");
            }
            if (type.IsInstanceOfType(value))
                return value;
            try
            {
                if (target.IsEnum)
                {
                    string text = value as string;
                    if (text != null)
                        return Enum.Parse(target, text.Trim(), true);
                    return Enum.ToObject(target, System.Convert.ToInt64(value, CultureInfo.InvariantCulture));
                }
                if (target == typeof(bool))
                {
                    string text = value as string;
                    if (text != null)
                    {
                        text = text.Trim();
                        if (text == "1") return true;
                        if (text == "0") return false;
                        return bool.Parse(text);
                    }
                    return System.Convert.ToInt64(value, CultureInfo.InvariantCulture) != 0;
                }
                return System.Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
            }
            catch (Exception e)
            {
                if (e is ArgumentException)
                    throw;
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture,
                    "Cannot convert {0} ({1}) to {2}.", value, value.GetType().Name, type.Name), "value", e);
            }
        }
    }

    public class Setting<T> : Setting
    {
        private T m_value;

        public T Value
        {
            get { return m_value; }
            set
            {
                bool changed;
                lock (SyncRoot)
                    changed = StoreValue(value);
                if (changed)
                    OnChanged(new Changes { ValueChanged = true });
            }
        }

        /// <summary>Stores a value without telling anyone (call under SyncRoot); true when it changed.</summary>
        protected bool StoreValue(T value)
        {
            value = Coerce(value);
            if (SameValue(m_value, value))
                return false;
            m_value = value;
            return true;
        }

        public override object ValueObject
        {
            get { return Value; }
            set { Value = (T)Convert(value, typeof(T)); }
        }

        public override Type ValueType
        {
            get { return typeof(T); }
        }

        /// <summary>Lets a kind of setting adjust a value before it is stored (called under SyncRoot).</summary>
        protected virtual T Coerce(T value)
        {
            return value;
        }

        /// <summary>Lists are the same when they hold the same items in the same order.</summary>
        protected static bool SameValue(T a, T b)
        {
            IEnumerable listA = a as IEnumerable, listB = b as IEnumerable;
            if (listA != null && listB != null && !(a is string))
                return listA.Cast<object>().SequenceEqual(listB.Cast<object>());
            return EqualityComparer<T>.Default.Equals(a, b);
        }
    }

    public class ToggleSetting : Setting<bool>
    {
    }

    /// <summary>
    /// A setting that takes one of a set of values. CapableValues are the values the device offers;
    /// EnabledValues are the capable values allowed now (all of them until some are disabled).
    /// The value itself is not changed when it stops being enabled: the owner decides.
    /// </summary>
    public class DiscreteSetting<T> : Setting<T>
    {
        private List<T> m_capableValues = new List<T>();
        private readonly Dictionary<T, string> m_disabled = new Dictionary<T, string>();
        private readonly Dictionary<T, string> m_tooltips = new Dictionary<T, string>();
        private List<T> m_enabledValues;   // cached; rebuilt when capable or disabled values change

        public IEnumerable<T> CapableValues
        {
            get { lock (SyncRoot) return m_capableValues.ToList(); }
            set
            {
                List<T> values = (value ?? Enumerable.Empty<T>()).Distinct().ToList();
                lock (SyncRoot)
                {
                    if (values.SequenceEqual(m_capableValues))
                        return;
                    m_capableValues = values;
                    m_enabledValues = null;
                }
                OnChanged(new Changes { CapableChanged = true });
            }
        }

        /// <summary>
        /// The capable values that are not disabled, in capable order. The getter returns the same
        /// list until the capable or disabled values change, so a caller may sort it in place.
        /// Setting it enables the given values and disables every other capable value (with
        /// NotAllowedMessage unless it already has a message); values that are not capable are ignored.
        /// </summary>
        public List<T> EnabledValues
        {
            get
            {
                lock (SyncRoot)
                {
                    if (m_enabledValues == null)
                        m_enabledValues = m_capableValues.Where(v => !m_disabled.ContainsKey(v)).ToList();
                    return m_enabledValues;
                }
            }
            set
            {
                HashSet<T> allowed = new HashSet<T>(value ?? Enumerable.Empty<T>());
                bool changed = false;
                lock (SyncRoot)
                {
                    foreach (T v in m_capableValues)
                    {
                        if (allowed.Contains(v))
                            changed |= m_disabled.Remove(v);
                        else if (!m_disabled.ContainsKey(v))
                        {
                            m_disabled[v] = NotAllowedMessage;
                            changed = true;
                        }
                    }
                    if (changed)
                        m_enabledValues = null;
                }
                if (changed)
                    OnChanged(new Changes { CapableChanged = true });
            }
        }

        /// <summary>Disables one value with the reason to show (a change only if it differs).</summary>
        public void DisableValue(T value, string message)
        {
            message = message ?? string.Empty;
            lock (SyncRoot)
            {
                string old;
                if (m_disabled.TryGetValue(value, out old) && old == message)
                    return;
                m_disabled[value] = message;
                m_enabledValues = null;
            }
            OnChanged(new Changes { CapableChanged = true });
        }

        /// <summary>Enables a value that was disabled (it still has to be capable).</summary>
        public void EnableValue(T value)
        {
            lock (SyncRoot)
            {
                if (!m_disabled.Remove(value))
                    return;
                m_enabledValues = null;
            }
            OnChanged(new Changes { CapableChanged = true });
        }

        /// <summary>Whether the user can choose the value now: the setting is enabled and the value is enabled.</summary>
        public bool ValueEnabled(T value)
        {
            lock (SyncRoot)
                return Enabled && m_capableValues.Contains(value) && !m_disabled.ContainsKey(value);
        }

        /// <summary>Why the value cannot be chosen; "" when it can.</summary>
        public string ValueDisabledMessage(T value)
        {
            lock (SyncRoot)
            {
                string message;
                if (!m_capableValues.Contains(value))
                    return NotCapableMessage;
                if (m_disabled.TryGetValue(value, out message))
                    return message;
                if (!Enabled)
                    return DisabledMessage ?? string.Empty;
                return string.Empty;
            }
        }

        /// <summary>Sets the tooltip of one value (display text only: no notification).</summary>
        public void SetValueTooltip(T value, string tooltip)
        {
            lock (SyncRoot)
                m_tooltips[value] = tooltip ?? string.Empty;
        }

        /// <summary>The tooltip set for the value; "" when none was set.</summary>
        public string ValueTooltip(T value)
        {
            lock (SyncRoot)
            {
                string tooltip;
                return m_tooltips.TryGetValue(value, out tooltip) ? tooltip : string.Empty;
            }
        }
    }

    /// <summary>
    /// A setting over a [Flags] enum. CapableValues is the mask of the flags the device offers
    /// (all flags of T until set); single flags can be disabled with a message.
    /// </summary>
    public class FlagsSetting<T> : Setting<T> where T : struct, Enum
    {
        private ulong m_capable = AllBits();
        private readonly Dictionary<ulong, string> m_disabled = new Dictionary<ulong, string>();

        private static ulong Bits(T value)
        {
            return System.Convert.ToUInt64(value, CultureInfo.InvariantCulture);
        }

        private static ulong AllBits()
        {
            return Enum.GetValues(typeof(T)).Cast<T>().Aggregate(0UL, (all, v) => all | Bits(v));
        }

        public T CapableValues
        {
            get { lock (SyncRoot) return (T)Enum.ToObject(typeof(T), m_capable); }
            set
            {
                lock (SyncRoot)
                {
                    if (m_capable == Bits(value))
                        return;
                    m_capable = Bits(value);
                }
                OnChanged(new Changes { CapableChanged = true });
            }
        }

        /// <summary>The capable flags that are not disabled.</summary>
        public T EnabledValues
        {
            get
            {
                lock (SyncRoot)
                {
                    ulong disabled = m_disabled.Keys.Aggregate(0UL, (all, v) => all | v);
                    return (T)Enum.ToObject(typeof(T), m_capable & ~disabled);
                }
            }
        }

        /// <summary>Disables the flag (or each flag of a combination) with the reason to show.</summary>
        public void DisableValue(T flags, string message)
        {
            message = message ?? string.Empty;
            bool changed = false;
            lock (SyncRoot)
            {
                foreach (ulong bit in SingleBits(Bits(flags)))
                {
                    string old;
                    if (m_disabled.TryGetValue(bit, out old) && old == message)
                        continue;
                    m_disabled[bit] = message;
                    changed = true;
                }
            }
            if (changed)
                OnChanged(new Changes { CapableChanged = true });
        }

        public void EnableValue(T flags)
        {
            bool changed = false;
            lock (SyncRoot)
                foreach (ulong bit in SingleBits(Bits(flags)))
                    changed |= m_disabled.Remove(bit);
            if (changed)
                OnChanged(new Changes { CapableChanged = true });
        }

        /// <summary>Whether every flag of the value can be chosen now (None: whether the setting is enabled).</summary>
        public bool ValueEnabled(T flags)
        {
            lock (SyncRoot)
            {
                ulong bits = Bits(flags);
                return Enabled && (m_capable & bits) == bits && !SingleBits(bits).Any(m_disabled.ContainsKey);
            }
        }

        /// <summary>Why a flag of the value cannot be chosen; "" when all can.</summary>
        public string ValueDisabledMessage(T flags)
        {
            lock (SyncRoot)
            {
                ulong bits = Bits(flags);
                if ((m_capable & bits) != bits)
                    return NotCapableMessage;
                foreach (ulong bit in SingleBits(bits))
                {
                    string message;
                    if (m_disabled.TryGetValue(bit, out message))
                        return message;
                }
                return Enabled ? string.Empty : DisabledMessage ?? string.Empty;
            }
        }

        private static IEnumerable<ulong> SingleBits(ulong bits)
        {
            for (int i = 0; i < 64; i++)
                if ((bits & (1UL << i)) != 0)
                    yield return 1UL << i;
        }
    }

    /// <summary>The bounds of a RangeSetting, both included.</summary>
    public sealed class SettingRange : IEquatable<SettingRange>
    {
        public SettingRange(int min, int max)
        {
            if (max < min)
                throw new ArgumentException("The range's maximum is below its minimum.");
            Min = min;
            Max = max;
        }

        public int Min { get; private set; }

        public int Max { get; private set; }

        public bool Equals(SettingRange other)
        {
            return other != null && other.Min == Min && other.Max == Max;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as SettingRange);
        }

        public override int GetHashCode()
        {
            return Min * 397 ^ Max;
        }

        public override string ToString()
        {
            return Min + ".." + Max;
        }
    }

    /// <summary>A whole number inside Range: a value set outside it is clamped to it.</summary>
    public class RangeSetting : Setting<int>
    {
        private SettingRange m_range = new SettingRange(int.MinValue, int.MaxValue);

        public RangeSetting()
        {
        }

        public RangeSetting(int min, int max)
        {
            m_range = new SettingRange(min, max);
            StoreValue(min);
        }

        /// <summary>The bounds; a new range clamps the value too (CapableChanged, and ValueChanged if it moved).</summary>
        public SettingRange Range
        {
            get { lock (SyncRoot) return m_range; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                bool moved;
                lock (SyncRoot)
                {
                    if (m_range.Equals(value))
                        return;
                    m_range = value;
                    moved = StoreValue(Value);   // clamps the value into the new range
                }
                OnChanged(new Changes { CapableChanged = true, ValueChanged = moved });
            }
        }

        protected override int Coerce(int value)
        {
            return Math.Max(m_range.Min, Math.Min(m_range.Max, value));
        }
    }

    /// <summary>A command: Push runs its action.</summary>
    public class ButtonController : Controller
    {
        private readonly Action m_action;

        public ButtonController(Action action)
        {
            m_action = action;
        }

        public void Push()
        {
            if (Enabled)
                m_action();
        }
    }
}
