/*
 * Renders one playing voice from a WaveSample's settings and a SampleTrack's sample values. It
 * steps through the values at the sample's BaseRate against a 48000 Hz output, and scales each
 * value by an attack-decay-sustain-release envelope and by the sample's volume. Callers start and
 * stop the note with SetPlaying and pull audio with RenderBlock. RenderBlock also clears the
 * playing flag when one-shot or looped playback runs off the end. Wave and Sample must both be
 * set, or only silence is produced.
 */
using System;

namespace App.Choices
{
	internal class SampleVoice
	{
		private bool isPlaying;

		private bool wasPlaying;

		public SampleTrack Wave;

		public WaveSample Sample;

		private double position;

		/// <summary>
		/// Stages are 0 attack, 1 decay, 2 sustain and 3 release. Starting in release with level 0
		/// keeps a new voice silent.
		/// </summary>
		private int envelopeStage = 3;

		private double attackStep;

		private double decayStep;

		private double sustainLevel;

		private double releaseStep;

		private double envelopeLevel;

		private int tickCounter;

		public SampleVoice()
		{
			Logger.Log(Text.StringTable.GetString358());
		}

		/// <summary>
		/// Release never ends the note; it only holds the level at 0.
		/// </summary>
		private void UpdateEnvelope()
		{
			switch (this.envelopeStage)
			{
				case 0:
				{
					this.envelopeLevel += this.attackStep;
					if (this.envelopeLevel >= 1.0)
					{
						this.envelopeLevel = 1.0;
						this.envelopeStage = 1;
					}
					break;
				}
				case 1:
				{
					this.envelopeLevel -= this.decayStep;
					if (this.envelopeLevel <= this.sustainLevel)
					{
						this.envelopeLevel = this.sustainLevel;
						this.envelopeStage = 2;
					}
					break;
				}
				case 2:
				{
					this.envelopeLevel = this.sustainLevel;
					break;
				}
				default:
				{
					this.envelopeStage = 3;
					this.envelopeLevel -= this.releaseStep;
					if (this.envelopeLevel <= 0.0)
					{
						this.envelopeLevel = 0.0;
					}
					break;
				}
			}
		}

