/*
 * Edits one WaveSample through text boxes, knobs, check boxes, a loop-mode combo and two key
 * strips. ShowPatch fills the controls from a sample and sets m_disableDataChangeEventOnInit so
 * that filling them raises no Changed. After that, each user edit raises Changed. Text edits are
 * reduced to digits and then checked by CheckValues, which colors each box red or black. ReadPatch
 * treats that color as the validation result and parses the controls back into a new WaveSample,
 * or returns null with a message. Pressing a key on either strip raises PitchChanged to start a
 * preview, releasing it raises PitchChanged to stop it, and dragging on the rate box changes the
 * rate and replays the last pressed key.
 */
using System;
using System.Text;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Text;

namespace App.Choices
{	
	/// <summary>
	/// Editor panel for a single wave sample entry.
	/// </summary>
	public class SamplerPanel : UserControl
	{		
		/// <summary>
		/// Represent a function to execute if an event occures
		/// </summary>
		public delegate void ChangedHandler();

		/// <summary>
		/// Represent a function to excute to trigger the playback of the current wave data
		/// </summary>
		public delegate void PitchChangedHandler(bool enable, int key, double hertz);

		/// <summary>
		/// Passed to Invoke by RateTextBox_MouseMove so that SetPos runs on the panel's thread.
		/// </summary>
		private delegate void SetValueHandler(int value);

		/// <summary>
		/// Passed to Invoke by RequestShowPatch to run ShowPatch with its argument on the panel's
		/// thread.
		/// </summary>
		private delegate void ShowPatchHandler(WaveSample data);

		/// <summary>
		/// Occurs when the user changes the edited data
		/// </summary>
		public event ChangedHandler Changed;

		/// <summary>
		/// Occurs when a note preview has to start or stop
		/// </summary>
		public event PitchChangedHandler PitchChanged;
				
		/// <summary>
		/// True only while ShowPatch fills the controls; every Changed raiser checks it, so loading
		/// a sample does not count as a user edit.
		/// </summary>
		private bool m_disableDataChangeEventOnInit = false;
		/// <summary>
		/// Read by ReadPatch and both preview handlers, which do nothing or return an error while
		/// it is false.
		/// </summary>
		private bool m_controlsEnabled = false;
		/// <summary>
		/// Its item count gives the valid range for the wave index, and the previews need at least
		/// one item.
		/// </summary>
		public System.Windows.Forms.ListBox NoteList;
		private bool m_mouseDown = false;
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.GroupBox groupBox5;
		private KnobControl attackKnob;
		private KnobControl releaseKnob;
		private KnobControl sustainKnob;
		private KnobControl decayKnob;
		private System.Windows.Forms.GroupBox groupBox3;
		private SequenceStrip rangeStrip;
		private System.Windows.Forms.GroupBox groupBox4;
		private SequenceStrip rootStrip;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox loopEndTextBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox waveIndexTextBox;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox lengthTextBox;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.ComboBox loopModeComboBox;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox startTextBox;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.TextBox rateTextBox;
		private System.Windows.Forms.CheckBox noRetriggerCheckBox;
		private System.Windows.Forms.TextBox keyTrackingTextBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox6;
		private KnobControl volumeControl;
		private System.Windows.Forms.CheckBox checkVibrato;

		/// <summary>
		/// Default upper bound for start, length and loop end, exposed through Limit.
		/// </summary>
		private int m_overallMaximumDuration = 30900;
		/// <summary>
		/// Strip position of the last preview key; int.MinValue means no key has been pressed yet,
		/// which also turns off the rate drag.
		/// </summary>
		private int m_localLastKey = int.MinValue;
		/// <summary>
		/// Mouse Y from the previous drag step; int.MinValue means the drag has just begun.
		/// </summary>
		private int m_lastY = int.MinValue;

		/// <summary>
		/// Initialize the panel
		/// </summary>
		public SamplerPanel()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Keeps only digits in a text box and revalidates the inputs
		/// </summary>
		private void OnTextChanged(object sender, EventArgs e)
		{
			// Before the handle exists, text is neither filtered nor validated, but Changed can
			// still be raised.
			if(IsHandleCreated)
			{
				if(sender is TextBox)
				{
					TextBox text = sender as TextBox;
					StringBuilder build = new StringBuilder();

					for(int i = 0; i < text.Text.Length; i++)
					{
						if((text.Text[i] >= '0' && text.Text[i] <= '9'))
						{
							build.Append(text.Text[i]);
						}
					}
		
					// Setting Text raises TextChanged again; that second pass finds only digits
					// and keeps the text as it is.
					text.Text = build.ToString();
				}

				// Invoke from the UI thread runs CheckValues at once, so the colors are current
				// before Changed is raised.
				this.Invoke(new System.Windows.Forms.MethodInvoker(CheckValues));					
			}
			
			NotifyDataChanged();
		}

		/// <summary>
		/// Assign a complete list of step levels
		/// </summary>
		public void SetStepStates(int[] volumeList)
		{
			// volumeList must be no longer than either strip's Levels array, or indexing throws.
			for(int i = 0; i < volumeList.Length; i++)
			{
				rangeStrip.Levels[i] = volumeList[i];
				rootStrip.Levels[i] = volumeList[i];	
			}

			rangeStrip.Refresh();
			rootStrip.Refresh();
		}

