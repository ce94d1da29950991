/*
 * Supplies 16-bit mono audio to an NAudio output device. Each Read renders a block from synth,
 * optionally mixes in a reference tone at the pitch of CurrentNote, and scales the result to
 * short. Start fixes the format at 48 kHz mono before handing this provider to a WaveOutEvent that
 * pulls from Read, and Stop disposes that player.
 */
using System;

using NAudio;
using NAudio.Wave;
using Text;

namespace App.Choices {
    internal class ToneGenerator : WaveProvider16 {
        bool isPlaying = false;
        WaveOutEvent player = null;


        public SampleVoice synth = new SampleVoice();

        double frequency = 440d;//A4 quasi auch
        /// <summary>
        /// Indexed by (int)Note, so the enum must have exactly these twelve entries in this order;
        /// index 9 is 440 Hz.
        /// </summary>
        double[] pitchtable = new double[] { 523.25, 554.37, 587.33, 622.25, 659.25, 698.46, 739.99, 783.99, 830.61, 440d, 466.16, 493.88 };
        Note note = Note.C;

        /// <summary>
        /// Kept across Read calls so the reference tone continues without a jump between blocks.
        /// </summary>
        double phase = 0;
        bool referenceTone = false;

        public ToneGenerator() { 
            Logger.Log(StringTable.GetString0());
        }

        public override int Read(short[] buffer, int offset, int sampleCount) {
            float[] samples = new float[sampleCount];

            synth.RenderBlock(ref samples, sampleCount);
            for (int i = 0; i < sampleCount; i++) {
                float sample = samples[i];
                if (ReferenceTone) {

                    // Lowers the synth level to leave room for the added tone.
                    sample /= 1.66f;

                    // The 48000 must match the rate set in Start; at 440 Hz each sample advances
                    // the phase by about 0.0576 radians.
                    phase += frequency * 2d * Math.PI / 48000;
                    if (phase >= 2d * Math.PI) {
                        phase -= 2d * Math.PI;
                    }
                    double tone = Math.Sin(phase);
                    // Adds a ramp that grows with phase and falls back to zero when the phase
                    // wraps, so the reference is a sine plus a sawtooth-like part.
                    tone = tone + phase / 12;
                    tone = tone / 8;

                    sample = sample + (float)tone;

                }

                sample *= 32767f;
                buffer[i] = (short)sample;
            }
            return sampleCount;
        }
        public bool IsPlaying {
            get { return isPlaying; }
        }


        //Starter und Stopper
        public void Start() {
            int rate = 48000;
            int channels = 1;
            // The format is set before Init, which takes it from this provider.
            SetWaveFormat(rate, channels);
            player = new WaveOutEvent();
            player.DesiredLatency = 100;
            player.NumberOfBuffers = 8;
            player.Init(this);
            player.Play();
            isPlaying = true;
        }
        public void Stop() {
            // Returns early when not started, so player is only touched after Start created it.
            if (!isPlaying) {
                return;
            }
            player.Stop();
            player.Dispose();
            isPlaying = false;
        }



        public Note CurrentNote {
            get { return note; }
            set {
                note = value;
                // Changing the note retunes the frequency at once, while the running phase is kept.
                frequency = pitchtable[(int)note];
            }
        }


        public bool ReferenceTone {
            get { return referenceTone; }
            set { referenceTone = value; }
        }
    }
}
