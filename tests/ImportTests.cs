/*
 * Checks the import path from a WAV or raw file to a track: WavReader's parsing and refusals,
 * DownSampleForm's channel, thinning and level choices, and the main window's handlers that open
 * the dialog. Most dialog tests build a WaveData in memory and run the dialog non-modally, so no
 * harness is needed. The window tests queue a path for the file dialog and use OnDialog to read
 * the format labels and press the dialog's button. The expected sample values are traced from the
 * input numbers in the comments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using App.Choices;
using Xunit;

namespace App.Tests
{
    public class ImportTests
    {
        [Fact]
        public void ImportedWavShowsItsFormatAndAddsRegionAtItsRate()
        {
            using (Harness h = new Harness())
            {
                // There are 400 stereo frames: the left channel is i·50 and the right is −i·50.
                short[] frames = Enumerable.Range(0, 400).SelectMany(i => new short[] { (short)(i * 50), (short)(-i * 50) }).ToArray();
                h.Paths.Enqueue(h.File("st.wav", Wav.Make(1, 2, 22050, 16, Wav.Pcm16(frames))));
                string[] shown = null;
                // The handler records the four format labels before pressing the button that hands
                // the track on.
                h.OnDialog = f =>
                {
                    shown = new[] { "channelsInfoLabel", "sampleRateInInfoLabel", "bitsInfoLabel", "signalLenghtInfoLabel" }
                        .Select(n => Harness.Get<Label>(f, n).Text).ToArray();
                    Harness.Call(f, "letsGoButton_Click", null, EventArgs.Empty);
                };
                h.Click("OnImportAudioClick");

                Assert.Equal(new[] { "2", "22050", "16", "400" }, shown);
                SampleTrack region = (SampleTrack)h.Regions.Items[0];
                Assert.Equal(22050, region.SampleRate);
                Assert.Equal(400, region.Samples.Count);
                // Continuing through this button also leaves exactly one sample entry.
                Assert.Single(h.Samples.Items);
            }
        }

        [Fact]
        public void WavReaderReadsPcmSamplesOfBothDepths()
        {
            WavReader reader = new WavReader();
            string error = null;
            string dir = System.IO.Path.GetTempPath();
            string path16 = System.IO.Path.Combine(dir, Guid.NewGuid() + ".wav");
            // The interleaved values give frame 0 as (16384, −32768) and frame 1 as (0, 32767).
            // Frames is indexed by channel, so Frames[0] holds 0.5 and 0.
            System.IO.File.WriteAllBytes(path16, Wav.Make(1, 2, 44100, 16, Wav.Pcm16(16384, -32768, 0, 32767)));
            WaveData wave = reader.LoadWave(path16, ref error);
            Assert.Null(error);
            Assert.Equal(new[] { 2, 44100, 16 }, new[] { wave.Channels, wave.SampleRate, wave.BitsPerSample });
            Assert.Equal(new[] { 0.5, 0 }, wave.Frames[0]);
            Assert.Equal(new[] { -1, 32767 / 32768d }, wave.Frames[1]);

            string path8 = System.IO.Path.Combine(dir, Guid.NewGuid() + ".wav");
            // 8-bit samples are unsigned and map as (b − 128) / 128: 0 → −1, 128 → 0, 192 → 0.5.
            System.IO.File.WriteAllBytes(path8, Wav.Make(1, 1, 8000, 8, new byte[] { 0, 128, 192, 255 }));
            wave = reader.LoadWave(path8, ref error);
            Assert.Equal(new[] { -1, 0, 0.5, 127 / 128d }, wave.Frames[0]);

            // A format chunk of 18 bytes ends with an extension size that is skipped.
            List<byte> extended = Wav.Make(1, 1, 8000, 8, new byte[] { 0, 128, 192, 255 }).ToList();
            // Byte 16 is the low byte of the fmt chunk size. The two zero bytes go in at 36, right
            // after the 16 standard fields.
            extended[16] = 18;
            extended.InsertRange(36, new byte[2]);
            System.IO.File.WriteAllBytes(path8, extended.ToArray());
            wave = reader.LoadWave(path8, ref error);
            Assert.Equal(new[] { -1, 0, 0.5, 127 / 128d }, wave.Frames[0]);
            System.IO.File.Delete(path16);
            System.IO.File.Delete(path8);
        }

        [Fact]
        public void WavReaderRefusesWhatItCannotReadAndWarnsPastTwoChannels()
        {
            byte[] data = new byte[16];
            byte[] notRiff = Wav.Make(1, 1, 8000, 8, data);
            notRiff[0] = (byte)'X';
            // Each file maps to its expected message: twenty zero bytes, a broken RIFF tag, format
            // tag 3, and 24 bits per sample.
            var refused = new Dictionary<string, byte[]>
            {
                { "T338", new byte[20] },
                { "T340", notRiff },
                { "T343", Wav.Make(3, 1, 8000, 8, data) },
                { "T349", Wav.Make(1, 1, 8000, 24, data) },
            };
            WavReader reader = new WavReader();
            string path = System.IO.Path.GetTempFileName();
            foreach (var c in refused)
            {
                System.IO.File.WriteAllBytes(path, c.Value);
                // The error is reset each time, so every message comes from its own load.
                string error = null;
                Assert.Null(reader.LoadWave(path, ref error));
                Assert.Equal(c.Key, error);
            }

            // Three 8-bit channels in three bytes make a single frame. The file loads with a
            // warning that names the channel count, and all three channels are kept.
            System.IO.File.WriteAllBytes(path, Wav.Make(1, 3, 8000, 8, new byte[] { 0, 128, 255 }));
            string warning = null;
            WaveData wave = reader.LoadWave(path, ref warning);
            Assert.Equal("T345" + 3 + "T346", warning);
            Assert.Equal(3, wave.Frames.Count);
            System.IO.File.Delete(path);
        }

        /// <summary>Runs the import dialog on a wave and returns the track it hands on.</summary>
        static SampleTrack RunDialog(WaveData wave, int maxSamples, Action<DownSampleForm> choose)
        {
            SampleTrack result = null;
            // The dialog is shown non-modally, so choose can set its controls directly. The result
            // handler captures the track the button hands on.
            using (DownSampleForm dialog = new DownSampleForm())
            {
                dialog.Wave = wave;
                dialog.MaxSamples = maxSamples;
                dialog.AddResultHandler((track, show) => result = track);
                dialog.Show();
                Application.DoEvents();
                choose(dialog);
                Harness.Call(dialog, "hopLimitButton_Click", null, EventArgs.Empty);
            }
            return result;
        }

        static WaveData Stereo(double[] left, double[] right)
        {
            WaveData wave = new WaveData { Name = "/x/a.wav", Channels = 2, SampleRate = 22050, BitsPerSample = 16 };
            wave.Frames.Add(left.ToList());
            wave.Frames.Add(right.ToList());
            return wave;
        }

        [Fact]
        public void DialogPicksChannelOrMixAndDisablesChoicesForMono()
        {
            double[] left = { 0.5, 0.25 }, right = { -0.1, 0.75 };
            // Each pick runs a new dialog on a fresh stereo wave with one radio button checked.
            Func<string, SampleTrack> pick = radio => RunDialog(Stereo(left, right), 32768, d => Harness.Get<RadioButton>(d, radio).Checked = true);
            Assert.Equal(new[] { 0.5f, 0.25f }, pick("firstChannelRadioButton").Samples);
            Assert.Equal(new[] { -0.1f, 0.75f }, pick("secondChannelRadioButton").Samples);
            // The mix averages the two channels: (0.5 − 0.1) / 2 = 0.2 and (0.25 + 0.75) / 2 =
            // 0.5.
            Assert.Equal(new[] { 0.2f, 0.5f }, pick("mixRadioButton").Samples);

            WaveData mono = new WaveData { Name = "m", Channels = 1, SampleRate = 8000, BitsPerSample = 8 };
            mono.Frames.Add(new List<double> { 0.1 });
            // For a mono wave, only the first channel stays enabled, and the track keeps the
            // wave's name and rate.
            SampleTrack track = RunDialog(mono, 32768, d =>
            {
                Assert.True(Harness.Get<RadioButton>(d, "firstChannelRadioButton").Enabled);
                Assert.False(Harness.Get<RadioButton>(d, "secondChannelRadioButton").Enabled);
                Assert.False(Harness.Get<RadioButton>(d, "mixRadioButton").Enabled);
            });
            Assert.Equal("m", track.Name);
            Assert.Equal(8000, track.SampleRate);
        }

        [Fact]
        public void DialogThinsToBudgetAndStrengthAndLowersTheRate()
        {
            double[] ramp = Enumerable.Range(0, 1000).Select(i => i / 1000.0).ToArray();
            // 521 less one sample entry (21) leaves 500: every second sample at half the rate.
            SampleTrack track = RunDialog(Stereo(ramp, ramp), 521, d => { });
            // Keeping every second sample makes Samples[1] equal to ramp[2] = 0.002, and the rate
            // becomes 22050 / 2 = 11025.
            Assert.Equal(500, track.Samples.Count);
            Assert.Equal(0.002f, track.Samples[1]);
            Assert.Equal(11025, track.SampleRate);

            // A strength of 50 keeps half of that again.
            track = RunDialog(Stereo(ramp, ramp), 521, d => Harness.Get<NumericUpDown>(d, "reductionStrenghNumericUpDown").Value = 50);
            // Samples[1] is now ramp[4], and the rate is 22050 / 4 = 5512.5, shown as 5512.
            Assert.Equal(250, track.Samples.Count);
            Assert.Equal(0.004f, track.Samples[1]);
            Assert.Equal(5512, track.SampleRate);

            // A strength whose thinned budget still covers the input keeps all of it, as shown.
            track = RunDialog(Stereo(ramp, ramp), 32768, d =>
            {
                Harness.Get<NumericUpDown>(d, "reductionStrenghNumericUpDown").Value = 95;
                Label label = Harness.Get<Label>(d, "maxAvaInfoLabel");
                // The expected text uses the current culture's decimal format for 100.0.
                Assert.Equal("T269" + 100.ToString("0.0") + "T271", label.Text);
                Assert.Equal(System.Drawing.Color.Black, label.ForeColor);
            });
            Assert.Equal(1000, track.Samples.Count);
        }

        [Fact]
        public void DialogNormalisesAndRemovesTheAverage()
        {
            double[] values = { 0.25, -0.5, 0.1 };
            // The expected values are the input doubled (its peak of 0.5 raised to 1), with −1
            // held at −0.99.
            SampleTrack track = RunDialog(Stereo(values, values), 32768, d => Harness.Get<CheckBox>(d, "normalise").Checked = true);
            Assert.Equal(new[] { 0.5f, -0.99f, 0.2f }, track.Samples);

            values = new[] { 0.25, 0.75 };
            // The mean of 0.5 is subtracted, so the values become −0.25 and 0.25.
            track = RunDialog(Stereo(values, values), 32768, d => Harness.Get<CheckBox>(d, "avaraging").Checked = true);
            Assert.Equal(new[] { -0.25f, 0.25f }, track.Samples);
        }

        [Fact]
        public void RawDataOpensInEitherFormatThroughTheDialog()
        {
            using (Harness h = new Harness())
            {
                string path = h.File("raw.bin", new byte[] { 0, 128, 255 });
                string[] shown = null;
                h.OnDialog = f =>
                {
                    shown = new[] { "channelsInfoLabel", "sampleRateInInfoLabel", "bitsInfoLabel", "signalLenghtInfoLabel" }
                        .Select(n => Harness.Get<Label>(f, n).Text).ToArray();
                    Harness.Call(f, "hopLimitButton_Click", null, EventArgs.Empty);
                };
                h.Paths.Enqueue(path);
                h.Click("OnOpenWaveClick");
                // The raw bytes open as mono 8-bit at 16000 Hz, with one sample per byte.
                Assert.Equal(new[] { "1", "16000", "8", "3" }, shown);
                // Each byte maps as (b − 128) / 128 scaled by 0.999: 0 → −0.999, 128 → 0.
                Assert.Equal(new[] { -0.999f, 0f, 127 / 128f * 0.999f }, h.Viewer.Track.Samples);
                Assert.Equal(16000, h.Viewer.Track.SampleRate);

                // The second data format flips the top bit of every byte; a file that another
                // reader holds open still opens.
                h.Get<ToolStripComboBox>("dataFormatComboBox").SelectedIndex = 1;
                // With the top bit flipped, 0 becomes 128 → 0, 128 becomes 0 → −0.999, and 255
                // becomes 127 → −1/128 · 0.999.
                h.Paths.Enqueue(path);
                using (System.IO.File.Open(path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
                {
                    h.Click("OnOpenWaveClick");
                }
                Assert.Equal(new[] { 0f, -0.999f, -1 / 128f * 0.999f }, h.Viewer.Track.Samples);
            }
        }
    }
}
