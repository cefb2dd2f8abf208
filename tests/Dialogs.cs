using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace ValtaVex.Tests
{
    /// <summary>
    /// Answers the message boxes that the program shows while a test runs on this thread, and
    /// keeps their texts. Mono's MessageBox is a form of its own, found among the open forms.
    /// </summary>
    sealed class Dialogs : IDisposable
    {
        public readonly List<string> Texts = new List<string>();
        private readonly Func<string, DialogResult> m_answer;
        /// <summary>
        /// A Forms timer ticks on the UI thread only while messages are pumped, which a modal
        /// message box's own loop does.
        /// </summary>
        private readonly Timer m_timer = new Timer { Interval = 20 };

        public Dialogs(Func<string, DialogResult> answer = null)
        {
            m_answer = answer ?? (text => DialogResult.Yes);
            m_timer.Tick += (s, e) => AnswerOpen();
            m_timer.Start();
        }

        private void AnswerOpen()
        {
            // Copied first, because clicking a button closes the form and changes OpenForms.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                // A closed box may still be listed; only visible ones are answered, so a text is
                // kept once.
                if (form.GetType().Name != "MessageBoxForm" || !form.Visible) continue;
                // msgbox_text is a private field of Mono's MessageBoxForm; this name must match
                // Mono.
                FieldInfo field = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                string text = (string)field.GetValue(form);
                Texts.Add(text);
                DialogResult wanted = m_answer(text);
                // A box without the wanted button, such as an OK-only box answered Yes, gets its
                // first button.
                Button button = AllControls(form).OfType<Button>().FirstOrDefault(b => b.DialogResult == wanted)
                                ?? AllControls(form).OfType<Button>().First();
                button.PerformClick();
            }
        }

        private static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control child in AllControls(c)) yield return child;
            }
        }

        public void Dispose()
        {
            m_timer.Stop();
            m_timer.Dispose();
        }
    }
}