		/// <summary>
		/// Enables or disables the input controls
		/// </summary>
		public bool ControlsEnabled
		{
			get{ return m_controlsEnabled;}
			set
			{
				m_controlsEnabled = value;
				// Without a handle, only the flag is stored; SamplerPanel_Load calls UpdateLayout
				// later to apply it.
				if(this.IsHandleCreated)
				{
					this.Invoke(new System.Windows.Forms.MethodInvoker(UpdateLayout));
				}
			}
		}

		/// <summary>
		/// Applies the enabled state to all input controls
		/// </summary>
		private void UpdateLayout()
		{
			groupBox1.Enabled = m_controlsEnabled;
			groupBox5.Enabled = m_controlsEnabled;
			groupBox6.Enabled = m_controlsEnabled;
			groupBox3.Enabled = m_controlsEnabled;
			groupBox4.Enabled = m_controlsEnabled;
			rangeStrip.Active = m_controlsEnabled;
			rootStrip.Active = m_controlsEnabled;
			noRetriggerCheckBox.Enabled = m_controlsEnabled;
		
			foreach(Control control in groupBox5.Controls)
			{
				if(control is KnobControl)
				{
					(control as KnobControl).Active = m_controlsEnabled;
				}
			}

			foreach(Control control in groupBox6.Controls)
			{
				if(control is KnobControl)
				{
					(control as KnobControl).Active = m_controlsEnabled;
				}
			}

			// The rate box's enabled state depends on checkVibrato, so it is restored only when
			// enabling; a disabled groupBox1 already covers the other case.
			if(m_controlsEnabled == true)
			{
				CheckTextboxes();
			}			
		}

		/// <summary>
		/// Upper bound for the offset and length inputs
		/// </summary>
		public int Limit
		{
			get{ return m_overallMaximumDuration;}
			// A new value takes effect at the next CheckValues run, that is, on a text change or
			// on load.
			set{ m_overallMaximumDuration = value;}
		}

		/// <summary>
		/// Marks every input that is out of its range
		/// </summary>
		private void CheckValues()
		{
			// When there is no list, the range is -1..-1, so any digit string in the wave index
			// box is marked red.
			if(NoteList == null)
			{
				CheckValue(waveIndexTextBox, -1, -1);
			}
			else if(NoteList.Items.Count < 0)
			{
				CheckValue(waveIndexTextBox, -1, -1);
			}
			else
			{
				// With five items, for example, indices 0 to 4 are valid.
				CheckValue(waveIndexTextBox, 0, NoteList.Items.Count - 1);
			}
			CheckValue(rateTextBox, 1, UInt16.MaxValue);
			CheckValue(loopEndTextBox, 0, m_overallMaximumDuration);
			CheckValue(lengthTextBox, 0, m_overallMaximumDuration);
			CheckValue(keyTrackingTextBox, 0, 1);
			CheckValue(startTextBox, 0, m_overallMaximumDuration);
		}

		/// <summary>
		/// Colors a text box red if its value is out of range
		/// </summary>
		private void CheckValue(TextBox control, int min, int max)
		{
			// If parsing fails (empty text, or digits beyond the int range), the color keeps its
			// previous value.
			if(control != null)
			{
				try
				{
					int value = Int32.Parse(control.Text);				
					// For example, rate 70000 exceeds 65535 and turns red; rate 0 is below 1 and
					// also turns red.
					if(value > max || value < min)
					{
						control.ForeColor = Color.Red;
					}
					else
					{
						control.ForeColor = Color.Black;
					}
				}
				catch{}
			}			
		}

		/// <summary>
		/// Shows all values of a wave sample
		/// </summary>
		private void ShowPatch(WaveSample data)
		{
			// Setting Text, Value and Checked below raises those controls' change handlers; the
			// flag keeps them from raising Changed.
			m_disableDataChangeEventOnInit = true;

			if(data != null)
			{
				if(data.FixedPitch)
				{
					keyTrackingTextBox.Text = StringTable.GetString384();
				}
				else
				{
					keyTrackingTextBox.Text = StringTable.GetString385();
				}
				lengthTextBox.Text = data.Length.ToString();
				startTextBox.Text = data.StartOffset.ToString();
				waveIndexTextBox.Text = data.WaveIndex.ToString();
				loopEndTextBox.Text = data.LoopEndOffset.ToString();
				rateTextBox.Text = data.PlaybackRate.ToString();

				attackKnob.Value = data.AttackRate;
				decayKnob.Value = data.DecayRate;
				sustainKnob.Value = data.SustainLevel;
				releaseKnob.Value = data.ReleaseRate;
				volumeControl.Value = data.Volume;

				if(data.NoRetrigger)
				{
					noRetriggerCheckBox.Checked = true;
				}
				else
				{
					noRetriggerCheckBox.Checked = false;
				}

				int startKey = 0;
				int stopKey = 0;

				// Clears both strips across rangeStrip's length; rootStrip.Selected is indexed as
				// if it had at least as many entries.
				for(int i = 0; i < rangeStrip.Selected.Length; i++)
				{
					rangeStrip.Selected[i] = false;
					rootStrip.Selected[i] = false;
				}

				// Root key index is 12 per octave plus the note value; e.g. octave 3, note 4 gives
				// key 40, which must lie inside rootStrip.Selected.
				startKey = 12 * data.RootOctave;
				startKey = startKey + (int)data.RootNote;

				// Low and high keys use the same 12-per-octave index. For example, low octave 2
				// note 0 gives 24, and high octave 3 note 11 gives 47, so keys 24 to 47 are
				// selected inclusive.
				int end = ((12 * data.LowOctave) + (int)data.LowNote);
				stopKey = 0;
				stopKey = (12 * data.HighOctave);
				stopKey = stopKey + (int)data.HighNote;

				rootStrip.Selected[startKey] = true;

				for(int i = end; i <= stopKey; i++)
				{
					rangeStrip.Selected[i] = true;
				}

				// Uses the enum's numeric value as the combo index; ReadPatch maps the items back
				// by their text.
				loopModeComboBox.SelectedIndex = (int)data.LoopKind;

				if(data.IsDirty())
				{
					checkVibrato.Checked = true;
				}
				else
				{
					checkVibrato.Checked = false;
				}

				if(this.IsHandleCreated)
				{
					// Sets the rate box's enabled state from the checkVibrato value just assigned.
					this.Invoke(new System.Windows.Forms.MethodInvoker(CheckTextboxes));   
				}

				if(data.NoRetrigger)
				{
					noRetriggerCheckBox.Checked = true;
				}
				else
				{
					noRetriggerCheckBox.Checked = false;
				}

				this.Refresh();
			}

			m_disableDataChangeEventOnInit = false;
		}

