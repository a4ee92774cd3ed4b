using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace PMx.Tests
{
    /// <summary>
    /// Answers dialogs as they open: a timer on the test's thread looks at the open forms every
    /// 20 ms. A visible form whose type name is in Answers is handed once to that answer; a form the
    /// test class names is closed (or, with ok, given DialogResult.OK) and its text kept in Shown.
    /// Started by a test class's constructor, disposed in its Dispose.
    /// </summary>
    public sealed class DialogResponder : IDisposable
    {
        private readonly Timer timer = new Timer { Interval = 20 };

        /// <summary>One-off answers by form type name (Mono's own dialogs are internal types).</summary>
        public readonly Dictionary<string, Action<Form>> Answers = new Dictionary<string, Action<Form>>();

        /// <summary>"type name: text" of each form closed: Mono's message box keeps its text in
        /// msgbox_text, frmWarning in its text box; other forms give their title.</summary>
        public readonly List<string> Shown = new List<string>();

        public DialogResponder(Func<Form, bool> closes, bool ok = false)
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f.Visible && Answers.TryGetValue(f.GetType().Name, out Action<Form> answer)) { Answers.Remove(f.GetType().Name); answer(f); continue; }
                    if (!closes(f)) continue;
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    TextBox box = f.Controls.OfType<TextBox>().FirstOrDefault();
                    Shown.Add(f.GetType().Name + ": " + (text != null ? text.GetValue(f) : box != null ? box.Text : f.Text));
                    if (ok) f.DialogResult = DialogResult.OK;
                    else f.Close();
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
