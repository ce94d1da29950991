/*
 * Loads and saves a bank of wave samples, tracks and a label as one binary file, and both methods
 * use the same layout. The layout is an eight-byte header, then a one-byte sample count followed
 * by each sample as a four-byte length and its bytes, then the same for tracks, then the label as
 * single-byte characters ended by a zero byte. Record contents come from
 * WaveSample.SerializeFields and ParseBytes, and from the track's ToBytes and ReadFromBytes. Both
 * methods return a message on failure and null on success.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace App.Choices
{
	internal class SampleBankFile
	{
		/// <summary>
		/// The ref outputs are assigned only after the whole file has parsed, so on any error the
		/// caller's lists and label keep their previous values.
		/// </summary>
		public string ReadBank(string path, ref List<SampleTrack> tracks, ref List<WaveSample> samples, ref string label)
		{
			try
			{
				using (BinaryReader reader = new BinaryReader(File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read)))
				{
					// Nine bytes is the header plus the sample count, so shorter files get a fixed
					// message instead of a read exception.
					if (reader.BaseStream.Length < 9)
					{
						return Text.StringTable.GetString350();
					}
					StringBuilder header = new StringBuilder();
					for (int i = 0; i < 8; i++)
					{
						byte value = reader.ReadByte();
						header.Append((char) value);
					}
					if (header.ToString() != Text.StringTable.GetString351())
					{
						return Text.StringTable.GetString352();
					}
					byte sampleCount = reader.ReadByte();
					List<WaveSample> loadedSamples = new List<WaveSample>();
					for (int i = 0; i < sampleCount; i++)
					{
						// Lengths use BitConverter's platform byte order, matching WriteBank. If
						// the file is cut short, a read throws and the catch returns its message.
						int size = BitConverter.ToInt32(reader.ReadBytes(4), 0);
						List<byte> data = new List<byte>();
						for (int j = 0; j < size; j++)
						{
							data.Add(reader.ReadByte());
						}
						WaveSample sample = new WaveSample();
						string error = sample.ParseBytes(data);
						if (error != null)
						{
							return error;
						}
						loadedSamples.Add(sample);
					}
					byte trackCount = reader.ReadByte();
					List<SampleTrack> loadedTracks = new List<SampleTrack>();
					for (int i = 0; i < trackCount; i++)
					{
						int size = BitConverter.ToInt32(reader.ReadBytes(4), 0);
						List<byte> data = new List<byte>();
						for (int j = 0; j < size; j++)
						{
							data.Add(reader.ReadByte());
						}
						SampleTrack track = new SampleTrack();
						string error = track.ReadFromBytes(data, 0, data.Count);
						if (error != null)
						{
							return error;
						}
						loadedTracks.Add(track);
					}
					StringBuilder text = new StringBuilder();
					byte character = reader.ReadByte();
					// A file that ends before the zero terminator throws here, so the terminator
					// is required.
					while (character > 0)
					{
						text.Append((char) character);
						character = reader.ReadByte();
					}
					tracks = loadedTracks;
					samples = loadedSamples;
					label = text.ToString();
					return null;
				}
			}
			catch (Exception ex)
			{
				return ex.Message;
			}
		}

		public string WriteBank(string path, List<SampleTrack> tracks, List<WaveSample> samples, string label)
		{
			try
			{
				List<byte> output = new List<byte>();
				output.Add(83);
				output.Add(77);
				output.Add(80);
				output.Add(76);
				output.Add(80);
				output.Add(82);
				output.Add(74);
				output.Add(49);
				// Counts are stored in one byte, so a bank holds 0 to 255 samples and 0 to 255
				// tracks.
				output.Add((byte) samples.Count);
				for (int i = 0; i < samples.Count; i++)
				{
					List<byte> data = samples[i].SerializeFields();
					output.AddRange(BitConverter.GetBytes(data.Count));
					output.AddRange(data);
				}
				output.Add((byte) tracks.Count);
				for (int i = 0; i < tracks.Count; i++)
				{
					List<byte> data = new List<byte>();
					data.AddRange(tracks[i].ToBytes());
					output.AddRange(BitConverter.GetBytes(data.Count));
					output.AddRange(data);
				}
				for (int i = 0; i < label.Length; i++)
				{
					output.Add((byte) label[i]);
				}
				output.Add(0);
				try
				{
					using (BinaryWriter writer = new BinaryWriter(File.Open(path, FileMode.Create)))
					{
						for (int i = 0; i < output.Count; i++)
						{
							writer.Write(output[i]);
						}
					}
					return null;
				}
				catch (Exception ex)
				{
					return ex.Message;
				}
			}
			catch (Exception ex)
			{
				return ex.Message;
			}
		}
	}
}
