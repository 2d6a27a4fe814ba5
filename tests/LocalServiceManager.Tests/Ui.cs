using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace LocalServiceManager.Tests
{
    /// <summary>
    /// Drives the dialogs the program opens, as a user would: waits for a form, clicks its
    /// controls and answers its message boxes, always on the form's own thread.
    /// </summary>
    public static class Ui
    {
        public static readonly TimeSpan Timeout = TimeSpan.FromSeconds(60);

        /// <summary>The first visible open form that matches, waiting for it to appear.</summary>
        public static Form WaitForForm(Func<Form, bool> match, string what)
        {
            DateTime end = DateTime.Now + Timeout;
            while (DateTime.Now < end)
            {
                Form found = null;
                try
                {
                    found = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.IsHandleCreated && f.Visible && match(f));
                }
                catch (InvalidOperationException)
                {
                    // The collection changed while it was read: look again.
                }
                if (found != null)
                    return found;
                Thread.Sleep(100);
            }
            throw new TimeoutException("No " + what + " appeared.");
        }

        public static T WaitForForm<T>() where T : Form => (T)WaitForForm(f => f is T, typeof(T).Name);

        /// <summary>Runs an action on the form's thread and returns its result.</summary>
        public static TResult On<TResult>(Control control, Func<TResult> func) => (TResult)control.Invoke(func);

        public static void On(Control control, Action action) => control.Invoke(action);

        public static Control Find(Control parent, string name) =>
            parent.Controls.Find(name, true).FirstOrDefault() ?? throw new ArgumentException("No control " + name);

        /// <summary>Clicks a control of the form (buttons, picture boxes, ...).</summary>
        public static void Click(Form form, string controlName)
        {
            On(form, () =>
            {
                Control control = Find(form, controlName);
                if (control is Button button)
                    button.PerformClick();
                else
                    typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
            });
        }

        /// <summary>Waits for a message box, answers it with the given button and returns its text.</summary>
        public static string AnswerMessageBox(DialogResult answer = DialogResult.OK)
        {
            Form box = WaitForForm(f => f.GetType().Name == "MessageBoxForm", "message box");
            return On(box, () =>
            {
                Type type = box.GetType();
                string text = (string)type.GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                var buttons = (Button[])type.GetField("buttons", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                // Mono's message box buttons set the result in their click handler: their text names it.
                buttons.First(b => b != null && (b.DialogResult == answer || b.Text == answer.ToString())).PerformClick();
                return text;
            });
        }
    }
}
