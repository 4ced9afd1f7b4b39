using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace JalbeLio.Tests
{
    internal static class MessageBoxes
    {
        /// <summary>
        /// Runs the action and returns the text of every message box it showed. MessageBox.Show blocks in its
        /// own message loop, where a timer of this thread reads and closes each box (Mono's MessageBox is a
        /// Form that keeps its text in msgbox_text).
        /// </summary>
        public static List<string> ShownBy(Action action)
        {
            var messages = new List<string>();
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    foreach (Form box in Application.OpenForms.OfType<Form>().Where(form => form.Visible && form.GetType().Name == "MessageBoxForm").ToList())
                    {
                        messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
                        box.Close();
                    }
                };
                timer.Start();
                action();
            }
            return messages;
        }
    }
}
