// Stand-in for the sound card (NAudio.WinMM's WaveOutEvent calls Windows' winmm.dll): a background
// thread pulls DesiredLatency / NumberOfBuffers milliseconds of audio from the provider at that
// pace; when the environment variable WAVEOUT_FILE names a file, what it pulls is written there as
// a WAV file, otherwise it is dropped.
using System;
using System.Threading;

namespace NAudio.Wave
{
    public class WaveOutEvent
    {
        public int DesiredLatency { get; set; }

        public int NumberOfBuffers { get; set; }

        IWaveProvider provider;
        Thread thread;
        volatile bool playing;

        public void Init(IWaveProvider waveProvider)
        {
            provider = waveProvider;
        }

        public void Play()
        {
            if (playing)
            {
                return;
            }
            playing = true;
            thread = new Thread(Pump) { IsBackground = true };
            thread.Start();
        }

        public void Stop()
        {
            playing = false;
            if (thread != null && thread != Thread.CurrentThread)
            {
                thread.Join();
            }
        }

        public void Dispose()
        {
            Stop();
        }

        void Pump()
        {
            int period = Math.Max(1, DesiredLatency / Math.Max(1, NumberOfBuffers));
            WaveFormat format = provider.WaveFormat;
            byte[] buffer = new byte[format.AverageBytesPerSecond * period / 1000 / format.BlockAlign * format.BlockAlign];
            string path = Environment.GetEnvironmentVariable("WAVEOUT_FILE");
            WaveFileWriter writer = string.IsNullOrEmpty(path) ? null : new WaveFileWriter(path, format);
            try
            {
                while (playing)
                {
                    int read = provider.Read(buffer, 0, buffer.Length);
                    if (writer != null)
                    {
                        writer.Write(buffer, 0, read);
                        writer.Flush();
                    }
                    Thread.Sleep(period);
                }
            }
            finally
            {
                if (writer != null)
                {
                    writer.Dispose();
                }
            }
        }
    }
}