		/// <summary>
		/// Disables the rate input while the check box is set
		/// </summary>
		private void CheckTextboxes()
		{
			if(checkVibrato.Checked)
			{
				rateTextBox.Enabled = false;
			}
			else
			{
				rateTextBox.Enabled = true;
			}
		}

		/// <summary>
		/// Shows a wave sample on the panel's thread
		/// </summary>
		public string RequestShowPatch(WaveSample data)
		{
			// Without a handle, nothing is shown; the return value is null in every case.
			if(this.IsHandleCreated)
			{
				this.Invoke(new ShowPatchHandler(ShowPatch), new object[]{data});
			}

			return null;
		}

		/// <summary>
		/// Encapsulate all wave data in a structure
		/// </summary>
		public WaveSample ReadPatch(ref string msg, bool ignoreWaveIndex)
		{
			// The out message is reset first, so a non-null message on return signals an error or
			// a note.
			msg = null;
			if(ControlsEnabled == false)
			{
				msg = StringTable.GetString386();
				return null;
			}
			WaveSample data = new WaveSample();

			try
			{			
				// Check for errors
				if(rateTextBox.ForeColor != Color.Black)
				{
					msg = StringTable.GetString387();
					return null;
				}
			
				if(lengthTextBox.ForeColor != Color.Black)
				{
					msg = StringTable.GetString388();
					return null;
				}

				if(keyTrackingTextBox.ForeColor != Color.Black)
				{
					msg = StringTable.GetString389();
					return null;
				}

				if(startTextBox.ForeColor != Color.Black)
				{
					msg = StringTable.GetString390();
					return null;
				}		
			
				if(waveIndexTextBox.ForeColor != Color.Black && ignoreWaveIndex == false)
				{
					msg = StringTable.GetString391();
					return null;
				}			

				if(loopEndTextBox.ForeColor != Color.Black)
				{
					msg = StringTable.GetString392();
					return null;
				}	

				// Knob values are cast to byte, which keeps only their low 8 bits.
				data.Volume = (byte)volumeControl.Value;

				data.AttackRate = (byte)attackKnob.Value;
				data.DecayRate = (byte)decayKnob.Value;
				data.SustainLevel = (byte)sustainKnob.Value;
				data.ReleaseRate = (byte)releaseKnob.Value;

				// UInt16.Parse throws on values above 65535; the catch below turns that into a
				// message.
				data.Length = UInt16.Parse(lengthTextBox.Text);			
				data.PlaybackRate = UInt16.Parse(rateTextBox.Text);
				data.StartOffset = UInt16.Parse(startTextBox.Text);

				data.FixedPitch = false;
				// KeyTracking is parsed before the fixed-pitch test, so non-numeric text throws
				// here; FixedPitch is set only when the text equals one of the two table strings.
				data.KeyTracking = double.Parse(keyTrackingTextBox.Text);
				if(keyTrackingTextBox.Text == StringTable.GetString86() || keyTrackingTextBox.Text == StringTable.GetString384())
				{
					data.FixedPitch = true;
				}

				// Check startkey
				int startKeyVert = -1;
				// The first and last selected keys on rangeStrip become the low and high ends of
				// the range.
				for(int i = 0; i < rangeStrip.Selected.Length; i++)
				{
					if(rangeStrip.Selected[i] == true)
					{
						startKeyVert = i;
						break;
					}				
				}

				if(startKeyVert < 0)
				{
					msg = StringTable.GetString393();
				}

				int stopKeyVert = -1;
				for(int i = rangeStrip.Selected.Length - 1; i >= 0; i--)
				{
					if(rangeStrip.Selected[i] == true)
					{
						stopKeyVert = i;
						break;
					}				
				}

				data.LowOctave = 0;
				// Splits a key index into octave and note by repeatedly subtracting 12. For
				// example, 40 takes three steps (28, 16, 4), giving octave 3 and note 4, which
				// matches how ShowPatch builds the index.
				while(startKeyVert > 12)
				{
					data.LowOctave += 1;
					startKeyVert -= 12;
				}

				data.LowNote = (Note)startKeyVert;

				data.HighOctave = 0;
				while(stopKeyVert > 12)
				{
					data.HighOctave += 1;
					stopKeyVert -= 12;
				}

				data.HighNote = (Note)stopKeyVert;

				// The root is the first selected key on rootStrip, split into octave and note the
				// same way.
				data.RootOctave = 0;
				startKeyVert = -1;
				for(int i = 0; i < rootStrip.Selected.Length-1; i++)
				{
					if(rootStrip.Selected[i] == true)
					{
						startKeyVert = i;
						break;
						
					}
				}

				while(startKeyVert > 12)
				{
					data.RootOctave += 1;
					startKeyVert -= 12; 
				}
				data.RootNote = (Note)startKeyVert;

				if(loopEndTextBox.Text == StringTable.GetString86())
				{
					data.LoopEndOffset = 0;
				}
				else
				{
					data.LoopEndOffset = UInt16.Parse(loopEndTextBox.Text);
				}

				data.LoopKind = LoopMode.OneShot;
				string loopText = loopModeComboBox.Text;
				// The mapping matches the combo items: the second item means Loop, the third
				// ReverseLoop, and anything else OneShot.
				if(loopText == StringTable.GetString208())
				{
					data.LoopKind = LoopMode.Loop;
				}
				else if(loopText == StringTable.GetString209())
				{
					data.LoopKind = LoopMode.ReverseLoop;
				}
				else
				{
					data.LoopKind = LoopMode.OneShot;
				}

				// The checkVibrato state is stored in the sample's dirty flag, which ShowPatch
				// reads back into the check box.
				data.SetDirty(false);
				if(checkVibrato.Checked == true)
				{
					data.SetDirty(true);
				}

				data.NoRetrigger = false;
				if(noRetriggerCheckBox.Checked == true)
				{
					data.NoRetrigger = true;
				}

				// WaveIndex is parsed even when ignoreWaveIndex is true, so text above 255 still
				// throws and ends in the catch.
				data.WaveIndex = byte.Parse(waveIndexTextBox.Text);
			}
			catch(Exception ex)
			{
				// Every parse failure above ends here with the exception text wrapped in two table
				// strings, and null is returned.
				msg = StringTable.GetString394() + ex.Message + StringTable.GetString395();
				return null;
			}

			return data;
		}

