using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace TestSupport
{
    /// <summary>
    /// Drives the forms that open on this thread while Run runs its action. A form with a script
    /// queued for its type runs the next script (posted to its message loop, so that dialogs the
    /// script opens are driven too); a message box is recorded and answered by Answer; any other
    /// modal dialog is recorded and cancelled, any other window recorded and left open. The first exception a script
    /// throws closes every dialog and is thrown again by Run.
    /// </summary>
    public sealed class ModalDialogs
    {
        public readonly List<string> Messages = new List<string>();
        public readonly List<string> Captions = new List<string>();
        public Func<string, DialogResult> Answer = text => DialogResult.OK;
        private readonly Dictionary<Type, Queue<Action<Form>>> m_scripts = new Dictionary<Type, Queue<Action<Form>>>();
        private readonly HashSet<Form> m_seen = new HashSet<Form>();
        private readonly Timer m_timer = new Timer();
        private Exception m_failure;

        public ModalDialogs()
        {
            m_timer.Interval = 100;
            m_timer.Tick += delegate { Drive(); };
        }

        /// <summary>Queues a script for the next modal form of type T.</summary>
        public ModalDialogs On<T>(Action<T> script) where T : Form
        {
            if (!m_scripts.ContainsKey(typeof(T)))
                m_scripts[typeof(T)] = new Queue<Action<Form>>();
            m_scripts[typeof(T)].Enqueue(f => script((T)f));
            return this;
        }

        public string LastMessage { get { return Messages.Count > 0 ? Messages[Messages.Count - 1] : null; } }

        private static string MessageText(Form form)
        {
            FieldInfo field = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return field != null ? (string)field.GetValue(form) : null;
        }

        private void Drive()
        {
            // The newest form first: a box that a window opens while loading is answered before
            // the window's own script runs.
            List<Form> forms = OpenForms();
            forms.Reverse();
            foreach (Form form in forms)
            {
                if (!form.Visible || m_seen.Contains(form))
                    continue;
                m_seen.Add(form);
                string text = MessageText(form);
                Queue<Action<Form>> scripts;
                if (text != null)
                {
                    Messages.Add(text);
                    Captions.Add(form.Text);
                    form.DialogResult = m_failure == null ? Answer(text) : DialogResult.Cancel;
                }
                else if (m_failure == null && m_scripts.TryGetValue(form.GetType(), out scripts) && scripts.Count > 0)
                {
                    Action<Form> script = scripts.Dequeue();
                    form.BeginInvoke((MethodInvoker)delegate { Run(script, form); });
                }
                else
                {
                    Captions.Add(form.Text);
                    if (!form.Modal)
                        continue;
                    form.DialogResult = DialogResult.Cancel;
                }
                return;
            }
        }

        private void Run(Action<Form> script, Form form)
        {
            try
            {
                script(form);
            }
            catch (Exception e)
            {
                if (m_failure == null)
                    m_failure = e;
                List<Form> forms = OpenForms();
                forms.Reverse();
                foreach (Form open in forms)
                    open.Close();
            }
        }

        private static List<Form> OpenForms()
        {
            List<Form> forms = new List<Form>();
            foreach (Form form in Application.OpenForms)
                forms.Add(form);
            return forms;
        }

        public void Run(Action action)
        {
            m_timer.Start();
            try
            {
                action();
            }
            finally
            {
                m_timer.Stop();
            }
            if (m_failure != null)
                throw new Exception("A dialog script failed: " + m_failure.Message, m_failure);
        }
    }

    /// <summary>Reaches the private parts of the forms under test.</summary>
    public static class Ui
    {
        public static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public static object Call(object owner, string method, params object[] args)
        {
            return owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);
        }

        /// <summary>A user's click: the control's own OnClick (a check box toggles).</summary>
        public static void Click(Control control)
        {
            Call(control, "OnClick", EventArgs.Empty);
        }

        public static void Click(object owner, string button)
        {
            Click(Get<Control>(owner, button));
        }
    }
}
