/*
 * Checks sound preview: the main window and sampler panel controls that start and stop
 * ToneGenerator's voice, and SampleVoice rendering on its own. The Voice helper builds a ramp
 * whose value equals its position / 1000 and renders one block first, so every later output index
 * maps to a known input position and envelope time. The loop tests then read positions straight
 * off the output, and the envelope test divides output by the ramp value to get the level. The
 * last test reads ToneGenerator's 16-bit output directly.
 */
using System.Linq;
using System.Windows.Forms;
using App.Choices;
using Xunit;

namespace App.Tests
{
    public class PreviewTests
    {
        /// <summary>
        /// A voice over a ramp (sample i is i / 1000) at one input sample per output sample, with
        /// its note-on block rendered: in the next block, output j reads sample j + 2 and the
        /// envelope first updates at j = 62.
        /// </summary>
        static SampleVoice Voice(LoopMode loop, ushort length, ushort loopEnd, byte decay = 0, byte sustain = 255)
        {
            SampleTrack ramp = new SampleTrack();
            ramp.Samples.AddRange(Enumerable.Range(0, 1000).Select(i => i / 1000f));
            // BaseRate 48000 is the output rate the reference-tone test also uses, which gives one
            // input sample per output sample.
            WaveSample sample = new WaveSample { LoopKind = loop, Length = length, LoopEndOffset = loopEnd, BaseRate = 48000 };
            sample.DecayRate = decay;
            sample.SustainLevel = sustain;
            // Release uses the same rate as decay, so the release step below matches the decay
            // step.
            sample.ReleaseRate = decay;
            SampleVoice voice = new SampleVoice { Wave = ramp, Sample = sample };
            voice.SetPlaying(true);
            // This first block holds the note-on, so the caller's first Render starts at the
            // offsets the summary gives.
            Render(voice, 1);
            return voice;
        }

        static float[] Render(SampleVoice voice, int count)
        {
            float[] buffer = new float[count];
            // RenderBlock takes the buffer by ref and fills the first count entries.
            voice.RenderBlock(ref buffer, count);
            return buffer;
        }

