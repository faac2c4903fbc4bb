// Stand-in for the Eclipse toolkit's controllers model: the engine's settings and commands as
// objects that tell their user interfaces about changes. Each control a user interface registers
// with AddControl is told of every real change (value, enabled state, capable values), with the
// control's own id; setting a value to the one it has changes nothing and tells nobody.
using System;
using System.Collections;
using System.Collections.Generic;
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

        public void AddControl(object control, EventHandler<ChangedEventArgs> handler)
        {
            m_controls.Add(new KeyValuePair<object, EventHandler<ChangedEventArgs>>(control, handler));
        }

        public bool Enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value)
                    return;
                m_enabled = value;
                OnChanged(new Changes { EnabledChanged = true });
            }
        }

        public string Description { get; set; }

        public string DisabledMessage { get; set; }

        /// <summary>Tells every registered control of the changes.</summary>
        protected void OnChanged(Changes changes)
        {
            foreach (KeyValuePair<object, EventHandler<ChangedEventArgs>> control in m_controls.ToList())
                control.Value(this, new ChangedEventArgs(control.Key, this, changes));
        }

        /// <summary>Tells every registered control of the whole state, as for a first display.</summary>
        public void Refresh()
        {
            OnChanged(new Changes { ValueChanged = true, EnabledChanged = true, CapableChanged = true });
        }
    }

    public class Setting<T> : Controller
    {
        private T m_value;

        public T Value
        {
            get { return m_value; }
            set
            {
                if (SameValue(m_value, value))
                    return;
                m_value = value;
                OnChanged(new Changes { ValueChanged = true });
            }
        }

        /// <summary>Lists are the same when they hold the same items in the same order.</summary>
        private static bool SameValue(T a, T b)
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

    /// <summary>A setting that takes one of a set of values; the capable ones are those the device offers.</summary>
    public class DiscreteSetting<T> : Setting<T>
    {
        private List<T> m_capableValues = new List<T>();

        public IEnumerable<T> CapableValues
        {
            get { return m_capableValues; }
            set
            {
                List<T> values = value.ToList();
                if (values.SequenceEqual(m_capableValues))
                    return;
                m_capableValues = values;
                OnChanged(new Changes { CapableChanged = true });
            }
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
