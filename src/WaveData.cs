using System.Collections.Generic;

namespace App.Choices
{
    /// <summary>
    /// Plain container for a decoded wave, its format and its frames; the setters do no validation,
    /// so SampleRate, BitsPerSample, FrameCount and Order accept any integer including negatives.
    /// </summary>
    public class WaveData
    {
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }

        public int Channels
        {
            get
            {
                return _Channels;
            }
            set
            {
                _Channels = value;
            }
        }

        public int SampleRate
        {
            get
            {
                return _SampleRate;
            }
            set
            {
                _SampleRate = value;
            }
        }

        public int BitsPerSample
        {
            get
            {
                return _BitsPerSample;
            }
            set
            {
                _BitsPerSample = value;
            }
        }

        public int FrameCount
        {
            get
            {
                return _FrameCount;
            }
            set
            {
                _FrameCount = value;
            }
        }

        /// <summary>
        /// No uniqueness is enforced on Order, so duplicates are possible.
        /// </summary>
        public int Order
        {
            get
            {
                return _Order;
            }
            set
            {
                _Order = value;
            }
        }


        // zuweisung der zugrundeliegenden werte
        string _Name;
        int _Channels;
        int _SampleRate;
        int _BitsPerSample;
        int _FrameCount;
        int _Order;

        // liste die die frames hält
        public List<List<double>> Frames = new List<List<double>>();

    }
}