		/// <summary>
		/// Validates the inputs once the panel is loaded
		/// </summary>
		private void SamplerPanel_Load(object sender, System.EventArgs e)
		{		
			if(this.IsHandleCreated)
			{
				// The initial text assignments happened before the handle existed and were not
				// validated, so validation and layout run once here.
				this.Invoke(new System.Windows.Forms.MethodInvoker(CheckValues));
				this.Invoke(new System.Windows.Forms.MethodInvoker(UpdateLayout));
			}
		}

		private void NotifyDataChangedPlusTextQuery(object sender, System.EventArgs e)
		{		
			if(this.IsHandleCreated)
			{
				// Raised by checkVibrato; UpdateLayout reruns CheckTextboxes so the rate box
				// follows the new check state.
				this.Invoke(new System.Windows.Forms.MethodInvoker(UpdateLayout));
			}
			
			if(m_disableDataChangeEventOnInit == false && Changed != null)
			{
				Changed();
			}
		}

		private void NotifyDataChanged()
		{		
			if(m_disableDataChangeEventOnInit == false && Changed != null)
			{
				Changed();
			}
		}

		private void NotifyDataChanged(object sender, System.EventArgs e)
		{		
			if(m_disableDataChangeEventOnInit == false && Changed != null)
			{
				Changed();
			}
		}

		private void NotifyDataChangedCheck(object sender, System.EventArgs e)
		{		
			if(m_disableDataChangeEventOnInit == false && Changed != null)
			{
				Changed();
			}
		}

		/// <summary>
		/// Plays the pressed key relative to the root note
		/// </summary>
		private void NotifyDataChangedPlayBackEnvelope(SequenceStrip sender, int pos)
		{	
			// Handles a rangeStrip key press: it reads the whole patch and shifts the entered rate
			// by the distance from the root key.
			if(NoteList == null || ControlsEnabled == false)
			{
				return;
			}
			
			if(NoteList.Items.Count <= 0)
			{
				return;
			}
			
			if(PitchChanged != null)
			{   
				// Recorded before any validation, so a later rate drag replays this key even if
				// this preview fails.
				m_localLastKey = pos;

				int start = 0;
				string msg = StringTable.GetString86();
				// Passing false requires a valid wave index; on any error the message is shown and
				// nothing plays.
				WaveSample data = ReadPatch(ref msg, false);
				if(data == null)
				{
					MessageBox.Show(msg);
					return;
				}

				start = data.RootOctave * 12;
				start = start + (int)data.RootNote;

				// pressedKey is the distance from the root key in semitone steps; each step
				// multiplies or divides the rate by 1.059463094359. For example, rate 1000, root
				// 40 and pos 52 give 12 multiplications, about 2000, while pos 28 gives about 500.
				int pressedKey = pos - start;
				double hz = data.PlaybackRate;

				// The rate is left unshifted only when KeyTracking is 0 and FixedPitch is set.
				if(data.KeyTracking != 0 || data.FixedPitch == false)
				{
					if(pressedKey > 0)
					{
						for(int i = 0; i < pressedKey; i++)
							hz *= 1.059463094359;
					}
					else
					{
						pressedKey = (-1) * pressedKey;
						for(int i = 0; i < pressedKey; i++)
							hz /= 1.059463094359;
					}
				}
				PitchChanged(true, pos, hz);
			}	
		}

