/*
 * Holds one sample's playback settings (region, loop mode, key range, envelope and volume) and
 * converts them to bytes in two layouts. SerializeFields and ParseBytes form the round-trip record
 * used inside bank files. ToByteArray builds a different, packed record that adds DataOffset and
 * sample kind and combines octaves and notes into note numbers. The properties are plain accessors
 * with editor descriptions. BaseRate and Samples are hidden from property browsers and appear in
 * neither layout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;

namespace App.Choices
{
	public class WaveSample : ICloneable
	{
		/// <summary>
		/// Equals the byte count ToByteArray emits when LoopKind and SampleKind each match one of
		/// its switch cases.
		/// </summary>
		public int RecordSize = 21;

		public ushort playbackRate = 16000;

		public double keyTracking = 1.0;

		/// <summary>
		/// 0xFF is the default and makes ToString print a fixed text instead of an index.
		/// </summary>
		private byte waveIndex = 0xFF;

		private byte lowOctave = 2;

		private byte highOctave = 7;

		private byte rootOctave = 4;

		/// <summary>
		/// Sustain, release and volume start at their maximum, 255.
		/// </summary>
		private byte sustainLevel = 0xFF;

		private byte releaseRate = 0xFF;

		private byte volume = 0xFF;

		public LoopMode Loop;

		public BitDepth Kind;

		public ushort DataOffset;

		private ushort startOffset;

		private ushort length;

		private ushort loopEndOffset;

		private Note lowNote;

		private Note highNote;

		private Note rootNote;

		private bool noRetrigger;

		private bool fixedPitch;

		private byte attackRate;

		private byte decayRate;

		private bool dirty;

		[Browsable(false)]
		public List<float> Samples = new List<float>();

		/// <summary>
		/// SampleVoice steps through the wave at BaseRate/48000 per output sample. BaseRate is
		/// separate from PlaybackRate and is not serialized.
		/// </summary>
		[Browsable(false)]
		public double BaseRate = 16000.0;

		[Description("How fast to play the wave data at the root note specified. Can be tweaked to fine tune")]
		public ushort PlaybackRate
		{
			get
			{
				return playbackRate;
			}
			set
			{
				playbackRate = value;
			}
		}

		/// <summary>
		/// The setter does not clamp. Both byte layouts scale the value by 16383 into 16 bits, so 0
		/// to 4 fits, and 1.0 is stored as 16383.
		/// </summary>
		[Description("How much to track the keyboard (valid range 0-2), 1 = full note tracking")]
		public double KeyTracking
		{
			get
			{
				return keyTracking;
			}
			set
			{
				keyTracking = value;
			}
		}

		[Description("How to loop or if not to")]
		public LoopMode LoopKind
		{
			get
			{
				return Loop;
			}
			set
			{
				Loop = value;
			}
		}

		[Description("Sample type (8/16 bit) - 8 bit supported only now")]
		public BitDepth SampleKind
		{
			get
			{
				return Kind;
			}
			set
			{
				Kind = value;
			}
		}

		[Description("This allows you to start somewhere else in a wave. Loop sub still applies if used and can be for the whole wave.")]
		public ushort StartOffset
		{
			get
			{
				return startOffset;
			}
			set
			{
				startOffset = value;
			}
		}

		[Description("Which wave sample to use in the wave list")]
		public byte WaveIndex
		{
			get
			{
				return waveIndex;
			}
			set
			{
				waveIndex = value;
			}
		}

		[Description("How long to play the sample for. ")]
		public ushort Length
		{
			get
			{
				return length;
			}
			set
			{
				length = value;
			}
		}

		[Description("Number of samples to subtract from the end to loop(NOT the absolute loop point)")]
		public ushort LoopEndOffset
		{
			get
			{
				return loopEndOffset;
			}
			set
			{
				loopEndOffset = value;
			}
		}

		[Description("Lowest note NAME this sample will play on. This will be played at the base sample rate.")]
		public Note LowNote
		{
			get
			{
				return lowNote;
			}
			set
			{
				lowNote = value;
			}
		}

		[Description("Lowest note OCTAVE this sample will play on. This will be played at the base sample rate.")]
		public byte LowOctave
		{
			get
			{
				return lowOctave;
			}
			set
			{
				lowOctave = value;
			}
		}

		[Description("Highest note NAME this sample will play on. ")]
		public Note HighNote
		{
			get
			{
				return highNote;
			}
			set
			{
				highNote = value;
			}
		}

		[Description("Highest note OCTAVE this sample will play on. ")]
		public byte HighOctave
		{
			get
			{
				return highOctave;
			}
			set
			{
				highOctave = value;
			}
		}

		[Description("Root Note Octave")]
		public byte RootOctave
		{
			get
			{
				return rootOctave;
			}
			set
			{
				rootOctave = value;
			}
		}

		[Description("Root note for the sample. This is what note will be played at the specified sample rate.")]
		public Note RootNote
		{
			get
			{
				return rootNote;
			}
			set
			{
				rootNote = value;
			}
		}

		[Description("If selected, and the SAME sample is retriggered, it will not restart")]
		public bool NoRetrigger
		{
			get
			{
				return noRetrigger;
			}
			set
			{
				noRetrigger = value;
			}
		}

		[Description("If selected, sample pitch is fixed at the root rate")]
		public bool FixedPitch
		{
			get
			{
				return fixedPitch;
			}
			set
			{
				fixedPitch = value;
			}
		}

		[Description("Sets the amplitude EG attack rate. Lower values = quicker attack.\r\n Valid range 0-255")]
		public byte AttackRate
		{
			get
			{
				return attackRate;
			}
			set
			{
				attackRate = value;
			}
		}

		[Description("Sets the amplitude EG decay rate. Lower values = quicker decay.\r\n Valid range 0-255")]
		public byte DecayRate
		{
			get
			{
				return decayRate;
			}
			set
			{
				decayRate = value;
			}
		}

		[Description("Sets the amplitude EG sustain level.\r\n Valid range 0-255")]
		public byte SustainLevel
		{
			get
			{
				return sustainLevel;
			}
			set
			{
				sustainLevel = value;
			}
		}

		[Description("Sets the amplitude EG release rate. Lower values = quicker release.\r\n Valid range 0-255")]
		public byte ReleaseRate
		{
			get
			{
				return releaseRate;
			}
			set
			{
				releaseRate = value;
			}
		}

		[Description("Overall volume\r\nValud range 0-255")]
		public byte Volume
		{
			get
			{
				return volume;
			}
			set
			{
				volume = value;
			}
		}

		public WaveSample()
		{
			Logger.Log(Text.StringTable.GetString355());
		}

		/// <summary>
		/// The dirty flag is stored in both byte layouts and restored by ParseBytes.
		/// </summary>
		public bool IsDirty()
		{
			return this.dirty;
		}

		public void SetDirty(bool value)
		{
			this.dirty = value;
		}

		/// <summary>
		/// Produces 26 bytes in the order ParseBytes reads them: nine single-byte settings, three
		/// flag bytes of 0 or 1, five 16-bit values high byte first, three note bytes and the loop
		/// mode. SampleKind, DataOffset, BaseRate and Samples are not included.
		/// </summary>
		public List<byte> SerializeFields()
		{
			List<byte> data = new List<byte> {
				this.Volume,
				this.AttackRate,
				this.DecayRate,
				this.HighOctave,
				this.ReleaseRate,
				this.RootOctave,
				this.SustainLevel,
				this.WaveIndex
			};
			data.Add(this.LowOctave);
			data.Add(this.ToByte(this.FixedPitch));
			data.Add(this.ToByte(this.NoRetrigger));
			data.Add(this.ToByte(this.IsDirty()));
			data.Add(this.HighByte(this.LoopEndOffset));
			data.Add(this.LowByte(this.LoopEndOffset));
			data.Add(this.HighByte(this.StartOffset));
			data.Add(this.LowByte(this.StartOffset));
			data.Add(this.HighByte(this.Length));
			data.Add(this.LowByte(this.Length));
			data.Add(this.HighByte(this.PlaybackRate));
			data.Add(this.LowByte(this.PlaybackRate));
			// The cast truncates, so KeyTracking 0.5 becomes 8191 rather than 8191.5 and reads
			// back as about 0.49997.
			ushort tracking = (ushort) (this.KeyTracking * 16383.0);
			data.Add(this.HighByte(tracking));
			data.Add(this.LowByte(tracking));
			data.Add((byte) this.HighNote);
			data.Add((byte) this.LowNote);
			data.Add((byte) this.RootNote);
			data.Add((byte) this.LoopKind);
			return data;
		}

		/// <summary>
		/// Reads the 26-byte SerializeFields layout from index 0 and ignores any extra bytes. Short
		/// data throws from the list indexer, and the method returns the exception's message with
		/// the fields read so far already changed.
		/// </summary>
		public string ParseBytes(List<byte> data)
		{
			int index = 0;
			try
			{
				this.Volume = data[index++];
				this.AttackRate = data[index++];
				this.DecayRate = data[index++];
				this.HighOctave = data[index++];
				this.ReleaseRate = data[index++];
				this.RootOctave = data[index++];
				this.SustainLevel = data[index++];
				this.WaveIndex = data[index++];
				this.LowOctave = data[index++];
				byte fixedPitchFlag = data[index++];
				this.FixedPitch = false;
				if (fixedPitchFlag != 0)
				{
					this.FixedPitch = true;
				}
				byte noRetriggerFlag = data[index++];
				this.NoRetrigger = false;
				if (noRetriggerFlag != 0)
				{
					this.NoRetrigger = true;
				}
				byte dirtyFlag = data[index++];
				this.SetDirty(false);
				if (dirtyFlag != 0)
				{
					this.SetDirty(true);
				}
				// Each 16-bit value is rebuilt high byte first, so bytes 0x01 and 0x2C give 300.
				this.LoopEndOffset = data[index++];
				this.LoopEndOffset <<= 8;
				this.LoopEndOffset |= data[index++];
				this.StartOffset = data[index++];
				this.StartOffset <<= 8;
				this.StartOffset |= data[index++];
				this.Length = data[index++];
				this.Length <<= 8;
				this.Length |= data[index++];
				this.PlaybackRate = data[index++];
				this.PlaybackRate <<= 8;
				this.PlaybackRate |= data[index++];
				ushort tracking = data[index++];
				tracking <<= 8;
				tracking |= data[index++];
				double trackingValue = (double) tracking;
				trackingValue /= 16383.0;
				this.KeyTracking = trackingValue;
				this.HighNote = (Note) data[index++];
				this.LowNote = (Note) data[index++];
				this.RootNote = (Note) data[index++];
				this.LoopKind = (LoopMode) data[index++];
			}
			catch (Exception ex)
			{
				return ex.Message;
			}
			return null;
		}

		private byte ToByte(bool value)
		{
			if (value)
			{
				return 1;
			}
			return 0;
		}

		public string Validate(List<byte> data)
		{
			return null;
		}

		/// <summary>
		/// Emits, in order: playback rate and key tracking as 16-bit values high byte first, then
		/// loop mode and sample kind bytes. Then come data offset, length and loop end as 16-bit
		/// values, three note numbers, a flag byte, and finally volume, attack, decay, sustain and
		/// release.
		/// </summary>
		public byte[] ToByteArray()
		{
			List<byte> output = new List<byte>();
			output.Add(this.HighByte(this.playbackRate));
			output.Add(this.LowByte(this.playbackRate));
			ushort tracking = (ushort) (this.KeyTracking * 16383.0);
			output.Add(this.HighByte(tracking));
			output.Add(this.LowByte(tracking));
			// LoopMode maps to 0, 1 or 2 and BitDepth to 0 or 1. A value outside these cases adds
			// no byte and shifts everything after it.
			switch (this.LoopKind)
			{
				case LoopMode.ReverseLoop:
				{
					output.Add(2);
					break;
				}
				case LoopMode.Loop:
				{
					output.Add(1);
					break;
				}
				case LoopMode.OneShot:
				{
					output.Add(0);
					break;
				}
			}
			switch (this.SampleKind)
			{
				case BitDepth.EightBit:
				{
					output.Add(0);
					break;
				}
				case BitDepth.SixteenBit:
				{
					output.Add(1);
					break;
				}
			}
			ushort value = this.DataOffset;
			output.Add(this.HighByte(value));
			output.Add(this.LowByte(value));
			value = this.length;
			// For reverse loops the stored length is reduced by StartOffset, floored at 0. Length
			// 1000 with StartOffset 300 gives 700, and with StartOffset 1200 gives 0.
			if (this.LoopKind == LoopMode.ReverseLoop)
			{
				int shortened = (int) value;
				shortened -= this.StartOffset;
				if (shortened < 0)
				{
					shortened = 0;
				}
				value = (ushort) shortened;
			}
			output.Add(this.HighByte(value));
			output.Add(this.LowByte(value));
			// This changes the stored loopEndOffset, not just the output, keeping it below Length.
			// For example, Length 500 gives 499, and Length 0 gives 0.
			if (this.loopEndOffset >= this.Length)
			{
				this.loopEndOffset = this.Length;
				if (this.loopEndOffset > 0)
				{
					this.loopEndOffset -= 1;
				}
			}
			output.Add(this.HighByte(this.loopEndOffset));
			output.Add(this.LowByte(this.loopEndOffset));
			// Each note is octave × 12 + note value. Shifting left 8 and taking the high byte
			// keeps only the low 8 bits of that sum, so LowOctave 2 with a note value of 3 gives
			// 27.
			ushort note = (ushort) (this.LowOctave * 12);
			note += (ushort) this.LowNote;
			note <<= 8;
			output.Add(this.HighByte(note));
			note = (ushort) (this.HighOctave * 12);
			note += (ushort) this.HighNote;
			note <<= 8;
			output.Add(this.HighByte(note));
			note = (ushort) (this.RootOctave * 12);
			note += (ushort) this.RootNote;
			note <<= 8;
			output.Add(this.HighByte(note));
			// Bit 7 is NoRetrigger, bit 6 is FixedPitch and bit 5 is the dirty flag; the low five
			// bits stay 0.
			byte flags = 0;
			if (this.NoRetrigger)
			{
				flags |= 128;
			}
			if (this.FixedPitch)
			{
				flags |= 64;
			}
			if (this.IsDirty())
			{
				flags |= 32;
			}
			output.Add(flags);
			output.Add(this.Volume);
			output.Add(this.AttackRate);
			output.Add(this.DecayRate);
			output.Add(this.SustainLevel);
			output.Add(this.ReleaseRate);
			return output.ToArray();
		}

		/// <summary>
		/// HighByte(0x1234) is 0x12 and LowByte(0x1234) is 0x34. Every 16-bit value in both layouts
		/// is written high byte first.
		/// </summary>
		private byte HighByte(ushort value)
		{
			return (byte) (value >> 8);
		}

		private byte LowByte(ushort value)
		{
			return (byte) (value & 0xFF);
		}

		/// <summary>
		/// Copies only the data offset, loop end, loop mode, length, playback rate, sample kind,
		/// key tracking and wave index. Every other setting starts from the constructor defaults,
		/// including the envelope, notes, octaves, flags, StartOffset, BaseRate and Samples.
		/// </summary>
		public object Clone()
		{
			WaveSample copy = new WaveSample();
			copy.DataOffset = this.DataOffset;
			copy.loopEndOffset = this.loopEndOffset;
			copy.LoopKind = this.LoopKind;
			copy.length = this.length;
			copy.playbackRate = this.playbackRate;
			copy.SampleKind = this.SampleKind;
			copy.KeyTracking = this.KeyTracking;
			copy.WaveIndex = this.WaveIndex;
			return copy;
		}

		public override string ToString()
		{
			StringBuilder text = new StringBuilder();
			if (this.WaveIndex != 0xFF)
			{
				text.Append(Text.StringTable.GetString356() + this.WaveIndex.ToString());
			}
			else
			{
				text.Append(Text.StringTable.GetString357());
			}
			return text.ToString();
		}
	}
}
