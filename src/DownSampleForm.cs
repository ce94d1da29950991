/*
 * Reduces a loaded WaveData to a single-channel SampleTrack that fits a sample budget, then hands
 * it to the registered handlers. The host sets Wave, may change MaxSamples and adds handlers
 * before the form loads. On load, InfoUpdate fills the info labels and calls HelpCalc; HelpCalc
 * also reruns whenever either numeric box changes. HelpCalc stores the usable budget in maxNLimit
 * and shows the expected kept percentage, and ExportProccesStart later reads that stored value, so
 * export depends on HelpCalc having run. Export picks or mixes channels, thins them by a fixed
 * hop, can remove the mean and normalise, and rescales the sample rate to match.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NAudio;
using NAudio.Wave;
using System.IO;
using Text;

namespace App.Choices
{
    public class DownSampleForm : Form
    {
        /// <summary>
        /// Handlers receive the finished track plus the flag that ExportProccesStart was called
        /// with: false from hopLimitButton and true from letsGoButton.
        /// </summary>
        public delegate void ResultHandler(SampleTrack sampleTrack, bool showResult);
        /// <summary>
        /// Multicast delegate holding every registered handler; it stays null until the first
        /// AddResultHandler call, which is why ExportProccesStart checks it before invoking.
        /// </summary>
        private ResultHandler DownSampleExSignalled; //event

        /// <summary>
        /// Source audio, where Frames holds one list of doubles per channel. It must be assigned
        /// before the form loads, because InfoUpdate returns early and leaves labels and radio
        /// buttons untouched while it is null.
        /// </summary>
        public WaveData Wave;
        /// <summary>
        /// Usable sample count worked out by HelpCalc (MaxSamples minus the reserved records);
        /// ExportProccesStart reads this field instead of recomputing it.
        /// </summary>
        private double maxNLimit;
        /// <summary>
        /// Upper bound on samples in the output track; a value of zero or less disables both export
        /// buttons in HelpCalc and aborts ExportProccesStart with a message.
        /// </summary>
        public int MaxSamples = 32768;

        #region Methods
        public DownSampleForm()
        {
            InitializeComponent();
        }

        public void AddResultHandler(ResultHandler theDelegate)
        {
            DownSampleExSignalled += theDelegate; // add the new handler
        }

        public void RemoveResultHandler(ResultHandler theDelegate)
        {
            // remove the handler
            DownSampleExSignalled -= theDelegate;
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Fills the info group from Wave and resets the channel choice to the first channel, then
        /// runs HelpCalc so the budget label matches the new input. When Channels is 1, the mix and
        /// second-channel options are disabled, so export reads Frames[1] only when they were
        /// enabled.
        /// </summary>
        private void InfoUpdate()
        {
            if (Wave == null)
            {
                return;
            }

            if (Wave.Name != null)
            {
                fileNameInfoLabel.Text = Path.GetFileName(Wave.Name);
            }
            else
            {
                fileNameInfoLabel.Text = StringTable.GetString265();
            }

            channelsInfoLabel.Text = Wave.Channels.ToString();

            if (Wave.Frames == null)
            {
                signalLenghtInfoLabel.Text = StringTable.GetString265();
            }
            else
            {
                if (Wave.Frames.Count > 0)
                {
                    // The length shown comes from the first channel's list, since WavReader adds
                    // one value to each channel list per frame.
                    signalLenghtInfoLabel.Text = Wave.Frames[0].Count.ToString();
                }
                else
                {
                    signalLenghtInfoLabel.Text = StringTable.GetString266();
                }
            }
            
            sampleRateInInfoLabel.Text = Wave.SampleRate.ToString();
            bitsInfoLabel.Text = Wave.BitsPerSample.ToString();
            

            firstChannelRadioButton.Enabled = true;
            firstChannelRadioButton.Checked = true;
            mixRadioButton.Enabled = true;
            secondChannelRadioButton.Enabled = true;
            if (Wave.Channels == 1)
            {
                mixRadioButton.Enabled = false;
                secondChannelRadioButton.Enabled = false;
            }

            HelpCalc();
        }

        private void DownSampleForm_Load(object sender, EventArgs e)
        {
            // Control.Invoke needs a window handle, so the refresh is skipped until one exists; on
            // the UI thread Invoke runs InfoUpdate synchronously.
            if (IsHandleCreated)
            {
                this.Invoke(new MethodInvoker(InfoUpdate));
            }
        }

        /// <summary>
        /// Recomputes the budget and the percentage of input that export will keep, and enables or
        /// disables both export buttons. Example: with maxNL 30000, strength 50 and 60000 input
        /// samples, the thinned budget is 15000, so 25% is shown in black; a result below 20% gets
        /// a red warning instead.
        /// </summary>
        private void HelpCalc()
        {
            double maxNL = MaxSamples;
            WaveSample sample = new WaveSample();
            // Each step of the reserve box (1 to 127) takes RecordSize samples off MaxSamples. The
            // result is stored in maxNLimit even when it is zero or negative.
            maxNL -= sample.RecordSize*(int)memBufferProLimitNumericUpDown.Value;
            maxNLimit = maxNL;

            // Strength is the percentage to drop: 0 gives HSparsity 1 (the full budget is used)
            // and 75 gives 0.25.
            double HSparsity = (double)reductionStrenghNumericUpDown.Value;
            HSparsity = HSparsity / 100;
            HSparsity = 1 - HSparsity;

            // No room is left after the reserve, so exporting is blocked.
            if (maxNL <= 0)
            {
                maxAvaInfoLabel.Text = StringTable.GetString267();
                hopLimitButton.Enabled = false;
                letsGoButton.Enabled = false;
                return;
            }

            if (Wave.Frames.Count > 0)
            {
                hopLimitButton.Enabled = true;
                letsGoButton.Enabled = true;
                double OLength = Wave.Frames[0].Count;
                if (MaxSamples <= 0)
                {
                    maxAvaInfoLabel.Text = StringTable.GetString267();
                    hopLimitButton.Enabled = false;
                    letsGoButton.Enabled = false;
                    return;
                }

                // The input already fits and no thinning was asked for, so every sample will be
                // kept.
                if ((OLength <= maxNL) && (HSparsity >= 1))
                {
                    maxAvaInfoLabel.Text = StringTable.GetString268();
                    maxAvaInfoLabel.ForeColor = System.Drawing.Color.Black;
                    hopLimitButton.Enabled = true;
                    letsGoButton.Enabled = true;
                    return;
                }

                double HRed = 0;
                // HSparsity reaches 1 only at strength 0, and here the input is longer than maxNL;
                // for example, maxNL 30000 over 60000 samples shows 50%.
                if (HSparsity >= 1)
                {
                    HRed = maxNL/OLength;
                    HRed *= 100;
                    maxAvaInfoLabel.Text = StringTable.GetString269() + HRed.ToString(StringTable.GetString270()) + StringTable.GetString271();
                    maxAvaInfoLabel.ForeColor = System.Drawing.Color.Black;
                }
                else
                {
                    // When the thinned budget still covers the input, export copies every sample,
                    // so all of it is kept.
                    if (maxNL*HSparsity > OLength)
                    {
                        HRed = 1;
                    }
                    else
                    {
                        HRed = (maxNL*HSparsity)/OLength;                       
                    }
                    
                    HRed *= 100;
                    maxAvaInfoLabel.Text = StringTable.GetString269() + HRed.ToString(StringTable.GetString270()) + StringTable.GetString271();
                    maxAvaInfoLabel.ForeColor = System.Drawing.Color.Black;
                }

                // When under 20% is kept, a red warning suffix is added; the buttons stay enabled.
                if (HRed < 20)
                {
                    maxAvaInfoLabel.Text = maxAvaInfoLabel.Text + StringTable.GetString272();
                    maxAvaInfoLabel.ForeColor = System.Drawing.Color.Red;
                    return;
                }
                
            }
            else
            {
                // A wave with no channel lists cannot be exported.
                maxAvaInfoLabel.Text = StringTable.GetString273();
                hopLimitButton.Enabled = false;
                letsGoButton.Enabled = false;
            }            
        }

        /// <summary>
        /// Builds the output track and passes it to every handler; the callers close the form
        /// afterwards. Channel data is first gathered into FirstChannel, then thinned into
        /// SecondChannel, and finally adjusted in place.
        /// </summary>
        private void ExportProccesStart(bool showResult)
        {
            
            List<double> FirstChannel = new List<double>();
            List<double> SecondChannel = new List<double>();
            // Held as a double so that the mix average below divides in floating point.
            double ChannelExists = Wave.Frames.Count;
            if (ChannelExists == 0)
            {
                MessageBox.Show(StringTable.GetString274());
                Close();
                return;
            }

            if (MaxSamples <= 0)
            {
                MessageBox.Show(StringTable.GetString275());
                Close();
                return;
            }

            // Mix averages all channels at each frame index (0.4 and -0.2 give 0.1), with the
            // length taken from channel 0.
            if (mixRadioButton.Checked) 
            {
                for (int i = 0; i < Wave.Frames[0].Count; i++)
                {
                    double MixedAmplitude = 0;
                    for (int j = 0; j < Wave.Frames.Count; j++)
                    {
                        MixedAmplitude += Wave.Frames[j][i];
                    }
                    MixedAmplitude /= ChannelExists;
                    FirstChannel.Add(MixedAmplitude);
                }
            }
            else
            {
                int HChannel = 0;
                if (secondChannelRadioButton.Checked)
                {
                    // Picks the second channel; only reachable when the option was enabled, i.e.
                    // Channels is not 1.
                    HChannel = 1;
                }
                for (int i = 0; i < Wave.Frames[HChannel].Count; i++)
                {
                    FirstChannel.Add(Wave.Frames[HChannel][i]);
                }
            }

            //sparsity
            double OLength = FirstChannel.Count;
            double NLimitW = maxNLimit;
            double Sparsity = (double)reductionStrenghNumericUpDown.Value;
            Sparsity = Sparsity / 100;
            Sparsity = 1 - Sparsity;
            NLimitW *= Sparsity;
            // Hop between kept samples. Example: 100000 input samples, maxNLimit 30000 and
            // strength 50 give NLimitW 15000 and HStep about 6.667, so indices 0, 6, 13, 20 and
            // onwards are kept.
            double HStep = OLength / NLimitW;

            // The budget is larger than the input, so every sample is kept and NLimitW becomes the
            // input length, which also makes the rate factor below exactly 1.
            if (HStep < 1)
            {
                HStep = 1;
                NLimitW = OLength;
            }

            double DoubleNumeric = 0;
            // The running position is truncated to an index. If NLimitW is fractional, the loop
            // runs once more, up to the next whole number.
            for (int i = 0; i < NLimitW; i++)
            {
                SecondChannel.Add(FirstChannel[(int)DoubleNumeric]);
                DoubleNumeric += HStep;
            }

            double Average = 0;

            // Mean removal uses the average of the thinned samples, so it works on the output
            // rather than on the full input.
            if (avaraging.Checked)
            {
                for (int i = 0; i < SecondChannel.Count; i++)
                {
                    Average += SecondChannel[i];
                }
                Average /= SecondChannel.Count;

                for (int i = 0; i < SecondChannel.Count; i++)
                {
                    SecondChannel[i] -= Average;
                    // Removing the mean can push a value past -1 or 1, so both sides are clamped.
                    if (SecondChannel[i] < -1)
                    {
                        SecondChannel[i] = -1;
                    }
                    if (SecondChannel[i] > 1)
                    {
                        SecondChannel[i] = 1;
                    }
                }
            }

            //normalise

            double Postitive = -1;
            double Negative = 1;

            // The peak search starts at -1 and 1 so the first sample replaces both. On an empty
            // list MaxA ends at 1 and the scaling loop does nothing.
            if (normalise.Checked)
            {
                for (int i = 0; i < SecondChannel.Count; i++)
                {
                    if (SecondChannel[i] > Postitive)
                    {
                        Postitive = SecondChannel[i];
                    }
                    if (SecondChannel[i] < Negative)
                    {
                        Negative = SecondChannel[i];
                    }
                }
                Postitive = Math.Abs(Postitive);
                Negative = Math.Abs(Negative);
                double MaxA = Postitive;
                if (Negative > Postitive)
                {
                    MaxA = Negative;
                }

                // Scales the larger absolute peak to 1 and then clamps to ±0.99. Example: peaks of
                // 0.5 and -0.8 give factor 1.25, so 0.5 becomes 0.625 and -0.8 becomes -1, which
                // is clamped to -0.99. All-zero input leaves MaxA at 0 and skips scaling.
                if (MaxA > 0)
                {
                    double Factor = 1 / MaxA;
                    for (int i = 0; i < SecondChannel.Count; i++)
                    {
                        SecondChannel[i] *= Factor;
                        if (SecondChannel[i] > 0.99)
                        {
                            SecondChannel[i] = 0.99;
                        }
                        if (SecondChannel[i] < -0.99)
                        {
                            SecondChannel[i] = -0.99;
                        }
                    }
                }
            }

            SampleTrack newWave = new SampleTrack();
            // The track name is the source path without its directory and extension.
            newWave.Name = Path.GetFileNameWithoutExtension(Wave.Name);

            // The rate shrinks by the same factor as the length. Example: 100000 samples thinned
            // to 15000 at 44100 Hz give factor 6.667 and 6615 Hz, truncated to an int; 8000 is
            // used only if the factor is not positive.
            if (OLength < NLimitW)
            {
                newWave.SampleRate = Wave.SampleRate;
            }
            else
            {
                double sr = 0;
                double factor = OLength / NLimitW;
                if (factor > 0)
                {
                    sr = Wave.SampleRate;
                    sr /= factor;
                    newWave.SampleRate = (int)sr;
                }
                else
                {
                    newWave.SampleRate = 8000;
                }             
            }

            for (int i = 0; i < SecondChannel.Count; i++)
            {
                // Samples are narrowed to float for the track.
                newWave.Samples.Add((float)SecondChannel[i]);
            }

            // Handlers run synchronously here, before the calling click handler closes the form.
            if (DownSampleExSignalled != null)
            {
                DownSampleExSignalled.Invoke(newWave, showResult);
            }
        }

        /// <summary>
        /// Exports without asking handlers to show the result, then closes the form.
        /// </summary>
        private void hopLimitButton_Click(object sender, EventArgs e)
        {
            ExportProccesStart(false);
            Close();
        }

        private void limitGroupBox_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The reserve box changed, so the budget and label are recomputed.
        /// </summary>
        private void liveStep_ValueChanged(object sender, EventArgs e)
        {
            if (IsHandleCreated)
            {
                this.Invoke(new MethodInvoker(HelpCalc));
            }
        }

        /// <summary>
        /// Exports and asks handlers to show the result, then closes the form.
        /// </summary>
        private void letsGoButton_Click(object sender, EventArgs e)
        {
            ExportProccesStart(true);
            Close();
        }

        /// <summary>
        /// The strength box changed, so the kept percentage is recomputed.
        /// </summary>
        private void limitDown_ValueChanged(object sender, EventArgs e)
        {
            if (IsHandleCreated)
            {
                this.Invoke(new MethodInvoker(HelpCalc));
            }
        }
        #endregion

        /// <summary>
        /// Disposes components, which owns the tool tip, before the base form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. The reserve box runs from 1 to 127 and starts at 1, and the
        /// strength box runs from 0 to 99. Both ValueChanged events rerun HelpCalc, and equal
        /// minimum and maximum sizes keep the window from being resized.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DownSampleForm));
            this.infoGroupBox = new System.Windows.Forms.GroupBox();
            this.signalLenghtInfoLabel = new System.Windows.Forms.Label();
            this.sampleRateInInfoLabel = new System.Windows.Forms.Label();
            this.channelsInfoLabel = new System.Windows.Forms.Label();
            this.bitsInfoLabel = new System.Windows.Forms.Label();
            this.fileNameInfoLabel = new System.Windows.Forms.Label();
            this.signalLengthLabel = new System.Windows.Forms.Label();
            this.sampleRateLabel = new System.Windows.Forms.Label();
            this.channelsLabel = new System.Windows.Forms.Label();
            this.bitsLabel = new System.Windows.Forms.Label();
            this.fileNameLabel = new System.Windows.Forms.Label();
            this.channelGroupBox = new System.Windows.Forms.GroupBox();
            this.avaraging = new System.Windows.Forms.CheckBox();
            this.normalise = new System.Windows.Forms.CheckBox();
            this.mixRadioButton = new System.Windows.Forms.RadioButton();
            this.secondChannelRadioButton = new System.Windows.Forms.RadioButton();
            this.firstChannelRadioButton = new System.Windows.Forms.RadioButton();
            this.limitGroupBox = new System.Windows.Forms.GroupBox();
            this.letsGoButton = new System.Windows.Forms.Button();
            this.memBufferProLimitLabel = new System.Windows.Forms.Label();
            this.memBufferProLimitNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.cancelButton = new System.Windows.Forms.Button();
            this.hopLimitButton = new System.Windows.Forms.Button();
            this.maxAvaInfoLabel = new System.Windows.Forms.Label();
            this.reductionStrengthLabel = new System.Windows.Forms.Label();
            this.reductionStrenghNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.infoGroupBox.SuspendLayout();
            this.channelGroupBox.SuspendLayout();
            this.limitGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memBufferProLimitNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reductionStrenghNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // infoGroupBox
            // 
            this.infoGroupBox.Controls.Add(this.signalLenghtInfoLabel);
            this.infoGroupBox.Controls.Add(this.sampleRateInInfoLabel);
            this.infoGroupBox.Controls.Add(this.channelsInfoLabel);
            this.infoGroupBox.Controls.Add(this.bitsInfoLabel);
            this.infoGroupBox.Controls.Add(this.fileNameInfoLabel);
            this.infoGroupBox.Controls.Add(this.signalLengthLabel);
            this.infoGroupBox.Controls.Add(this.sampleRateLabel);
            this.infoGroupBox.Controls.Add(this.channelsLabel);
            this.infoGroupBox.Controls.Add(this.bitsLabel);
            this.infoGroupBox.Controls.Add(this.fileNameLabel);
            this.infoGroupBox.Location = new System.Drawing.Point(12, 12);
            this.infoGroupBox.Name = StringTable.GetString276();
            this.infoGroupBox.Size = new System.Drawing.Size(243, 92);
            this.infoGroupBox.TabIndex = 6;
            this.infoGroupBox.TabStop = false;
            this.infoGroupBox.Text = StringTable.GetString277();
            // 
            // signalLenghtInfoLabel
            // 
            this.signalLenghtInfoLabel.AutoSize = true;
            this.signalLenghtInfoLabel.Location = new System.Drawing.Point(111, 68);
            this.signalLenghtInfoLabel.Name = StringTable.GetString278();
            this.signalLenghtInfoLabel.Size = new System.Drawing.Size(77, 13);
            this.signalLenghtInfoLabel.TabIndex = 15;
            this.signalLenghtInfoLabel.Text = StringTable.GetString279();
            // 
            // sampleRateInInfoLabel
            // 
            this.sampleRateInInfoLabel.AutoSize = true;
            this.sampleRateInInfoLabel.Location = new System.Drawing.Point(112, 55);
            this.sampleRateInInfoLabel.Name = StringTable.GetString280();
            this.sampleRateInInfoLabel.Size = new System.Drawing.Size(70, 13);
            this.sampleRateInInfoLabel.TabIndex = 14;
            this.sampleRateInInfoLabel.Text = StringTable.GetString281();
            // 
            // channelsInfoLabel
            // 
            this.channelsInfoLabel.AutoSize = true;
            this.channelsInfoLabel.Location = new System.Drawing.Point(111, 42);
            this.channelsInfoLabel.Name = StringTable.GetString282();
            this.channelsInfoLabel.Size = new System.Drawing.Size(82, 13);
            this.channelsInfoLabel.TabIndex = 13;
            this.channelsInfoLabel.Text = StringTable.GetString283();
            // 
            // bitsInfoLabel
            // 
            this.bitsInfoLabel.AutoSize = true;
            this.bitsInfoLabel.Location = new System.Drawing.Point(111, 29);
            this.bitsInfoLabel.Name = StringTable.GetString284();
            this.bitsInfoLabel.Size = new System.Drawing.Size(83, 13);
            this.bitsInfoLabel.TabIndex = 12;
            this.bitsInfoLabel.Text = StringTable.GetString285();
            // 
            // fileNameInfoLabel
            // 
            this.fileNameInfoLabel.AutoSize = true;
            this.fileNameInfoLabel.Location = new System.Drawing.Point(111, 16);
            this.fileNameInfoLabel.Name = StringTable.GetString286();
            this.fileNameInfoLabel.Size = new System.Drawing.Size(58, 13);
            this.fileNameInfoLabel.TabIndex = 11;
            this.fileNameInfoLabel.Text = StringTable.GetString287();
            // 
            // signalLengthLabel
            // 
            this.signalLengthLabel.AutoSize = true;
            this.signalLengthLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.signalLengthLabel.Location = new System.Drawing.Point(11, 68);
            this.signalLengthLabel.Name = StringTable.GetString288();
            this.signalLengthLabel.Size = new System.Drawing.Size(104, 13);
            this.signalLengthLabel.TabIndex = 10;
            this.signalLengthLabel.Text = StringTable.GetString289();
            // 
            // sampleRateLabel
            // 
            this.sampleRateLabel.AutoSize = true;
            this.sampleRateLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.sampleRateLabel.Location = new System.Drawing.Point(44, 55);
            this.sampleRateLabel.Name = StringTable.GetString290();
            this.sampleRateLabel.Size = new System.Drawing.Size(71, 13);
            this.sampleRateLabel.TabIndex = 9;
            this.sampleRateLabel.Text = StringTable.GetString291();
            // 
            // channelsLabel
            // 
            this.channelsLabel.AutoSize = true;
            this.channelsLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.channelsLabel.Location = new System.Drawing.Point(7, 42);
            this.channelsLabel.Name = StringTable.GetString292();
            this.channelsLabel.Size = new System.Drawing.Size(108, 13);
            this.channelsLabel.TabIndex = 8;
            this.channelsLabel.Text = StringTable.GetString293();
            // 
            // bitsLabel
            // 
            this.bitsLabel.AutoSize = true;
            this.bitsLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.bitsLabel.Location = new System.Drawing.Point(31, 29);
            this.bitsLabel.Name = StringTable.GetString294();
            this.bitsLabel.Size = new System.Drawing.Size(84, 13);
            this.bitsLabel.TabIndex = 7;
            this.bitsLabel.Text = StringTable.GetString295();
            // 
            // fileNameLabel
            // 
            this.fileNameLabel.AutoSize = true;
            this.fileNameLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.fileNameLabel.Location = new System.Drawing.Point(63, 16);
            this.fileNameLabel.Name = StringTable.GetString296();
            this.fileNameLabel.Size = new System.Drawing.Size(52, 13);
            this.fileNameLabel.TabIndex = 6;
            this.fileNameLabel.Text = StringTable.GetString297();
            // 
            // channelGroupBox
            // 
            this.channelGroupBox.Controls.Add(this.avaraging);
            this.channelGroupBox.Controls.Add(this.normalise);
            this.channelGroupBox.Controls.Add(this.mixRadioButton);
            this.channelGroupBox.Controls.Add(this.secondChannelRadioButton);
            this.channelGroupBox.Controls.Add(this.firstChannelRadioButton);
            this.channelGroupBox.Location = new System.Drawing.Point(261, 12);
            this.channelGroupBox.Name = StringTable.GetString2();
            this.channelGroupBox.Size = new System.Drawing.Size(316, 92);
            this.channelGroupBox.TabIndex = 7;
            this.channelGroupBox.TabStop = false;
            this.channelGroupBox.Text = StringTable.GetString298();
            // 
            // avaraging
            // 
            this.avaraging.AutoSize = true;
            this.avaraging.Location = new System.Drawing.Point(186, 38);
            this.avaraging.Name = StringTable.GetString299();
            this.avaraging.Size = new System.Drawing.Size(116, 17);
            this.avaraging.TabIndex = 4;
            this.avaraging.Text = StringTable.GetString300();
            this.toolTip.SetToolTip(this.avaraging, StringTable.GetString301());
            this.avaraging.UseVisualStyleBackColor = true;
            // 
            // normalise
            // 
            this.normalise.AutoSize = true;
            this.normalise.Location = new System.Drawing.Point(186, 14);
            this.normalise.Name = StringTable.GetString302();
            this.normalise.Size = new System.Drawing.Size(121, 17);
            this.normalise.TabIndex = 3;
            this.normalise.Text = StringTable.GetString303();
            this.toolTip.SetToolTip(this.normalise, StringTable.GetString304());
            this.normalise.UseVisualStyleBackColor = true;
            // 
            // mixRadioButton
            // 
            this.mixRadioButton.AutoSize = true;
            this.mixRadioButton.Location = new System.Drawing.Point(15, 60);
            this.mixRadioButton.Name = StringTable.GetString305();
            this.mixRadioButton.Size = new System.Drawing.Size(100, 17);
            this.mixRadioButton.TabIndex = 2;
            this.mixRadioButton.TabStop = true;
            this.mixRadioButton.Text = StringTable.GetString306();
            this.toolTip.SetToolTip(this.mixRadioButton, StringTable.GetString307());
            this.mixRadioButton.UseVisualStyleBackColor = true;
            // 
            // secondChannelRadioButton
            // 
            this.secondChannelRadioButton.AutoSize = true;
            this.secondChannelRadioButton.Location = new System.Drawing.Point(15, 37);
            this.secondChannelRadioButton.Name = StringTable.GetString308();
            this.secondChannelRadioButton.Size = new System.Drawing.Size(114, 17);
            this.secondChannelRadioButton.TabIndex = 1;
            this.secondChannelRadioButton.TabStop = true;
            this.secondChannelRadioButton.Text = StringTable.GetString309();
            this.toolTip.SetToolTip(this.secondChannelRadioButton, StringTable.GetString310());
            this.secondChannelRadioButton.UseVisualStyleBackColor = true;
            // 
            // firstChannelRadioButton
            // 
            this.firstChannelRadioButton.AutoSize = true;
            this.firstChannelRadioButton.Location = new System.Drawing.Point(15, 14);
            this.firstChannelRadioButton.Name = StringTable.GetString311();
            this.firstChannelRadioButton.Size = new System.Drawing.Size(142, 17);
            this.firstChannelRadioButton.TabIndex = 0;
            this.firstChannelRadioButton.TabStop = true;
            this.firstChannelRadioButton.Text = StringTable.GetString312();
            this.toolTip.SetToolTip(this.firstChannelRadioButton, StringTable.GetString313());
            this.firstChannelRadioButton.UseVisualStyleBackColor = true;
            // 
            // limitGroupBox
            // 
            this.limitGroupBox.Controls.Add(this.letsGoButton);
            this.limitGroupBox.Controls.Add(this.memBufferProLimitLabel);
            this.limitGroupBox.Controls.Add(this.memBufferProLimitNumericUpDown);
            this.limitGroupBox.Controls.Add(this.cancelButton);
            this.limitGroupBox.Controls.Add(this.hopLimitButton);
            this.limitGroupBox.Controls.Add(this.maxAvaInfoLabel);
            this.limitGroupBox.Controls.Add(this.reductionStrengthLabel);
            this.limitGroupBox.Controls.Add(this.reductionStrenghNumericUpDown);
            this.limitGroupBox.Location = new System.Drawing.Point(12, 110);
            this.limitGroupBox.Name = StringTable.GetString314();
            this.limitGroupBox.Size = new System.Drawing.Size(565, 122);
            this.limitGroupBox.TabIndex = 8;
            this.limitGroupBox.TabStop = false;
            this.limitGroupBox.Text = StringTable.GetString315();
            this.limitGroupBox.Enter += new System.EventHandler(this.limitGroupBox_Enter);
            // 
            // letsGoButton
            // 
            this.letsGoButton.Location = new System.Drawing.Point(121, 85);
            this.letsGoButton.Name = StringTable.GetString316();
            this.letsGoButton.Size = new System.Drawing.Size(238, 31);
            this.letsGoButton.TabIndex = 13;
            this.letsGoButton.Text = StringTable.GetString317();
            this.toolTip.SetToolTip(this.letsGoButton, StringTable.GetString318());
            this.letsGoButton.UseVisualStyleBackColor = true;
            this.letsGoButton.Click += new System.EventHandler(this.letsGoButton_Click);
            // 
            // memBufferProLimitLabel
            // 
            this.memBufferProLimitLabel.AutoSize = true;
            this.memBufferProLimitLabel.Location = new System.Drawing.Point(272, 21);
            this.memBufferProLimitLabel.Name = StringTable.GetString319();
            this.memBufferProLimitLabel.Size = new System.Drawing.Size(157, 13);
            this.memBufferProLimitLabel.TabIndex = 12;
            this.memBufferProLimitLabel.Text = StringTable.GetString320();
            // 
            // memBufferProLimitNumericUpDown
            // 
            this.memBufferProLimitNumericUpDown.Location = new System.Drawing.Point(435, 19);
            this.memBufferProLimitNumericUpDown.Maximum = new decimal(new int[] {
            127,
            0,
            0,
            0});
            this.memBufferProLimitNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.memBufferProLimitNumericUpDown.Name = StringTable.GetString321();
            this.memBufferProLimitNumericUpDown.Size = new System.Drawing.Size(41, 20);
            this.memBufferProLimitNumericUpDown.TabIndex = 11;
            this.toolTip.SetToolTip(this.memBufferProLimitNumericUpDown, StringTable.GetString322());
            this.memBufferProLimitNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.memBufferProLimitNumericUpDown.ValueChanged += new System.EventHandler(this.liveStep_ValueChanged);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(365, 85);
            this.cancelButton.Name = StringTable.GetString323();
            this.cancelButton.Size = new System.Drawing.Size(99, 31);
            this.cancelButton.TabIndex = 10;
            this.cancelButton.Text = StringTable.GetString324();
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // hopLimitButton
            // 
            this.hopLimitButton.Location = new System.Drawing.Point(16, 85);
            this.hopLimitButton.Name = StringTable.GetString325();
            this.hopLimitButton.Size = new System.Drawing.Size(99, 31);
            this.hopLimitButton.TabIndex = 9;
            this.hopLimitButton.Text = StringTable.GetString326();
            this.toolTip.SetToolTip(this.hopLimitButton, StringTable.GetString327());
            this.hopLimitButton.UseVisualStyleBackColor = true;
            this.hopLimitButton.Click += new System.EventHandler(this.hopLimitButton_Click);
            // 
            // maxAvaInfoLabel
            // 
            this.maxAvaInfoLabel.AutoSize = true;
            this.maxAvaInfoLabel.Location = new System.Drawing.Point(11, 49);
            this.maxAvaInfoLabel.Name = StringTable.GetString328();
            this.maxAvaInfoLabel.Size = new System.Drawing.Size(93, 13);
            this.maxAvaInfoLabel.TabIndex = 8;
            this.maxAvaInfoLabel.Text = StringTable.GetString329();
            // 
            // reductionStrengthLabel
            // 
            this.reductionStrengthLabel.AutoSize = true;
            this.reductionStrengthLabel.Location = new System.Drawing.Point(7, 21);
            this.reductionStrengthLabel.Name = StringTable.GetString330();
            this.reductionStrengthLabel.Size = new System.Drawing.Size(163, 13);
            this.reductionStrengthLabel.TabIndex = 7;
            this.reductionStrengthLabel.Text = StringTable.GetString331();
            // 
            // reductionStrenghNumericUpDown
            // 
            this.reductionStrenghNumericUpDown.Location = new System.Drawing.Point(176, 19);
            this.reductionStrenghNumericUpDown.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.reductionStrenghNumericUpDown.Name = StringTable.GetString332();
            this.reductionStrenghNumericUpDown.Size = new System.Drawing.Size(41, 20);
            this.reductionStrenghNumericUpDown.TabIndex = 0;
            this.toolTip.SetToolTip(this.reductionStrenghNumericUpDown, StringTable.GetString322());
            this.reductionStrenghNumericUpDown.ValueChanged += new System.EventHandler(this.limitDown_ValueChanged);
            // 
            // DownSampleForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(589, 241);
            this.Controls.Add(this.limitGroupBox);
            this.Controls.Add(this.channelGroupBox);
            this.Controls.Add(this.infoGroupBox);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject(StringTable.GetString36())));
            this.MaximumSize = new System.Drawing.Size(605, 279);
            this.MinimumSize = new System.Drawing.Size(605, 279);
            this.Name = StringTable.GetString333();
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = StringTable.GetString326();
            this.Load += new System.EventHandler(this.DownSampleForm_Load);
            this.infoGroupBox.ResumeLayout(false);
            this.infoGroupBox.PerformLayout();
            this.channelGroupBox.ResumeLayout(false);
            this.channelGroupBox.PerformLayout();
            this.limitGroupBox.ResumeLayout(false);
            this.limitGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memBufferProLimitNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reductionStrenghNumericUpDown)).EndInit();
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox infoGroupBox;
        private System.Windows.Forms.Label signalLenghtInfoLabel;
        private System.Windows.Forms.Label sampleRateInInfoLabel;
        private System.Windows.Forms.Label channelsInfoLabel;
        private System.Windows.Forms.Label bitsInfoLabel;
        private System.Windows.Forms.Label fileNameInfoLabel;
        private System.Windows.Forms.Label signalLengthLabel;
        private System.Windows.Forms.Label sampleRateLabel;
        private System.Windows.Forms.Label channelsLabel;
        private System.Windows.Forms.Label bitsLabel;
        private System.Windows.Forms.Label fileNameLabel;
        private System.Windows.Forms.GroupBox channelGroupBox;
        private System.Windows.Forms.RadioButton mixRadioButton;
        private System.Windows.Forms.RadioButton secondChannelRadioButton;
        private System.Windows.Forms.RadioButton firstChannelRadioButton;
        private System.Windows.Forms.CheckBox avaraging;
        private System.Windows.Forms.CheckBox normalise;
        private System.Windows.Forms.GroupBox limitGroupBox;
        private System.Windows.Forms.Label reductionStrengthLabel;
        private System.Windows.Forms.NumericUpDown reductionStrenghNumericUpDown;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button hopLimitButton;
        private System.Windows.Forms.Label maxAvaInfoLabel;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Label memBufferProLimitLabel;
        private System.Windows.Forms.NumericUpDown memBufferProLimitNumericUpDown;
        private System.Windows.Forms.Button letsGoButton;
    }
}
