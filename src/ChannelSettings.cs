using System.Collections.Generic;

namespace App.Choices
{
    /// <summary>
    /// Plain container for one channel's settings; the setters do no validation, so Start, Length,
    /// Gain and Order accept any integer including negatives.
    /// </summary>
    public class ChannelSettings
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

        public int Channel
        {
            get
            {
                return _Channel;
            }
            set
            {
                _Channel = value;
            }
        }

        public int Start
        {
            get
            {
                return _Start;
            }
            set
            {
                _Start = value;
            }
        }

        public int Length
        {
            get
            {
                return _Length;
            }
            set
            {
                _Length = value;
            }
        }

        public int Gain
        {
            get
            {
                return _Gain;
            }
            set
            {
                _Gain = value;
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
        int _Channel;
        int _Start;
        int _Length;
        int _Gain;
        int _Order;

        // liste die die frames hält
        public List<List<double>> Frames = new List<List<double>>();

    }
}
