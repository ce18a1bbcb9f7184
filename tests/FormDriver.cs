/*
 * Hosts a FormMain on the test thread and lets tests reach its controls by name anywhere in the
 * control tree. The constructor can load a card folder through the same text box and reload button
 * a user would use. AnswerDialog pairs a button press with a timer so that a test can act inside a
 * modal dialog the button opens.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace BrareVia.Tests
{
    // Drives FormMain as a user does: finds controls by name, sets values, presses buttons and answers dialogs.
    internal sealed class FormDriver : IDisposable
    {
        /// <summary>
        /// The sample data folder sits three levels above the test binaries' folder; GetFullPath
        /// resolves the ".." parts so the path compares equal to the one the form shows after
        /// browsing.
        /// </summary>
        public static readonly string Data = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "data"));

        public readonly FormMain Form = new FormMain();

        public FormDriver(string folder = null)
        {
            Form.Show();
            // Lets pending window messages run before any control is touched.
            Application.DoEvents();
            if (folder != null)
            {
                Get<TextBox>("tbFolder").Text = folder;
                Click("btReload");
            }
        }

        public T Get<T>(string name) where T : Control
        {
            // Searches all descendants; Single throws unless exactly one control has the name, and
            // the cast throws if that control is not a T.
            return (T)Form.Controls.Find(name, true).Single();
        }

        public string Info
        {
            get { return Get<TextBox>("tbInfo").Text; }
        }

        public string[] Items(string name)
        {
            var control = Form.Controls.Find(name, true).Single();
            var items = control is ListBox ? (System.Collections.IList)((ListBox)control).Items : ((ComboBox)control).Items;
            return items.Cast<object>().Select(i => i.ToString()).ToArray();
        }

        public void Click(string name)
        {
            Get<Button>(name).PerformClick();
        }

        public void Check(string name, bool value = true)
        {
            var control = Form.Controls.Find(name, true).Single();
            if (control is RadioButton) ((RadioButton)control).Checked = value;
            else ((CheckBox)control).Checked = value;
        }

        public void Select(string name, string item)
        {
            var combo = Get<ComboBox>(name);
            // IndexOf gives -1 for an absent item, which clears the selection instead of throwing.
            combo.SelectedIndex = combo.Items.IndexOf(item);
        }

        // Presses the button and lets answer handle the dialog that it opens, as a user would.
        public void AnswerDialog(string button, Action<Form> answer)
        {
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // The tick handler runs inside the modal dialog's own message loop while Click is
                // still pressing the button; the first visible form other than the main one is
                // taken as the dialog, and the timer is stopped so answer runs once.
                var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != Form && f.Visible);
                if (dialog == null) return;
                timer.Stop();
                answer(dialog);
            };
            timer.Start();
            Click(button);
            // Also stops the timer when no dialog appeared, in which case answer is never called.
            timer.Stop();
        }

        public static string MessageText(Form box)
        {
            // Reads the message box text from a non-public instance field of that name, so this
            // works only where the message box form has such a field.
            return (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
        }

        public static System.Collections.Generic.IEnumerable<Control> All(Control parent)
        {
            // Yields descendants depth-first, each control before its own children.
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        public static void Press(Form dialog, string text)
        {
            All(dialog).OfType<Button>().First(b => b.Text == text).PerformClick();
        }

        public void Dispose()
        {
            Form.Close();
            Form.Dispose();
        }
    }
}
