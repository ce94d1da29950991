/*
 * Reads audio into float sample lists in two ways. LoadRawSamples treats each byte of a file as
 * one 8-bit sample scaled to just under ±1, and reports failures through errMsg and a null result.
 * LoadWave decodes a WAV file through NAudio, averages each frame's channels into one mono value
 * and returns a SampleTrack, or null on any exception.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace App.Choices
{
    internal class SampleLoader
    {
        public List<float> LoadRawSamples(string path, ToggleState ct, ref string errMsg)
        {
            // Cleared first, so a non-null result always comes with errMsg null.
            errMsg = null;
            
            List<float> data = new List<float>();

            BinaryReader reader;
            try
            {
                reader = new BinaryReader(File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read));
            }
            catch (Exception exp)
            {
                errMsg = exp.Message;
                return null;
            }

            try
            {
                // One byte is read per iteration for the stream's full length, so the list ends
                // with one sample per file byte.
                for (long i = 0; i < reader.BaseStream.Length; i++)
                {
                    byte by = reader.ReadByte();


                    // Flips the top bit so unsigned bytes map onto the signed scale below; 0
                    // becomes 128 and 128 becomes 0.
                    if (ct == ToggleState.Disabled)
                    {
                        if (by<=127)
                        {
                            by += 128;
                        }
                        else
                        {
                            by -= 128;
                        }
                    }


                    // Centres on 128 and scales to slightly under full range: byte 0 gives -0.999,
                    // 128 gives 0 and 255 gives about 0.991.
                    float fl = (by - 128);
                    fl = fl / 128.0f;
                    fl = fl * 0.999f;

                    data.Add(fl);
                }
                if (reader != null)
                {
                    reader.Close();
                }
            }
            catch (Exception exp)
            {
                errMsg = exp.Message;
                if (reader != null)
                {
                    reader.Close();
                }
                return null;
            }
            return data;
        }




        public SampleTrack LoadWave(string path)
        {
            NAudio.Wave.WaveFileReader reader = null;
            try
            {
                SampleTrack track = new SampleTrack();

                reader = new NAudio.Wave.WaveFileReader(path);
                track.SampleRate = reader.WaveFormat.SampleRate;

                float fl = 0;
                // The bound is a byte count, larger than the number of frames, so the loop ends at
                // the break when ReadNextSampleFrame returns null.
                for (long i = 0; i < reader.Length; i++)
                {
                    float[] samples = reader.ReadNextSampleFrame();
                    if (samples==null)
                    {
                        break;
                    }
                    fl = 0;
                    for (int sa = 0; sa < samples.Length; sa++)
                    {
                        fl += samples[sa];
                    }
                    // Averages the channels: a stereo frame of 0.5 and -0.1 becomes 0.2.
                    fl = fl / samples.Length;

                    track.Samples.Add(fl);
                }

                reader.Dispose();

                return track;
            }
            catch (Exception)
            {
                // Unlike LoadRawSamples, no error message is passed back; the caller only sees
                // null.
                if (reader != null)
                {
                    reader.Dispose();
                }
                return null;
            }
        }
    }
}
