using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace Tests
{
    // Runs an action that may show message boxes (Mono: forms of this process), answers each one
    // and returns their texts.
    static class ShownMessages
    {
        public static List<string> During(Action action, DialogResult answer = DialogResult.OK)
        {
            List<string> shown = new List<string>();
            FieldInfo text = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic).GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in new ArrayList(Application.OpenForms))
                {
                    if (form.GetType().DeclaringType == typeof(MessageBox))
                    {
                        shown.Add((string)text.GetValue(form));
                        form.DialogResult = answer;
                        form.Close();
                    }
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
            return shown;
        }
    }
}
