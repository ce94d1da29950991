/*
 * Opens the real main window for tests, reaches its private handlers and fields by reflection, and
 * answers the modal boxes those handlers open. A WinForms timer keeps ticking on the UI thread
 * inside a modal box's nested message loop, so it can find each open modal form and answer it.
 * Message texts and the names of unhandled dialogs are collected for assertions, and file dialogs
 * consume the Paths queue in order. Wav builds WAV byte images for the import tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using App.Choices;

// The tests share the program's open forms, so they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace App.Tests
{
    /// <summary>
    /// Opens the main window as the program does, and answers the modal boxes that stand between
    /// a handler and its work as a user would: a file dialog gets the next queued path (or is
    /// cancelled), a message box is accepted and its text kept, any other dialog is handed to
    /// OnDialog (by default closed).
    /// </summary>
    sealed class Harness : IDisposable
    {
        public readonly MainWindow Form;
        public readonly List<string> Messages = new List<string>();
        public readonly Queue<string> Paths = new Queue<string>();
        public readonly List<string> Dialogs = new List<string>();
        /// <summary>
        /// Unhandled dialogs are closed by default. A test replaces this to read a dialog's labels
        /// and press its buttons.
        /// </summary>
        public Action<Form> OnDialog = f => f.Close();
        /// <summary>
        /// A unique folder per harness holds the files that File writes, and Dispose deletes it.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        readonly Timer closer = new Timer { Interval = 30 };

        public Harness()
        {
            Directory.CreateDirectory(Dir);
            closer.Tick += (s, e) =>
            {
                // The modal forms are copied into a list first, because answering closes forms and
                // changes Application.OpenForms during the loop.
                foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    Answer(open);
                }
            };
            closer.Start();
            Form = new MainWindow();
            Form.Show();
            Application.DoEvents();
        }

        void Answer(Form box)
        {
            // A message box is recognised by a private instance field named msgbox_text, and a
            // file dialog by an editable (DropDown-style) combo box for the file name.
            FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            ComboBox fileName = All(box).OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
            if (text != null)
            {
                Messages.Add((string)text.GetValue(box));
                box.AcceptButton.PerformClick();
            }
            else if (fileName != null && Paths.Count > 0)
            {
                fileName.Text = Paths.Dequeue();
                box.AcceptButton.PerformClick();
            }
            else if (fileName != null)
            {
                // With no path queued, a file dialog is cancelled, so the handler sees the user
                // back out.
                box.DialogResult = DialogResult.Cancel;
            }
            else
            {
                Dialogs.Add(box.GetType().Name);
                OnDialog(box);
            }
        }

        /// <summary>
        /// Walks the control tree depth first, yielding each parent before its children.
        /// </summary>
        static IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control k in All(c))
                {
                    yield return k;
                }
            }
        }

        public string File(string name, byte[] data)
        {
            string path = Path.Combine(Dir, name);
            System.IO.File.WriteAllBytes(path, data);
            return path;
        }

        public object Call(string method, params object[] args)
        {
            return Call(Form, method, args);
        }

        /// <summary>
        /// Picks the first method with this name and parameter count, so overloads with equal
        /// counts resolve to whichever comes first. First throws if none matches, and exceptions
        /// from the handler come back wrapped in TargetInvocationException.
        /// </summary>
        public static object Call(object target, string method, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .First(x => x.Name == method && x.GetParameters().Length == args.Length);
            return m.Invoke(target, args);
        }

        /// <summary>Clicks a handler that takes (sender, EventArgs).</summary>
        public void Click(string handler)
        {
            Call(handler, this, EventArgs.Empty);
            // DoEvents runs the work the handler queued before the test asserts.
            Application.DoEvents();
        }

        public T Get<T>(string field)
        {
            return Get<T>(Form, field);
        }

        /// <summary>
        /// GetField returns null for an unknown name, so a misspelt field fails here with a
        /// NullReferenceException.
        /// </summary>
        public static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        public ListBox Regions { get { return Get<ListBox>("regionList"); } }

        public ListBox Samples { get { return Get<ListBox>("sampleList"); } }

        public WaveformViewer Viewer { get { return Get<WaveformViewer>("waveformViewer"); } }

        /// <summary>Hands a track to the main window as the import dialog does.</summary>
        public void Import(SampleTrack track, bool autoAdd)
        {
            Call("OnWaveImported", track, autoAdd);
            Application.DoEvents();
        }

        /// <summary>
        /// The track is a half-amplitude sine over i / 5, so one period is about 31.4 samples. The
        /// rate defaults to 8000.
        /// </summary>
        public static SampleTrack Track(int count, int rate = 8000)
        {
            SampleTrack track = new SampleTrack { Name = "t", SampleRate = rate };
            for (int i = 0; i < count; i++)
            {
                track.Samples.Add((float)Math.Sin(i / 5.0) * 0.5f);
            }
            return track;
        }

        public void Dispose()
        {
            // The tone generator is stopped before the timer and the form, and the folder is
            // removed last.
            Get<ToneGenerator>("toneGenerator").Stop();
            closer.Stop();
            Form.Dispose();
            Directory.Delete(Dir, true);
        }
    }
}

namespace App.Tests
{
    static class Wav
    {
        /// <summary>A WAV file: RIFF header, fmt chunk with the given fields, and a data chunk.</summary>
        public static byte[] Make(short format, short channels, int rate, short bits, byte[] data)
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter w = new BinaryWriter(stream);
            w.Write("RIFF".ToCharArray());
            // The RIFF size is 36 + data: 4 bytes for WAVE, 8 for the fmt header, 16 for its body
            // and 8 for the data header.
            w.Write(36 + data.Length);
            w.Write("WAVEfmt ".ToCharArray());
            // A format chunk of 16 bytes holds the plain PCM fields with no extension size.
            w.Write(16);
            w.Write(format);
            w.Write(channels);
            w.Write(rate);
            // The byte rate and block align follow from the other fields: for stereo 16-bit at
            // 22050, that is 88200 and 4.
            w.Write(rate * channels * bits / 8);
            w.Write((short)(channels * bits / 8));
            w.Write(bits);
            w.Write("data".ToCharArray());
            w.Write(data.Length);
            w.Write(data);
            return stream.ToArray();
        }

        /// <summary>16-bit PCM frames, channel values interleaved.</summary>
        public static byte[] Pcm16(params short[] values)
        {
            // BitConverter uses the machine's byte order, which matches WAV's little-endian layout
            // on little-endian hosts.
            return values.SelectMany(v => BitConverter.GetBytes(v)).ToArray();
        }
    }
}