		private void NotifyDataChangedRange()
		{		
			if(m_disableDataChangeEventOnInit == false && Changed != null)
			{
				Changed();
			}
		}

		/// <summary>
		/// Raised when a rangeStrip key is released; it stops the preview with key -1 and rate 0.
		/// </summary>
		private void NotifyDataChangedStopWaveEnvelope(SequenceStrip sender, int pos)
		{
			if(PitchChanged != null)
			{   
				PitchChanged(false, -1, 0);				
			}	
		}

		/// <summary>
		/// Plays the pressed root key at the entered rate
		/// </summary>
		private void NotifyDataChangedPlayBack(SequenceStrip sender, int pos)
		{
			// Handles a rootStrip key press and uses the same guards as the range preview.
			if(NoteList == null || ControlsEnabled == false)
			{
				return;
			}
			
			if(NoteList.Items.Count <= 0)
			{
				return;
			}
			
			m_localLastKey = pos;
			// The root strip previews at the typed rate with no pitch shift; non-numeric or empty
			// text plays nothing.
			double rate;
			if(!Double.TryParse(rateTextBox.Text, out rate))
			{
				return;
			}
			PitchChanged(true, pos, rate);			
		}

		private void NotifyDataChangedStopWave(SequenceStrip sender, int pos)
		{
			if(PitchChanged != null)
			{   
				PitchChanged(false, -1, 0);				
			}	
		}

		private void NotifyDataChangedRoot()
		{		
			if(m_disableDataChangeEventOnInit == false && Changed != null)
			{
				Changed();
			}
		}

		/// <summary>
		/// Starts a drag on the rate box; MouseMove acts only while this flag is set.
		/// </summary>
		private void RateTextBox_MouseDown(object sender, MouseEventArgs e)
		{
			m_mouseDown = true;
		}

		private void RateTextBox_MouseUp(object sender, MouseEventArgs e)
		{
			m_mouseDown = false;
			// Resets the Y reference so the next drag starts from a change of zero.
			m_lastY = int.MinValue;
		}

		/// <summary>
		/// Changes the rate by dragging the mouse vertically and previews the last key
		/// </summary>
		private void RateTextBox_MouseMove(object sender, MouseEventArgs e)
		{			
			if(m_mouseDown == true)
			{
				if(m_lastY == int.MinValue)
				{
					m_lastY = e.Y;
				}

				// Moving up raises the rate. For example, last Y 100 and current Y 95 give +5; the
				// first move of a drag gives 0.
				int change = m_lastY -  e.Y;

				int pos = 0;
				try
				{
					pos = Int32.Parse(rateTextBox.Text);
				}
				catch
				{
					return;
				}

				pos = pos + change;

				m_lastY = e.Y;
				// Without an earlier key press, dragging neither changes the rate nor plays
				// anything.
				if(m_localLastKey > int.MinValue)
				{
					// SetPos sets Text, which runs OnTextChanged, so the new rate is validated and
					// Changed is raised before the preview reads it.
					this.Invoke(new SetValueHandler(SetPos), new object[]{pos});
					NotifyDataChangedPlayBackEnvelope(null, m_localLastKey);
					// Blocks the calling thread for 60 ms so the preview sounds briefly before it
					// is stopped.
					Thread.Sleep(60);
					NotifyDataChangedStopWaveEnvelope(null, m_localLastKey);
				}
			}
		}

		private void SetPos(int value)
		{
			// Values outside 0 to 65535 are dropped, and the text keeps its previous rate.
			if(value >= 0 && value <= UInt16.MaxValue)
			{
				rateTextBox.Text = value.ToString();
			}
		}

