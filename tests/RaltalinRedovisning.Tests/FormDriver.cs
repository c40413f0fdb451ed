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
            return Handling<T>(action, dialog =>
            {
                string seen = read(dialog);
                dialog.Close();
                return seen;
            });
        }

        /// <summary>
        /// Runs the action and answers every message box it opens with the first answer the box offers among
        /// the given ones; returns the texts of the boxes.
        /// </summary>
        public static List<string> Answering(Action action, params DialogResult[] answers)
        {
            return Handling<RadMessageBox.MessageBoxForm>(action, box =>
            {
                List<Control> parts = box.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()).ToList();
                List<Button> buttons = parts.SelectMany(c => c.Controls.Cast<Control>()).OfType<Button>().ToList();
                Button button = buttons.FirstOrDefault(b => answers.Contains(b.DialogResult)) ?? buttons.Last();
                box.DialogResult = button.DialogResult;
                return string.Join(" ", parts.OfType<Label>().Select(l => l.Text));
            });
        }

        /// <summary>Runs the action while a timer hands every open form of the type to handle; returns what it gave back.</summary>
        private static List<string> Handling<T>(Action action, Func<T, string> handle) where T : Form
        {
            var results = new List<string>();
            var timer = new Timer { Interval = 20 };
            timer.Tick += delegate
            {
                foreach (T form in Application.OpenForms.OfType<T>().ToList())
                {
                    results.Add(handle(form));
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
            return results;
        }
    }
}
