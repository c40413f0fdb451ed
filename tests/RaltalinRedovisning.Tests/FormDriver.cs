using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Telerik.WinControls;

namespace RaltalinRedovisning.Tests
{
    /// <summary>
    /// Works a form through its own handlers without showing it: reads its controls and calls its handlers by
    /// name, and answers the message boxes those handlers open.
    /// </summary>
    public static class FormDriver
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        public static T Get<T>(object form, string field)
        {
            for (Type type = form.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, Members);
                if (info != null) return (T)info.GetValue(form);
            }
            throw new ArgumentException(field);
        }

        public static void Call(object form, string handler, EventArgs args = null)
        {
            for (Type type = form.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(handler, Members | BindingFlags.DeclaredOnly);
                if (method == null) continue;
                try
                {
                    method.Invoke(form, method.GetParameters().Length == 0 ? new object[0] : new[] { form, args ?? EventArgs.Empty });
                }
                catch (TargetInvocationException e)
                {
                    throw e.InnerException;
                }
                return;
            }
            throw new ArgumentException(handler);
        }

        /// <summary>Runs the action and closes every dialog of the type that it opens; returns what was read from each.</summary>
        public static List<string> Closing<T>(Action action, Func<T, string> read) where T : Form
        {
            var seen = new List<string>();
            var timer = new Timer { Interval = 20 };
            timer.Tick += delegate
            {
                foreach (T dialog in Application.OpenForms.OfType<T>().ToList())
                {
                    seen.Add(read(dialog));
                    dialog.Close();
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            return seen;
        }

        /// <summary>
        /// Runs the action and answers every message box it opens with the first answer the box offers among
        /// the given ones; returns the texts of the boxes.
        /// </summary>
        public static List<string> Answering(Action action, params DialogResult[] answers)
        {
            var texts = new List<string>();
            var timer = new Timer { Interval = 20 };
            timer.Tick += delegate
            {
                foreach (var box in Application.OpenForms.OfType<RadMessageBox.MessageBoxForm>().ToList())
                {
                    texts.Add(string.Join(" ", box.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()).OfType<Label>().Select(l => l.Text)));
                    var buttons = box.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()).SelectMany(c => c.Controls.Cast<Control>()).OfType<Button>().ToList();
                    Button button = buttons.FirstOrDefault(b => answers.Contains(b.DialogResult)) ?? buttons.Last();
                    box.DialogResult = button.DialogResult;
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            return texts;
        }
    }
}
