using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using App.Choices;

namespace App.Tests
{
    /// <summary>
    /// Opens the main window as the program does, and closes the modal boxes that stand between a
    /// handler and its work (the About box, message boxes), counting them.
    /// </summary>
    sealed class Harness : IDisposable
    {
        public readonly MainForm3 Form;
        public int BoxesClosed;
        readonly Timer closer = new Timer { Interval = 50 };

        public Harness()
        {
            closer.Tick += (s, e) =>
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (open.Modal)
                    {
                        open.DialogResult = DialogResult.OK;
                        open.Close();
                        BoxesClosed++;
                    }
                }
            };
            closer.Start();
            Form = new MainForm3();
            Form.Show();
            Application.DoEvents();
        }

        public object Call(string method, params object[] args)
        {
            return Call(Form, method, args);
        }

        public static object Call(object target, string method, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .First(x => x.Name == method && x.GetParameters().Length == args.Length);
            return m.Invoke(target, args);
        }

        public T Get<T>(string field)
        {
            return Get<T>(Form, field);
        }

        public static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        public void Dispose()
        {
            Get<ToneGenerator>("toneGenerator").Stop();
            closer.Stop();
            Form.Dispose();
        }
    }
}
