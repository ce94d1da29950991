/*
 * Parses a chunked audio file with 8- or 16-bit samples into a WaveData with one list of doubles
 * per channel, scaled to about -1 to 1; it also provides StripCell, a small counter record with a
 * text form. LoadWave walks the header in file order with ReadString and ReadInteger, both of
 * which pull single bytes from the same BinaryReader, so the reads cannot be reordered. Each
 * failure closes the reader, writes a message into error and returns null, and anything thrown
 * while parsing is handled the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Text;

namespace App.Choices
{
    public class StripCell
    {
        public int Total;
        public int Step;
        public bool IsEnabled;
        public int Count;

        /// <summary>
        /// The text is a state prefix chosen by IsEnabled, then Count, a separator, Total and a
        /// closing piece, all from the string table.
        /// </summary>
        public override string ToString()
        {
            StringBuilder SBuild = new StringBuilder();

            if (!IsEnabled)
            {
                SBuild.Append(StringTable.GetString334());
            }
            else
            {
                SBuild.Append(StringTable.GetString335());
            }
            SBuild.Append(Count.ToString());
            SBuild.Append(StringTable.GetString336());
            SBuild.Append(Total.ToString());
            SBuild.Append(StringTable.GetString337());

            return SBuild.ToString();
        }
    }

    class WavReader
    {
        /// <summary>
        /// Returns null and sets error on failure; error can also be set on success when the file
        /// has more than two channels.
        /// </summary>
        public WaveData LoadWave(string path, ref string error)
        {
            WaveData newWave;
            BinaryReader BReader;
            try
            {
                // Opened with FileShare.Read so that other readers can keep the file open at the
                // same time.
                BReader = new BinaryReader(File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read));                
            }
            catch (Exception E)
            {
                error = E.Message;
                return null;
            }
            
            try
            {
                newWave = new WaveData();
                newWave.Name = path;
                // 44 bytes is the smallest length the header reads below need before any sample
                // data.
                if (BReader.BaseStream.Length < 44)
                {
                    error = StringTable.GetString338();
                    if (BReader != null)
                    {
                        BReader.Close();
                    }
                    return null;
                }

                if (ReadString(ref BReader, 4) != StringTable.GetString339())
                {
                    error = StringTable.GetString340();
                    if (BReader != null)
                    {
                        BReader.Close();
                    }
                    return null;
                }

                // A four-byte size field is read and ignored.
                ReadInteger(ref BReader, 4);
                if (ReadString(ref BReader, 8) != StringTable.GetString341())
                {
                    if (BReader != null)
                    {
                        BReader.Close();
                    }
                    error = StringTable.GetString342();
                    return null;
                }
                // Format chunk length, used below to skip any bytes beyond the 16 that are parsed.
                int FormatLength = ReadInteger(ref BReader, 4);
                // The format code must be 1; any other value is rejected.
                if (ReadInteger(ref BReader, 2) != 1)
                {
                    if (BReader != null)
                    {
                        BReader.Close();
                    }
                    error = StringTable.GetString343();
                    return null;
                }

                int Channels = ReadInteger(ref BReader, 2);
                if (Channels <= 0)
                {
                    if (BReader != null)
                    {
                        BReader.Close();
                    }
                    error = StringTable.GetString344();
                    return null;
                }

                // More than two channels only records a message; loading continues and every
                // channel is decoded.
                if (Channels > 2)
                {
                    error = StringTable.GetString345() + Channels.ToString() + StringTable.GetString346();
                }

                int SampleRate = ReadInteger(ref BReader,4);
                // The next six bytes are read and ignored; the sample size is taken from Bits
                // alone.
                ReadInteger(ref BReader,4);
                ReadInteger(ref BReader,2);
                int Bits = ReadInteger(ref BReader,2);
                // The fields above fill 16 bytes; a longer format chunk, e.g. 18 bytes with its
                // extension size, has the rest skipped.
                for (int i = 16; i < FormatLength; i++)
                {
                    BReader.ReadByte();
                }

                // Searches for the sample data tag, skipping other chunks by their stated length.
                // The fourth id that does not match fails the load, so at most three chunks can be
                // skipped.
                bool EndF = false;
                int Tries = 0;
                while (!EndF)
                {
                    if (ReadString(ref BReader, 4) == StringTable.GetString347())
                    {
                        EndF = true;
                    }
                    else
                    {
                        Tries++;
                        if (Tries >= 4)
                        {
                            error = StringTable.GetString348();
                            if (BReader != null)
                            {
                                BReader.Close();
                            }
                            return null;
                        }
                        int BlockLength = ReadInteger(ref BReader, 4);
                        for (int i = 0; i < BlockLength; i++)
                        {
                            BReader.ReadByte();
                        }
                    }
                }

                // Size of the data chunk in bytes.
                int DataSize = ReadInteger(ref BReader, 4);
                
                newWave.BitsPerSample = Bits;
                newWave.SampleRate = SampleRate;
                newWave.Channels = Channels;

                bool IGot = false;
                if (Bits == 8 || Bits == 16)
                {
                    IGot = true;
                }

                if (!IGot)
                {
                    error = StringTable.GetString349();
                    if (BReader != null)
                    {
                        BReader.Close();
                    }
                    return null;
                }

                newWave.Frames.Clear();

                // Turns the byte count into frames per channel; for example, 176400 bytes of
                // 16-bit stereo give 88200 and then 44100 frames.
                if (Channels > 0)
                {
                    DataSize = DataSize / Channels;
                }

                if (Bits == 16)
                {
                    DataSize = DataSize / 2;
                }

                for (int i = 0; i < Channels; i++)
                {
                    newWave.Frames.Add(new List<double>());
                }

                // Samples are interleaved, so each frame reads one value per channel in turn. A
                // short file makes ReadByte throw, and the catch turns that into a null result.
                for (int i = 0; i < DataSize; i++)
                {
                    if (Bits == 8)
                    {
                        for (int j = 0; j < Channels; j++)
                        {
                            // 8-bit values are unsigned: 0 maps to -1, 128 to 0 and 255 to
                            // 0.9921875.
                            double IValue = (double)BReader.ReadByte();
                            IValue -= 128;
                            IValue /= 128;
                            newWave.Frames[j].Add(IValue);
                        }
                    }
                    else if (Bits == 16)
                    {
                        for (int j = 0; j < Channels; j++)
                        {
                            // 16-bit values are signed little-endian with the low byte first;
                            // 0x8000 maps to -1 and 0x7FFF to about 0.99997.
                            byte Frist = (byte)BReader.ReadByte();
                            double Second = (Int16)((byte)BReader.ReadByte() << 8 | Frist);
                            Second /= 32768d;
                            newWave.Frames[j].Add(Second);
                        }
                    }
                }

                if (BReader != null)
                {
                    BReader.Close();
                }

                return newWave;
            }
            catch (Exception EX)
            {
                // Catches errors thrown anywhere after opening, including end of stream, so the
                // reader is always closed before returning null.
                if (BReader != null)
                {
                    BReader.Close();
                }
                error = EX.Message;
                return null;
            }       
        }

        /// <summary>
        /// Reads R bytes as a little-endian integer: the first loop packs them with the first byte
        /// highest, and the second reverses the byte order. Example: bytes 0x44 0xAC 0x00 0x00 pack
        /// to 0x44AC0000 and come back as 0x0000AC44, which is 44100.
        /// </summary>
        private int ReadInteger(ref BinaryReader BRl, int R)
        {
            int Sample = 0;
            int Temp = 0;
            int RCount = R;
            while (RCount > 0)
            {
                RCount--;
                byte Val = BRl.ReadByte();
                Sample = Sample | Val;
                if (RCount > 0)
                {
                    Sample = Sample << 8;
                }
            }

            
            while (R > 0)
            {
                R--;
                Temp = Temp | (Sample & 0xff);
                Sample = Sample >> 8;
                if (R > 0)
                {
                    Temp = Temp << 8;
                }
            }

            return Temp;
        }

        /// <summary>
        /// Each byte becomes one char unchanged, so the result has exactly R characters to compare
        /// with the table tags.
        /// </summary>
        private string ReadString(ref BinaryReader BRl, int R)
        {
            StringBuilder SB = new StringBuilder();

            for (int i = 0; i < R; i++)
            {
                char Val = (char)BRl.ReadByte();
                SB.Append(Val);
            }
            return SB.ToString();
        }

    }
}