		#region Designer created code
		/// <summary>
		/// Disposing components releases the tool tip created in InitializeComponent.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Builds the controls and wires them up: text boxes go to OnTextChanged, knobs, the combo
		/// and the check boxes go to Changed raisers, and each strip's SelectionChanged and
		/// Released go to the preview start and stop handlers. Knobs and strips start inactive
		/// until ControlsEnabled is set.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.noRetriggerCheckBox = new System.Windows.Forms.CheckBox();
			this.startTextBox = new System.Windows.Forms.TextBox();
			this.lengthTextBox = new System.Windows.Forms.TextBox();
			this.loopEndTextBox = new System.Windows.Forms.TextBox();
			this.keyTrackingTextBox = new System.Windows.Forms.TextBox();
			this.checkVibrato = new System.Windows.Forms.CheckBox();
			this.waveIndexTextBox = new System.Windows.Forms.TextBox();
			this.rateTextBox = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.loopModeComboBox = new System.Windows.Forms.ComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.volumeControl = new KnobControl();
			this.rootStrip = new SequenceStrip();
			this.rangeStrip = new SequenceStrip();
			this.releaseKnob = new KnobControl();
			this.sustainKnob = new KnobControl();
			this.decayKnob = new KnobControl();
			this.attackKnob = new KnobControl();
			this.groupBox5.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.releaseKnob);
			this.groupBox5.Controls.Add(this.sustainKnob);
			this.groupBox5.Controls.Add(this.decayKnob);
			this.groupBox5.Controls.Add(this.attackKnob);
			this.groupBox5.Location = new System.Drawing.Point(277, 3);
			this.groupBox5.Name = StringTable.GetString396();
			this.groupBox5.Size = new System.Drawing.Size(210, 94);
			this.groupBox5.TabIndex = 0;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = StringTable.GetString397();
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.rangeStrip);
			this.groupBox3.Location = new System.Drawing.Point(3, 230);
			this.groupBox3.Name = StringTable.GetString398();
			this.groupBox3.Size = new System.Drawing.Size(484, 47);
			this.groupBox3.TabIndex = 1;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = StringTable.GetString399();
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.rootStrip);
			this.groupBox4.Location = new System.Drawing.Point(3, 283);
			this.groupBox4.Name = StringTable.GetString400();
			this.groupBox4.Size = new System.Drawing.Size(484, 47);
			this.groupBox4.TabIndex = 2;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = StringTable.GetString401();
			// 
			// noRetriggerCheckBox
			// 
			this.noRetriggerCheckBox.AutoSize = true;
			this.noRetriggerCheckBox.Location = new System.Drawing.Point(151, 144);
			this.noRetriggerCheckBox.Name = StringTable.GetString402();
			this.noRetriggerCheckBox.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.noRetriggerCheckBox.Size = new System.Drawing.Size(15, 14);
			this.noRetriggerCheckBox.TabIndex = 4;
			this.toolTip.SetToolTip(this.noRetriggerCheckBox, StringTable.GetString403());
			this.noRetriggerCheckBox.UseVisualStyleBackColor = true;
			this.noRetriggerCheckBox.CheckedChanged += new System.EventHandler(this.NotifyDataChangedCheck);
			// 
			// startTextBox
			// 
			this.startTextBox.Location = new System.Drawing.Point(151, 65);
			this.startTextBox.Name = StringTable.GetString404();
			this.startTextBox.Size = new System.Drawing.Size(48, 20);
			this.startTextBox.TabIndex = 9;
			this.startTextBox.Text = StringTable.GetString384();
			this.toolTip.SetToolTip(this.startTextBox, StringTable.GetString405());
			this.startTextBox.TextChanged += new System.EventHandler(this.OnTextChanged);
			// 
			// lengthTextBox
			// 
			this.lengthTextBox.Location = new System.Drawing.Point(151, 91);
			this.lengthTextBox.Name = StringTable.GetString406();
			this.lengthTextBox.Size = new System.Drawing.Size(48, 20);
			this.lengthTextBox.TabIndex = 14;
			this.lengthTextBox.Text = StringTable.GetString407();
			this.toolTip.SetToolTip(this.lengthTextBox, StringTable.GetString408());
			this.lengthTextBox.TextChanged += new System.EventHandler(this.OnTextChanged);
			// 
			// loopEndTextBox
			// 
			this.loopEndTextBox.Location = new System.Drawing.Point(151, 164);
			this.loopEndTextBox.Name = StringTable.GetString409();
			this.loopEndTextBox.Size = new System.Drawing.Size(48, 20);
			this.loopEndTextBox.TabIndex = 20;
			this.loopEndTextBox.Text = StringTable.GetString407();
			this.toolTip.SetToolTip(this.loopEndTextBox, StringTable.GetString410());
			this.loopEndTextBox.TextChanged += new System.EventHandler(this.OnTextChanged);
			// 
			// keyTrackingTextBox
			// 
			this.keyTrackingTextBox.Location = new System.Drawing.Point(151, 190);
			this.keyTrackingTextBox.Name = StringTable.GetString411();
			this.keyTrackingTextBox.Size = new System.Drawing.Size(48, 20);
			this.keyTrackingTextBox.TabIndex = 23;
			this.keyTrackingTextBox.Text = StringTable.GetString385();
			this.toolTip.SetToolTip(this.keyTrackingTextBox, StringTable.GetString412());
			this.keyTrackingTextBox.TextChanged += new System.EventHandler(this.OnTextChanged);
			// 
			// checkVibrato
			// 
			this.checkVibrato.AutoSize = true;
			this.checkVibrato.Location = new System.Drawing.Point(88, 19);
			this.checkVibrato.Name = StringTable.GetString413();
			this.checkVibrato.Size = new System.Drawing.Size(97, 17);
			this.checkVibrato.TabIndex = 8;
			this.checkVibrato.Text = StringTable.GetString414();
			this.toolTip.SetToolTip(this.checkVibrato, StringTable.GetString415());
			this.checkVibrato.UseVisualStyleBackColor = true;
			this.checkVibrato.CheckedChanged += new System.EventHandler(this.NotifyDataChangedPlusTextQuery);
			// 
			// waveIndexTextBox
			// 
			this.waveIndexTextBox.Location = new System.Drawing.Point(151, 13);
			this.waveIndexTextBox.Name = StringTable.GetString416();
			this.waveIndexTextBox.Size = new System.Drawing.Size(48, 20);
			this.waveIndexTextBox.TabIndex = 17;
			this.waveIndexTextBox.Text = StringTable.GetString384();
			this.toolTip.SetToolTip(this.waveIndexTextBox, StringTable.GetString417());
			this.waveIndexTextBox.TextChanged += new System.EventHandler(this.OnTextChanged);
			// 
			// rateTextBox
			// 
			this.rateTextBox.Location = new System.Drawing.Point(151, 39);
			this.rateTextBox.Name = StringTable.GetString418();
			this.rateTextBox.Size = new System.Drawing.Size(48, 20);
			this.rateTextBox.TabIndex = 5;
			this.rateTextBox.Text = StringTable.GetString407();
			this.toolTip.SetToolTip(this.rateTextBox, StringTable.GetString419());
			this.rateTextBox.TextChanged += new System.EventHandler(this.OnTextChanged);
			this.rateTextBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RateTextBox_MouseDown);
			this.rateTextBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.RateTextBox_MouseMove);
			this.rateTextBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.RateTextBox_MouseUp);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.keyTrackingTextBox);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.loopEndTextBox);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.waveIndexTextBox);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.lengthTextBox);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.loopModeComboBox);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.label9);
			this.groupBox1.Controls.Add(this.startTextBox);
			this.groupBox1.Controls.Add(this.label10);
			this.groupBox1.Controls.Add(this.label11);
			this.groupBox1.Controls.Add(this.label12);
			this.groupBox1.Controls.Add(this.rateTextBox);
			this.groupBox1.Controls.Add(this.noRetriggerCheckBox);
			this.groupBox1.Location = new System.Drawing.Point(3, 3);
			this.groupBox1.Name = StringTable.GetString420();
			this.groupBox1.Size = new System.Drawing.Size(268, 221);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = StringTable.GetString421();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(65, 193);
			this.label1.Name = StringTable.GetString422();
			this.label1.Size = new System.Drawing.Size(79, 13);
			this.label1.TabIndex = 22;
			this.label1.Text = StringTable.GetString423();
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(205, 171);
			this.label2.Name = StringTable.GetString424();
			this.label2.Size = new System.Drawing.Size(45, 13);
			this.label2.TabIndex = 21;
			this.label2.Text = StringTable.GetString425();
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(47, 167);
			this.label3.Name = StringTable.GetString426();
			this.label3.Size = new System.Drawing.Size(98, 13);
			this.label3.TabIndex = 19;
			this.label3.Text = StringTable.GetString427();
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(60, 144);
			this.label4.Name = StringTable.GetString428();
			this.label4.Size = new System.Drawing.Size(87, 13);
			this.label4.TabIndex = 18;
			this.label4.Text = StringTable.GetString429();
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(78, 16);
			this.label5.Name = StringTable.GetString430();
			this.label5.Size = new System.Drawing.Size(67, 13);
			this.label5.TabIndex = 16;
			this.label5.Text = StringTable.GetString431();
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(205, 98);
			this.label6.Name = StringTable.GetString330();
			this.label6.Size = new System.Drawing.Size(45, 13);
			this.label6.TabIndex = 15;
			this.label6.Text = StringTable.GetString425();
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(60, 94);
			this.label7.Name = StringTable.GetString319();
			this.label7.Size = new System.Drawing.Size(84, 13);
			this.label7.TabIndex = 13;
			this.label7.Text = StringTable.GetString432();
			// 
			// loopModeComboBox
			// 
			this.loopModeComboBox.FormattingEnabled = true;
			this.loopModeComboBox.Items.AddRange(new object[] {
            StringTable.GetString207(),
            StringTable.GetString208(),
            StringTable.GetString209()});
			this.loopModeComboBox.Location = new System.Drawing.Point(151, 117);
			this.loopModeComboBox.Name = StringTable.GetString433();
			this.loopModeComboBox.Size = new System.Drawing.Size(95, 21);
			this.loopModeComboBox.TabIndex = 12;
			this.loopModeComboBox.Text = StringTable.GetString207();
			this.loopModeComboBox.SelectedIndexChanged += new System.EventHandler(this.NotifyDataChanged);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(80, 120);
			this.label8.Name = StringTable.GetString288();
			this.label8.Size = new System.Drawing.Size(64, 13);
			this.label8.TabIndex = 11;
			this.label8.Text = StringTable.GetString434();
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(205, 72);
			this.label9.Name = StringTable.GetString290();
			this.label9.Size = new System.Drawing.Size(45, 13);
			this.label9.TabIndex = 10;
			this.label9.Text = StringTable.GetString425();
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(78, 68);
			this.label10.Name = StringTable.GetString292();
			this.label10.Size = new System.Drawing.Size(66, 13);
			this.label10.TabIndex = 8;
			this.label10.Text = StringTable.GetString435();
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(205, 46);
			this.label11.Name = StringTable.GetString294();
			this.label11.Size = new System.Drawing.Size(20, 13);
			this.label11.TabIndex = 7;
			this.label11.Text = StringTable.GetString436();
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(6, 42);
			this.label12.Name = StringTable.GetString296();
			this.label12.Size = new System.Drawing.Size(139, 13);
			this.label12.TabIndex = 6;
			this.label12.Text = StringTable.GetString437();
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.checkVibrato);
			this.groupBox6.Controls.Add(this.volumeControl);
			this.groupBox6.Location = new System.Drawing.Point(277, 103);
			this.groupBox6.Name = StringTable.GetString438();
			this.groupBox6.Size = new System.Drawing.Size(210, 120);
			this.groupBox6.TabIndex = 5;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = StringTable.GetString439();
			// 
			// volumeControl
			// 
			this.volumeControl.Active = false;
			this.volumeControl.Diameter = 30;
			this.volumeControl.Location = new System.Drawing.Point(9, 19);
			this.volumeControl.Name = StringTable.GetString440();
			this.volumeControl.Size = new System.Drawing.Size(43, 69);
			this.volumeControl.TabIndex = 5;
			this.volumeControl.Label = StringTable.GetString441();
			this.volumeControl.Value = 255;
			this.volumeControl.OffsetX = 7;
			this.volumeControl.ValueChanged += new KnobControl.ValueChangedHandler(this.NotifyDataChanged);
			// 
			// rootStrip
			// 
			this.rootStrip.Active = false;
			this.rootStrip.Location = new System.Drawing.Point(6, 17);
			this.rootStrip.Name = StringTable.GetString442();
			this.rootStrip.Size = new System.Drawing.Size(470, 22);
			this.rootStrip.TabIndex = 0;
			this.rootStrip.RangeSelectEnabled = false;
			this.rootStrip.Activated += new SequenceStrip.PlainHandler(this.NotifyDataChangedRoot);
			this.rootStrip.SelectionChanged += new SequenceStrip.IndexChangedHandler(this.NotifyDataChangedPlayBack);
			this.rootStrip.Released += new SequenceStrip.IndexChangedHandler(this.NotifyDataChangedStopWave);
			// 
			// rangeStrip
			// 
			this.rangeStrip.Active = false;
			this.rangeStrip.Location = new System.Drawing.Point(6, 17);
			this.rangeStrip.Name = StringTable.GetString443();
			this.rangeStrip.Size = new System.Drawing.Size(470, 22);
			this.rangeStrip.TabIndex = 0;
			this.rangeStrip.RangeSelectEnabled = true;
			this.rangeStrip.Activated += new SequenceStrip.PlainHandler(this.NotifyDataChangedRange);
			this.rangeStrip.SelectionChanged += new SequenceStrip.IndexChangedHandler(this.NotifyDataChangedPlayBackEnvelope);
			this.rangeStrip.Released += new SequenceStrip.IndexChangedHandler(this.NotifyDataChangedStopWaveEnvelope);
			// 
			// releaseKnob
			// 
			this.releaseKnob.Active = false;
			this.releaseKnob.Diameter = 30;
			this.releaseKnob.Location = new System.Drawing.Point(162, 19);
			this.releaseKnob.Name = StringTable.GetString444();
			this.releaseKnob.Size = new System.Drawing.Size(46, 69);
			this.releaseKnob.TabIndex = 3;
			this.releaseKnob.Label = StringTable.GetString445();
			this.releaseKnob.Value = 64;
			this.releaseKnob.OffsetX = 7;
			this.releaseKnob.ValueChanged += new KnobControl.ValueChangedHandler(this.NotifyDataChanged);
			// 
			// sustainKnob
			// 
			this.sustainKnob.Active = false;
			this.sustainKnob.Diameter = 30;
			this.sustainKnob.Location = new System.Drawing.Point(110, 19);
			this.sustainKnob.Name = StringTable.GetString446();
			this.sustainKnob.Size = new System.Drawing.Size(46, 69);
			this.sustainKnob.TabIndex = 2;
			this.sustainKnob.Label = StringTable.GetString447();
			this.sustainKnob.Value = 255;
			this.sustainKnob.OffsetX = 7;
			this.sustainKnob.ValueChanged += new KnobControl.ValueChangedHandler(this.NotifyDataChanged);
			// 
			// decayKnob
			// 
			this.decayKnob.Active = false;
			this.decayKnob.Diameter = 30;
			this.decayKnob.Location = new System.Drawing.Point(58, 19);
			this.decayKnob.Name = StringTable.GetString448();
			this.decayKnob.Size = new System.Drawing.Size(46, 69);
			this.decayKnob.TabIndex = 1;
			this.decayKnob.Label = StringTable.GetString449();
			this.decayKnob.Value = 0;
			this.decayKnob.OffsetX = 7;
			this.decayKnob.ValueChanged += new KnobControl.ValueChangedHandler(this.NotifyDataChanged);
			// 
			// attackKnob
			// 
			this.attackKnob.Active = false;
			this.attackKnob.Diameter = 30;
			this.attackKnob.Location = new System.Drawing.Point(6, 19);
			this.attackKnob.Name = StringTable.GetString450();
			this.attackKnob.Size = new System.Drawing.Size(46, 69);
			this.attackKnob.TabIndex = 0;
			this.attackKnob.Label = StringTable.GetString451();
			this.attackKnob.Value = 0;
			this.attackKnob.OffsetX = 7;
			this.attackKnob.ValueChanged += new KnobControl.ValueChangedHandler(this.NotifyDataChanged);
			// 
			// SamplerPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.Controls.Add(this.groupBox6);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox5);
			this.Name = StringTable.GetString452();
			this.Size = new System.Drawing.Size(498, 341);
			this.Load += new System.EventHandler(this.SamplerPanel_Load);
			this.groupBox5.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox6.ResumeLayout(false);
			this.groupBox6.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