        [Fact]
        public void PlayButtonPreviewsTheSelectionWhileHeld()
        {
            using (Harness h = new Harness())
            {
                h.Import(Harness.Track(1000, 24000), false);
                // The selection of 500 becomes the preview sample's length. The track's 24000 rate
                // becomes its base rate, and the viewer's track object itself becomes the wave.
                h.Viewer.SelectedIndex = 500;
                ToneGenerator tone = h.Get<ToneGenerator>("toneGenerator");
                h.Call("OnPlayMouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                Assert.Same(h.Viewer.Track, tone.synth.Wave);
                Assert.Equal(500, tone.synth.Sample.Length);
                Assert.Equal(24000, tone.synth.Sample.BaseRate);
                Assert.True(tone.synth.GetIsPlaying());

                h.Call("OnPlayMouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                Assert.False(tone.synth.GetIsPlaying());
            }
        }

        [Fact]
        public void RootKeyPreviewsAtTheTypedRateAndNotWithoutOne()
        {
            using (Harness h = new Harness())
            {
                h.Import(Harness.Track(300), false);
                h.Click("OnAddRegionClick");
                h.Click("ShowEditPanel");
                h.Click("OnAddSampleClick");
                h.Samples.SelectedIndex = 0;
                SamplerPanel panel = h.Get<SamplerPanel>("samplerPanel");
                Harness.Get<TextBox>(panel, "waveIndexTextBox").Text = "0";
                TextBox rate = Harness.Get<TextBox>(panel, "rateTextBox");
                rate.Text = "12000";
                SequenceStrip root = Harness.Get<SequenceStrip>(panel, "rootStrip");
                ToneGenerator tone = h.Get<ToneGenerator>("toneGenerator");
                // This point on the root strip is used for both the press and the release.
                MouseEventArgs firstKey = new MouseEventArgs(MouseButtons.Left, 1, 4, 15, 0);
                Harness.Call(root, "myClick", null, firstKey);
                Assert.True(tone.synth.GetIsPlaying());
                Assert.Equal(12000, tone.synth.Sample.BaseRate);

                Harness.Call(root, "myMouseUp", null, firstKey);
                // With the rate box empty, a key press starts no note.
                rate.Text = "";
                Harness.Call(root, "myClick", null, firstKey);
                Assert.False(tone.synth.GetIsPlaying());
            }
        }

        [Fact]
        public void OneShotPlaysToItsLengthAfterTheEnvelopeRises()
        {
            // Output j reads position j + 2: output 62 reads 64 (0.064) and output 97 reads 99.
            // Output 98 reaches position 100, the Length, so the voice falls silent and stops.
            SampleVoice voice = Voice(LoopMode.OneShot, 100, 0);
            float[] output = Render(voice, 200);
            // Attack 0 rises at once, at the first envelope update.
            Assert.Equal(0f, output[61]);
            Assert.Equal(0.064f, output[62]);
            Assert.Equal(0.099f, output[97]);
            Assert.Equal(0f, output[98]);
            Assert.False(voice.GetIsPlaying());
        }

        [Fact]
        public void LoopJumpsBackByItsLoopEndAndKeepsPlaying()
        {
            // Output 98 reaches position 100 and jumps back by 40 to 60. Forty outputs later, at
            // 138, the same jump repeats.
            SampleVoice voice = Voice(LoopMode.Loop, 100, 40);
            float[] output = Render(voice, 300);
            Assert.Equal(0.099f, output[97]);
            Assert.Equal(0.06f, output[98]);
            Assert.Equal(0.099f, output[137]);
            Assert.Equal(0.06f, output[138]);
            Assert.True(voice.GetIsPlaying());
        }

        [Fact]
        public void ReverseLoopReflectsPastItsLength()
        {
            // Output 98 reads position 100, and output 108 reads 90, which is 100 reflected back
            // by 10.
            SampleVoice voice = Voice(LoopMode.ReverseLoop, 100, 20);
            float[] output = Render(voice, 300);
            Assert.Equal(0.1f, output[98]);
            Assert.Equal(0.09f, output[108]);
            // At Length + LoopEndOffset the position steps back twice the offset.
            Assert.Equal(0.08f, output[118]);
            Assert.Equal(0.1f, output[138]);
            Assert.True(voice.GetIsPlaying());
        }

        [Fact]
        public void EnvelopeDecaysToSustainAndReleasesAfterNoteOff()
        {
            // A sustain of 204 out of 255 is 0.8, and a decay rate of 1 sets the step size.
            SampleVoice voice = Voice(LoopMode.Loop, 900, 800, 1, 204);
            // Rate 1 moves the level 1/16 an update: decay from 1.0 stops at sustain 0.8 after
            // four updates.
            float[] output = Render(voice, 64 * 6);
            // Updates come every 64 outputs. Output 62 reads 0.064 at level 1, and output 126
            // reads 0.128 one step lower. By output 318, four steps would reach 0.75, but the
            // level holds at 0.8.
            Assert.Equal(1f, output[62] / 0.064f, 3);
            Assert.Equal(1 - 1 / 16f, output[126] / 0.128f, 3);
            Assert.Equal(0.8f, output[318] / 0.320f, 3);

            voice.SetPlaying(false);
            output = Render(voice, 64);
            // After the 384 outputs already rendered, output 62 reads position 448, one release
            // step below the sustain level.
            Assert.Equal(0.8f - 1 / 16f, output[62] / 0.448f, 3);
        }

        [Fact]
        public void ReferenceToneIsAddedOnlyWhenSwitchedOn()
        {
            ToneGenerator tone = new ToneGenerator();
            short[] buffer = new short[480];
            tone.Read(buffer, 0, buffer.Length);
            // With no note and no reference tone, every output sample is zero.
            Assert.All(buffer, s => Assert.Equal(0, s));

            tone.CurrentNote = Note.A;
            tone.ReferenceTone = true;
            tone.Read(buffer, 0, buffer.Length);
            // 440 Hz: the first sample is sin(2π·440/48000) plus the phase over 12, divided by 8.
            double phase = 440 * 2 * System.Math.PI / 48000;
            // The float sum is scaled by 32767 and cast to short.
            Assert.Equal((short)((float)((System.Math.Sin(phase) + phase / 12) / 8) * 32767f), buffer[0]);
            // Some later sample goes above 4000 as the tone rises through its cycle.
            Assert.Contains(buffer, s => s > 4000);
        }
    }
}
