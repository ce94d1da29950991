/*
 * Holds one named track of float samples with a sample rate and an optional list index, and
 * converts it to two byte forms. ToByteSamples turns each sample from -1 to 1 into an unsigned
 * byte from 0 to 255. ToBytes and ReadFromBytes write and read a record made of a zero-terminated
 * name, then the index and the sample rate as 32-bit integers, then the samples as 4-byte floats,
 * all in the machine's byte order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Text;

namespace App.Choices
{
    public class SampleTrack: ICloneable, IPersistable
    {
        private string _Name;
        public List<float> Samples = new List<float>();
        /// <summary>
        /// -1 marks a track without an index, and ToString then leaves out the number prefix.
        /// </summary>
        private int _Index = -1;

        public int SampleRate = 8000;
        
        public SampleTrack()
        {
            Logger.Log(StringTable.GetString473());
        }

        /// <summary>
        /// wandelt den audiostrema in eine standartisierte byteliste.
        /// </summary>
        /// <returns>Audiodaten als Liste von Bytes</returns>
        public List<byte> ToByteSamples()
        {
            List<byte> a = new List<byte>();
            for (int i = 0; i < Samples.Count; i++)
            {
                float d = Samples[i];
                // Values outside -1 to 1 are clamped first; then shifting by one and scaling by
                // 127.5 maps -1 to 0, 0 to 127 after truncation, and 1 to 255.
                d++;
                if (d < 0)
                {
                    d = 0;
                }
                if (d > 2)
                {
                    d = 2;
                }
                d *= 127.5f;
                a.Add( (byte)d );
            }
            return a;
        }

        /// <summary>
        /// Text der das Element im als Listbox repräsentiert.
        /// </summary>
        /// <returns>Elementtext</returns>
        public override string ToString()
        {
            if (_Index >= 0)
            {
                return "#" + _Index.ToString() + StringTable.GetString474() + Name + StringTable.GetString475() + Samples.Count.ToString();
            }
            return Name + StringTable.GetString475() + Samples.Count.ToString();
        }


    #region "Interfaces"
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

        public int Index
        {
            get
            {
                return _Index;
            }
            set
            {
                _Index = value;
            }
        }

        public object Clone()
        {
            SampleTrack a = new SampleTrack();
            // The clone gets its own list, filled element by element, so later changes to either
            // track's samples do not affect the other.
            a.Samples = new List<float>();
            for (int i = 0; i < Samples.Count; i++)
            {
                a.Samples.Add(Samples[i]);
            }
            a.SampleRate = SampleRate;
            a.Index = Index;
            a.Name = Name;
            return a;
        }

        /// <summary>
        /// p is the record's start in c and len is its total length in bytes. Each field read is
        /// subtracted from len, so whatever remains after the name and the two integers is read as
        /// floats, 4 bytes each.
        /// </summary>
        public string ReadFromBytes(List<byte> c, int p, int len)
        {
            string err = null;
            byte[] arr = c.ToArray();
            StringBuilder n = new StringBuilder();
            while (c[p] != 0)
            {
                n.Append( (char)c[p]);
                p++;
                len--;
            }
            p++;
            len--;
            Name = n.ToString();
           
            int i = BitConverter.ToInt32(arr, p);
            Index = i ;
            p += 4;
            len-=4;
            SampleRate = BitConverter.ToInt32(arr, p) ;
            p += 4;
            len -=4;
                   
            Samples.Clear();
            // For the name "ab" and two samples, len is 3 + 8 + 8 = 19; after the header 8 bytes
            // remain, and x takes the values 0 and 4.
            for (int x = 0; x < len; x+= 4)
            {                
                float d = BitConverter.ToSingle(arr, p+ x);
                Samples.Add(d);
            }
           
            return err;
        }

        public List<byte> ToBytes()
        {
            List<byte> c = new List<byte>();
            //NTS
            for (int i = 0; i < Name.Length; i++)
            {
                // Each char is written as its low byte, followed by the zero terminator that
                // ReadFromBytes stops at.
                c.Add((byte)Name[i]);
            }
            c.Add((byte)0);
            //INDEX
            c.AddRange(BitConverter.GetBytes(Index));
            //SampleRate
            c.AddRange(BitConverter.GetBytes(SampleRate));
            for (int i = 0; i < Samples.Count;i++)
            {
                c.AddRange(BitConverter.GetBytes(Samples[i]));
            }
            return c;
        }
        

        #endregion
        
    }
}