		public void RenderBlock(ref float[] buffer, int count)
		{
			if (this.Sample == null || this.Wave == null)
			{
				for (int i = 0; i < count; i++)
				{
					buffer[i] = 0f;
				}
				return;
			}
			double loopEnd = (double) (this.Sample.Length + this.Sample.LoopEndOffset);
			// This is the number of source samples advanced per output sample. A BaseRate of 16000
			// gives 1/3, so each source value is output roughly three times.
			double step = this.Sample.BaseRate / 48000.0;
			float value = 0f;
			for (int i = 0; i < count; i++)
			{
				// Masking with 63 wraps the counter from 63 to 0, so the envelope advances once
				// per 64 output samples.
				this.tickCounter++;
				this.tickCounter &= 63;
				if (this.tickCounter == 0)
				{
					this.UpdateEnvelope();
				}
				// Note on and off are detected once, against the state of the previous sample. A
				// change made between calls takes effect on the first sample of the next block.
				if (this.isPlaying != this.wasPlaying)
				{
					this.wasPlaying = this.isPlaying;
					if (this.isPlaying)
					{
						if (!this.Sample.NoRetrigger)
						{
							this.position = (double) this.Sample.StartOffset;
						}
						this.envelopeLevel = 0.0;
						this.attackStep = this.RateToStep(this.Sample.AttackRate);
						this.decayStep = this.RateToStep(this.Sample.DecayRate);
						this.sustainLevel = (double) this.Sample.SustainLevel;
						this.sustainLevel /= 255.0;
						this.releaseStep = this.RateToStep(this.Sample.ReleaseRate);
						this.envelopeStage = 0;
					}
					else
					{
						this.envelopeStage = 3;
					}
				}
				LoopMode loopKind = this.Sample.LoopKind;
				switch (loopKind)
				{
					case LoopMode.OneShot:
					{
						this.position += step;
						if (this.position >= this.Sample.Length + this.Sample.StartOffset)
						{
							this.position = this.Sample.Length + this.Sample.StartOffset;
							this.isPlaying = false;
							value = 0f;
						}
						else if ((int) this.position >= this.Wave.Samples.Count)
						{
							this.position = (double) (this.Wave.Samples.Count - 1);
							this.envelopeStage = 3;
							value = 0f;
							this.envelopeLevel = 0.0;
							this.isPlaying = false;
						}
						else
						{
							value = this.Wave.Samples[(int) this.position];
						}
						break;
					}
					// When the position passes StartOffset + Length, it steps back LoopEndOffset
					// samples, repeating the last stretch. With StartOffset 100, Length 1000 and
					// LoopEndOffset 200, reaching 1100 drops the position to 900. With
					// LoopEndOffset 0 the position stays past the end, and the check below stops
					// the note and resets the position to 0.
					case LoopMode.Loop:
					{
						this.position += step;
						if (this.position >= this.Sample.Length + this.Sample.StartOffset)
						{
							this.position -= (double) this.Sample.LoopEndOffset;
							if (this.position >= this.Wave.Samples.Count)
							{
								this.position = (double) (this.Wave.Samples.Count - 1);
							}
						}
						if (this.position < 0.0)
						{
							this.position = 0.0;
						}
						if (this.position >= this.Sample.Length + this.Sample.StartOffset)
						{
							Console.WriteLine(Text.StringTable.GetString359() + this.position.ToString());
							this.isPlaying = false;
							this.position = 0.0;
						}
						if (this.position < this.Wave.Samples.Count)
						{
							value = this.Wave.Samples[(int) this.position];
						}
						else
						{
							value = 0f;
						}
						break;
					}
					// Forward play runs to Length, and positions past Length are mirrored so
					// reading goes backward. At Length + LoopEndOffset the position drops by twice
					// the offset. With Length 1000 and offset 200, reads go from 1000 down to 800,
					// then from 800 up to 1000, and repeat.
					case LoopMode.ReverseLoop:
					{
						this.position += step;
						if (this.position >= loopEnd)
						{
							this.position -= (double) this.Sample.LoopEndOffset;
							this.position -= (double) this.Sample.LoopEndOffset;
						}
						double readPosition = this.position;
						if (readPosition > (double) this.Sample.Length)
						{
							readPosition = (double) (this.Sample.Length - (this.position - this.Sample.Length));
						}
						if (readPosition < 0.0)
						{
							readPosition = 0.0;
						}
						if (readPosition >= this.Wave.Samples.Count)
						{
							Console.WriteLine(Text.StringTable.GetString360());
							readPosition = (double) (this.Wave.Samples.Count - 1);
						}
						value = this.Wave.Samples[(int) readPosition];
						break;
					}
				}
				double output = (double) value * this.envelopeLevel;
				double gain = (double) this.Sample.Volume;
				gain /= 255.0;
				output *= gain;
				buffer[i] = (float) output;
			}
			this.wasPlaying = this.isPlaying;
		}

		/// <summary>
		/// Rate 0 gives a full step, reaching the target in one envelope update. Below 128 the step
		/// is 1/(16·rate), otherwise 1/(32·rate). Rate 10 gives 1/160, so an attack takes 160
		/// updates, about 10240 output samples.
		/// </summary>
		private double RateToStep(byte rate)
		{
			double step = 0.0;
			double scaled = (double) rate;
			if (rate == 0)
			{
				return 1.0;
			}
			if (rate < 128)
			{
				scaled *= 16.0;
				step = 1.0 / scaled;
			}
			else
			{
				scaled *= 32.0;
				step = 1.0 / scaled;
			}
			return step;
		}

		public bool GetIsPlaying()
		{
			return this.isPlaying;
		}

		public void SetPlaying(bool value)
		{
			this.isPlaying = value;
		}
	}
}
