/*
 * Main editor window for building a bank of regions and samples. Audio loaded from a file becomes
 * a working track shown in the waveform viewer. Clones of that track are kept as regions in
 * regionList. Sample records in sampleList point at a region through WaveIndex. A size budget
 * (maxSamples) is found in OnFormLoad by scanning an embedded template. CountUsedSamples and
 * UpdateSampleCount check and display that budget after each add or remove. The play button and
 * the sampler panel preview audio through toneGenerator.synth. Compiling writes the regions and
 * records into a copy of the template, zips it with a description, and moves the archive to the
 * chosen path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Windows.Forms;
using Text;

namespace App.Choices
{
    public class MainWindow : Form
    {
        /// <summary>
        /// Latched true by a right-button press on the play button and cleared by a left-button
        /// press. While it is true, OnViewChanged and OnPlaybackRateScroll restart the preview so
        /// it follows the current selection and rate.
        /// </summary>
        private bool monitoring = false;
        /// <summary>
        /// Budget in the same units as CountUsedSamples. It stays 0 until OnFormLoad sets it to the
        /// span between the template marker and the last 255 byte after it.
        /// </summary>
        private int maxSamples = 0;
        /// <summary>
        /// One-shot flag. OnAddRegionClick sets it just before it selects the new region, so that
        /// OnRegionSelected skips reloading the working track from the freshly added clone.
        /// </summary>
        private bool suppressRegionSelection = false;
        private IContainer components = null;
        private MenuStrip mainMenu;
        private ToolStripMenuItem fileMenu;
        private ToolStripMenuItem labelMenu;
        private ToolStripMenuItem bankInfoMenuItem;
        private Panel topBorderPanel;
        private Panel bottomPanel;
        private Panel contentPanel;
        private ToolStripMenuItem importAudioMenuItem;
        private ToolStripSeparator fileSeparator2;
        private ToolStripMenuItem openBankMenuItem;
        private ToolStripMenuItem saveBankMenuItem;
        private ToolStripSeparator fileSeparator1;
        private ToolStripMenuItem openWaveMenuItem;
        private ToolStripComboBox dataFormatComboBox;
        private ToolStripMenuItem synthMenu;
        private ToolStripMenuItem outputDeviceMenuItem;
        private ToolStripComboBox deviceComboBox;
        private ToolStripMenuItem startSynthMenuItem;
        private ToolStripMenuItem stopSynthMenuItem;
        private ToolTip toolTip;
        private ToolStripMenuItem editMenu;
        private ToolStripMenuItem truncateStartMenuItem;
        private ToolStripMenuItem truncateEndMenuItem;
        private WaveformViewer waveformViewer;
        private Panel samplerTitlePanel;
        private Panel samplerToolbarPanel;
        private ComboBox referenceNoteComboBox;
        private CheckBox referenceToneCheckBox;
        private Panel sampleListPanel;
        private ListBox sampleList;
        private Panel regionListPanel;
        private ListBox regionList;
        private ProgressBar sampleProgress;
        private Panel progressBottomPanel;
        private Panel progressTopPanel;
        private Label sampleCountLabel;
        private Panel progressRightPanel;
        private Panel progressLeftPanel;
        private ToolStripSeparator editSeparator;
        private ToolStripMenuItem addRegionMenuItem;
        private ToolStripMenuItem removeRegionMenuItem;
        private SamplerPanel samplerPanel;
        private RadioButton headerChangerRadio;
        private RadioButton retainSkeletonRadio;
        private TextBox bankNameTextBox;
        private ToolStripSeparator fileSeparator3;
        private ToolStripMenuItem quitMenuItem;
        private ToolStripMenuItem truncateAndAddMenuItem;
        private ToolStripSeparator fileSeparator4;
        private ToolStripSeparator synthSeparator;
        private Panel playControlsPanel;
        private TrackBar playbackRateTrackBar;
        private ComboBox playModeComboBox;
        private Panel wavePanel;
        private Panel mainPanel;
        private Panel editPanel;
        private Panel infoPanel;
        private Panel mainTopPanel;
        private EmbossedButton compileButton;
        private EmbossedButton addSelectionButton;
        private EmbossedButton addRegionButton;
        private EmbossedButton playButton;
        private EmbossedButton newSampleButton;
        private EmbossedButton loadSampleButton;
        private EmbossedButton removeSampleButton;
        private EmbossedButton waveViewButton;
        private EmbossedButton editViewButton;
        private EmbossedButton infoViewButton;
        private EmbossedLabel toolsLabel;
        private EmbossedLabel samplerTitleLabel;
        private EmbossedLabel lengthLabel;
        private EmbossedLabel selectionLabel;
        private EmbossedLabel locationLabel;
        private EmbossedLabel regionInfoLabel;
        private EmbossedLabel playControlsLabel;
        private EmbossedLabel itemsLabel;
        private EmbossedLabel compactNoteLabel;
        private EmbossedLabel memoryNoteLabel;
        private EmbossedLabel mappingNoteLabel;
        private EmbossedLabel programsLabel;
        private EmbossedLabel baseTitleLabel;
        private ToolStripMenuItem helpMenu;
        private ToolStripMenuItem aboutMenuItem;
        private ToolStripMenuItem newBankMenuItem;
        private EmbossedLabel skeletonNoteLabel;
        private Panel regionTitlePanel;
        private EmbossedLabel regionTitleLabel;
        private ContextMenuStrip regionContextMenu;
        private ToolStripMenuItem removeRegionContextItem;
        private ContextMenuStrip sampleContextMenu;
        private ToolStripMenuItem removeSampleContextItem;
        private ToolStripMenuItem duplicateSampleMenuItem;
        private RadioButton allOutputsRadio;
        private Panel sampleTitlePanel;
        private EmbossedLabel sampleTitleLabel;
        /// <summary>
        /// Multiplier applied to the working track's sample rate for previews and new records.
        /// OnPlaybackRateScroll keeps it in 0.0 to 2.0, with 1.0 at the track bar's centre value of
        /// 1500.
        /// </summary>
        private double playbackRate = 1.0;
        /// <summary>
        /// Started in OnFormLoad and by the Synth menu. Every preview path first checks IsPlaying
        /// and shows a message instead of playing when it is false.
        /// </summary>
        private ToneGenerator toneGenerator = new ToneGenerator();
        /// <summary>
        /// A single record reused by every play-button press. OnPlayMouseDown overwrites its loop
        /// kind, length, rates and offsets each time, and OnNewBankClick replaces it.
        /// </summary>
        private WaveSample previewSample = new WaveSample();
        /// <summary>
        /// Working copy shown in the waveform viewer. Regions store clones of it, so truncating it
        /// leaves stored regions unchanged until Truncate and Add or Add Region copies it back.
        /// </summary>
        private SampleTrack currentTrack = new SampleTrack();

        /// <summary>
        /// The renderer is assigned only after InitializeComponent, because mainMenu exists only
        /// after that call. The Logger calls bracket each startup step.
        /// </summary>
        public MainWindow()
        {
            Logger.Log(StringTable.GetString39());
            this.InitializeComponent();
            Logger.Log(StringTable.GetString40());
            mainMenu.Renderer = new MenuRenderer();
            Logger.Log(StringTable.GetString41());
            // Double buffering, and painting everything in WM_PAINT, avoid flicker. ResizeRedraw
            // repaints the whole form on every resize.
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            Logger.Log(StringTable.GetString42());
        }

        private void OnBankInfoClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Decodes a file with WavReader and hands the result to DownSampleForm. The form's result
        /// comes back through OnWaveImported. The budget offered is maxSamples minus
        /// sampleProgress.Value, and that value holds the used amount as clamped by
        /// UpdateSampleCount.
        /// </summary>
        private void OnImportAudioClick(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = StringTable.GetString43();
            openFileDialog.ShowDialog();
            // A cancelled dialog leaves FileName as the empty string, so nothing is loaded in that
            // case.
            if (openFileDialog.FileName != null && openFileDialog.FileName != string.Empty)
            {
                string error = null;
                WavReader decoder = new WavReader();
                WaveData wave = decoder.LoadWave(openFileDialog.FileName, ref error);
                if (wave == null)
                {
                    MessageBox.Show(StringTable.GetString44() + error);
                    return;
                }
                // The import form opens only when LoadWave leaves error as something other than
                // the empty string. A non-null error is first shown as a warning, and the import
                // then goes ahead with the decoded wave.
                if (error != string.Empty)
                {
                    if (error != null)
                    {
                        MessageBox.Show(StringTable.GetString45() + error);
                    }
                    DownSampleForm importForm = new DownSampleForm();
                    importForm.MaxSamples = this.maxSamples - this.sampleProgress.Value;
                    importForm.Wave = wave;
                    importForm.AddResultHandler(new DownSampleForm.ResultHandler(this.OnWaveImported));
                    importForm.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Receives the converted track from DownSampleForm and makes it the working track. When
        /// autoAdd is true, it also stores the track as a new region and adds a sample record
        /// covering the whole selection.
        /// </summary>
        private void OnWaveImported(SampleTrack audio, bool autoAdd)
        {
            if (audio != null)
            {
                // The rate is halved until it fits in a ushort. For example, 192000 becomes 96000
                // and then 48000, while 44100 is left as it is.
                while (audio.SampleRate > ushort.MaxValue)
                {
                    audio.SampleRate /= 2;
                }
                // A synthetic left-button release goes through OnPlayMouseUp, which stops any
                // running preview before the track is swapped out.
                MouseEventArgs args = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
                OnPlayMouseUp(null, args);
                // The track is cloned so that later truncation in the viewer does not reach back
                // into the object that the import form returned.
                this.currentTrack = (SampleTrack)audio.Clone();
                this.waveformViewer.Track = this.currentTrack;
                this.waveformViewer.ViewStart = 0;
                // Setting the selection end to the sample count selects the whole track, from
                // ViewStart 0 to the last sample.
                this.waveformViewer.SelectedIndex = this.currentTrack.Samples.Count;
                this.waveformViewer.ScrollOffset = 0;
                this.waveformViewer.ResetView();
                waveformViewer.Refresh();
                regionList.SelectedIndex = -1;
                playModeComboBox.SelectedIndex = 0;
                // Each newly loaded track starts at a rate multiplier of 1.0.
                this.Invoke(new MethodInvoker(ResetPlaybackRate));
                // The order matters here. OnAddRegionClick leaves the new region selected, and
                // OnAddSampleFromSelectionClick needs that selection to set WaveIndex.
                if (autoAdd)
                {
                    OnAddRegionButtonClick(this, null);
                    OnAddSampleFromSelectionClick(this, null);
                }
            }
        }

        /// <summary>
        /// 1500 is the centre of the track bar's 0 to 3000 range, which OnPlaybackRateScroll maps
        /// to exactly 1.0.
        /// </summary>
        private void ResetPlaybackRate()
        {
            // Setting Value in code does not raise the Scroll event, so the handler is called
            // directly to recompute playbackRate.
            playbackRateTrackBar.Value = 1500;
            OnPlaybackRateScroll(null, null);
        }

        /// <summary>
        /// Runs once at startup. It fills the format and reference-note lists, works out maxSamples
        /// from the embedded template, shows the wave panel, starts the tone generator and then
        /// shows the about dialog.
        /// </summary>
        private void OnFormLoad(object sender, EventArgs e)
        {
            Logger.Log(StringTable.GetString46());
            this.Text = this.Text + StringTable.GetString47() + Application.ProductVersion;
            this.dataFormatComboBox.Items.Clear();
            this.dataFormatComboBox.Items.Add(StringTable.GetString48());
            this.dataFormatComboBox.Items.Add(StringTable.GetString49());
            this.dataFormatComboBox.SelectedIndex = 0;
            this.referenceNoteComboBox.Items.Add(StringTable.GetString50());
            this.referenceNoteComboBox.Items.Add(StringTable.GetString51());
            this.referenceNoteComboBox.Items.Add(StringTable.GetString52());
            this.referenceNoteComboBox.Items.Add(StringTable.GetString53());
            this.referenceNoteComboBox.Items.Add(StringTable.GetString54());
            this.referenceNoteComboBox.Items.Add(StringTable.GetString55());
            this.referenceNoteComboBox.Items.Add(StringTable.GetString56());
            this.referenceNoteComboBox.Items.Add(StringTable.GetString57());
            this.referenceNoteComboBox.Items.Add(StringTable.GetString58());
            this.referenceNoteComboBox.Items.Add(StringTable.GetString59());
            this.referenceNoteComboBox.Items.Add(StringTable.GetString60());
            this.referenceNoteComboBox.Items.Add(StringTable.GetString61());
            // Selecting the first entry by its text gives the reference tone a defined note before
            // the user picks one.
            this.referenceNoteComboBox.Text = StringTable.GetString50();
            // The sampler panel receives the region list itself, not a copy, so it sees regions as
            // they are added and removed.
            this.samplerPanel.NoteList = regionList;
            try
            {
                // i becomes the index of the first 234,129 pair, and j becomes the index of the
                // last 255 byte found after it. The loop stops one byte short of the end, so l + 1
                // is always a valid index.
                int i = -1;
                int j = -1;
                byte[] numArray = SampleBankResources.GetSampleBlob();
                for (int l = 0; l < numArray.Length - 1; l++)
                {
                    if (i < 0)
                    {
                        // Only the first pair counts, because once i is set the loop switches to
                        // looking for 255 bytes. WriteBankImage finds the same first pair in the
                        // template it patches.
                        if (numArray[l] == 234 && numArray[l + 1] == 129)
                        {
                            i = l;
                        }
                    }
                    else if (numArray[l] == 255)
                    {
                        // j is overwritten on every match, so it ends on the last 255 byte. For
                        // example, a marker at 100 and a last 255 at 30100 give maxSamples =
                        // 30000.
                        j = l;
                    }
                }
                // A template without the marker cannot be patched by WriteBankImage, so the
                // application is asked to exit.
                if (i < 0)
                {
                    MessageBox.Show(StringTable.GetString62());
                    Application.Exit();
                }
                this.maxSamples = j - i;
                // These panel steps match ShowWavePanel, except that all three panels are docked
                // to Fill here. After that, each Show method only has to toggle Visible.
                if (this.IsHandleCreated)
                {
                    this.Invoke(new MethodInvoker(UpdateSampleCount));
                    this.wavePanel.Visible = false;
                    this.infoPanel.Visible = false;
                    this.editPanel.Visible = false;
                    this.wavePanel.Location = this.infoPanel.Location;
                    this.editPanel.Location = this.infoPanel.Location;
                    this.editPanel.Dock = DockStyle.Fill;
                    this.infoPanel.Dock = DockStyle.Fill;
                    this.wavePanel.Dock = DockStyle.Fill;
                    this.wavePanel.Visible = true;
                    this.Refresh();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(StringTable.GetString63() + ex.Message);
                Application.Exit();
            }
            // A failure to start the generator is reported but does not stop the program. Previews
            // then show their not-playing message.
            try
            {
                this.toneGenerator.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show(StringTable.GetString64() + ex.Message);
            }
            Logger.Log(StringTable.GetString65());
            // The about dialog is modal, so the main window waits until it is closed.
            AboutForm about = new AboutForm();
            about.ShowDialog();
        }

        /// <summary>
        /// Imports a raw sample file and passes it through the same DownSampleForm path as an
        /// imported wave. The count display is refreshed afterwards, even when nothing was loaded.
        /// </summary>
        private void OnOpenWaveClick(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = StringTable.GetString66();
            openFileDialog.ShowDialog();
            if (openFileDialog.FileName != null)
            {
                if (openFileDialog.FileName != string.Empty)
                {
                    // The rate is reset before loading, so the new track starts at 1.0.
                    this.Invoke(new MethodInvoker(ResetPlaybackRate));
                    SampleLoader loader = new SampleLoader();
                    // Enabled is the default. The combo text check below is the only way to switch
                    // it to Disabled.
                    ToggleState format = ToggleState.Enabled;
                    SampleTrack track = new SampleTrack();
                    // The format switches to Disabled only when the chosen data format text contains
                    // this marker string.
                    if (dataFormatComboBox.Text.Contains(StringTable.GetString67()))
                    {
                        format = ToggleState.Disabled;
                    }
                    string fs = string.Empty;
                    // LoadRawSamples returns null on failure. It may also put a message into fs,
                    // and the branches below use that message to tell its errors apart from the
                    // generic failure message.
                    track.Samples = loader.LoadRawSamples(openFileDialog.FileName, format, ref fs);
                    if (track.Samples != null)
                    {
                        DownSampleForm importForm = new DownSampleForm();
                        importForm.MaxSamples = maxSamples - sampleProgress.Value;
                        WaveSample header = new WaveSample();
                        // A new record's RecordSize is subtracted from the budget offered to the
                        // form, so the budget leaves room for one sample record on top of the
                        // region audio.
                        importForm.MaxSamples -= header.RecordSize;
                        WaveData ar = new WaveData();
                        // Frames is cleared and one list is added, so Frames[0] is the only
                        // channel. Every raw sample is copied into it as a double, next to the
                        // mono, 8-bit, 16000 Hz fields set below.
                        ar.Frames.Clear();
                        ar.Frames.Add(new List<double>());
                        for (int l = 0; l < track.Samples.Count; l++)
                        {
                            ar.Frames[0].Add((double)track.Samples[l]);
                        }
                        ar.Name = openFileDialog.FileName;
                        ar.BitsPerSample = 8;
                        ar.Channels = 1;
                        ar.SampleRate = 16000;
                        ar.FrameCount = track.Samples.Count;
                        importForm.Wave = ar;
                        importForm.AddResultHandler(new DownSampleForm.ResultHandler(this.OnWaveImported));
                        importForm.ShowDialog();
                    }
                    else if (!string.IsNullOrEmpty(fs))
                    {
                        // This branch shows the loader's own message. The else branch below covers
                        // a null result that came with no message.
                        MessageBox.Show(StringTable.GetString68() + fs);
                    }
                    else
                    {
                        MessageBox.Show(StringTable.GetString69(), StringTable.GetString70());
                    }
                }
                this.Invoke(new MethodInvoker(UpdateSampleCount));
            }
        }

        /// <summary>
        /// If the generator is already running, the user gets a message rather than a second Start
        /// call.
        /// </summary>
        private void OnStartSynthClick(object sender, EventArgs e)
        {
            if (this.toneGenerator.IsPlaying)
            {
                MessageBox.Show(StringTable.GetString71());
            }
            else
            {
                try
                {
                    this.toneGenerator.Start();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(StringTable.GetString64() + ex.Message);
                }
            }
        }

        /// <summary>
        /// Errors from Stop are swallowed, so stopping an idle generator shows nothing.
        /// </summary>
        private void OnStopSynthClick(object sender, EventArgs e)
        {
            try
            {
                this.toneGenerator.Stop();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Adds a record built from the viewer's current selection, bound to the selected region.
        /// Nothing happens when no region is selected.
        /// </summary>
        private void OnAddSampleFromSelectionClick(object sender, EventArgs e)
        {
            if (this.regionList.SelectedIndex >= 0)
            {
                WaveSample v = BuildSample();
                // The cast to byte makes the region's list position the record's WaveIndex.
                // WriteBankImage and OnRemoveRegionClick both depend on that position staying in
                // step with the list.
                v.WaveIndex = (byte)this.regionList.SelectedIndex;
                int num = CountUsedSamples();
                // Region audio is already counted in CountUsedSamples, so only the record's own
                // RecordSize has to fit in what is left.
                if (maxSamples - num < v.RecordSize)
                {
                    MessageBox.Show(StringTable.GetString72());
                    return;
                }
                sampleList.Items.Add(v);
                Invoke(new MethodInvoker(UpdateSampleCount));
                // Selecting the new entry raises OnSampleSelected, which shows the record in the
                // sampler panel.
                Invoke(new MethodInvoker(SelectLastSample));
            }
        }

        /// <summary>
        /// Does nothing when the list is empty or the sampler panel has no window handle yet.
        /// </summary>
        private void SelectLastSample()
        {
            if (sampleList.Items.Count > 0 && this.samplerPanel.IsHandleCreated)
            {
                this.sampleList.SelectedIndex = this.sampleList.Items.Count - 1;
            }
        }

        /// <summary>
        /// Builds a new record from the viewer's selection, the play mode and the rate. It works
        /// the same way as OnPlayMouseDown, but returns a fresh object instead of filling
        /// previewSample.
        /// </summary>
        private WaveSample BuildSample()
        {
            WaveSample v = new WaveSample();
            int num;
            // Play mode index 1 means Loop, 2 means ReverseLoop, and any other index, including
            // -1, means OneShot. For example, with ViewOffset 200 and SelectedIndex 1200, Loop and
            // OneShot both get Length 1000, while ReverseLoop gets 1200.
            switch (this.playModeComboBox.SelectedIndex)
            {
                case 1:
                    v.LoopKind = LoopMode.Loop;
                    num = this.waveformViewer.SelectedIndex - this.waveformViewer.ViewOffset;
                    if (num < 0)
                    {
                        num = 0;
                    }
                    v.Length = (ushort)num;
                    break;
                case 2:
                    v.LoopKind = LoopMode.ReverseLoop;
                    v.Length = (ushort)this.waveformViewer.SelectedIndex;
                    break;
                default:
                    v.LoopKind = LoopMode.OneShot;
                    v.Length = (ushort)(this.waveformViewer.SelectedIndex - this.waveformViewer.ViewOffset);
                    break;
            }
            // For example, 22050 × 1.5 = 33075 fits as it is, while 44100 × 2.0 = 88200 is halved
            // once to 44100.
            double pit = this.currentTrack.SampleRate * this.playbackRate;
            // The rate is halved only once here. Values of 131070 and above would still be too
            // large for a ushort after halving.
            if (pit >= ushort.MaxValue)
            {
                pit /= 2.0;
            }
            v.PlaybackRate = (ushort)pit;
            v.BaseRate = (ushort)pit;
            // StartOffset holds the viewer's ViewOffset, which is where playback of the region
            // begins.
            v.StartOffset = (ushort)this.waveformViewer.ViewOffset;
            // LoopEndOffset is measured from ViewStart, not from ViewOffset. A negative distance
            // is clamped to 0.
            int num2 = this.waveformViewer.SelectedIndex - this.waveformViewer.ViewStart;
            if (num2 >= 0)
            {
                v.LoopEndOffset = (ushort)num2;
            }
            else
            {
                v.LoopEndOffset = 0;
            }
            return v;
        }

        /// <summary>
        /// Starts a preview of the working track using previewSample. The play button works on
        /// MouseDown and MouseUp, not Click. A right-button press also sets monitoring, so the
        /// preview keeps playing and follows later edits.
        /// </summary>
        private void OnPlayMouseDown(object sender, MouseEventArgs e)
        {
            if (!this.toneGenerator.IsPlaying)
            {
                MessageBox.Show(StringTable.GetString73());
                return;
            }
            // The preview record always gets a ReleaseRate of 4. Records built by BuildSample
            // leave ReleaseRate unset.
            this.previewSample.ReleaseRate = 4;
            // A left press restarts from silence and ends monitoring. A right press keeps the
            // current note going, and this is also the path that OnViewChanged and
            // OnPlaybackRateScroll use through their synthetic right-button events.
            if (e.Button != MouseButtons.Right)
            {
                this.monitoring = false;
                this.toneGenerator.synth.SetPlaying(false);
            }
            else
            {
                this.monitoring = true;
            }
            // The loop kind and length are chosen the same way as in BuildSample: index 1 means
            // Loop, 2 means ReverseLoop, and anything else means OneShot.
            switch (this.playModeComboBox.SelectedIndex)
            {
                case 1:
                    this.previewSample.LoopKind = LoopMode.Loop;
                    int num = this.waveformViewer.SelectedIndex - this.waveformViewer.ViewOffset;
                    if (num < 0)
                    {
                        num = 0;
                    }
                    this.previewSample.Length = (ushort)num;
                    break;
                case 2:
                    this.previewSample.LoopKind = LoopMode.ReverseLoop;
                    this.previewSample.Length = (ushort)this.waveformViewer.SelectedIndex;
                    break;
                default:
                    this.previewSample.LoopKind = LoopMode.OneShot;
                    this.previewSample.Length = (ushort)(this.waveformViewer.SelectedIndex - this.waveformViewer.ViewOffset);
                    break;
            }
            // Unlike the single halving in BuildSample, this loop halves until the rate fits. For
            // example, 96000 × 2.0 = 192000 becomes 96000 and then 48000.
            double pit = this.currentTrack.SampleRate * this.playbackRate;
            while (pit > ushort.MaxValue)
            {
                pit /= 2.0;
            }
            this.previewSample.PlaybackRate = (ushort)pit;
            this.previewSample.BaseRate = (ushort)pit;
            this.previewSample.StartOffset = (ushort)this.waveformViewer.ViewOffset;
            // When the distance is negative, LoopEndOffset keeps whatever value the previous
            // preview left in it.
            int num2 = this.waveformViewer.SelectedIndex - this.waveformViewer.ViewStart;
            if (num2 >= 0)
            {
                this.previewSample.LoopEndOffset = (ushort)num2;
            }
            // The record and the track are assigned before SetPlaying(true), so the synth starts
            // with the current settings.
            this.toneGenerator.synth.Sample = this.previewSample;
            this.toneGenerator.synth.Wave = this.currentTrack;
            this.toneGenerator.synth.SetPlaying(true);
        }

        /// <summary>
        /// A left release stops the preview. A right release leaves it running, so monitoring
        /// continues until a left press and release.
        /// </summary>
        private void OnPlayMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                this.toneGenerator.synth.SetPlaying(false);
            }
        }

        /// <summary>
        /// Cuts the samples before ViewOffset off the front of the working track. The selection end
        /// is then moved back by the same amount so that it still marks the same audio. For
        /// example, ViewOffset 300 and SelectedIndex 1000 remove 300 samples and leave
        /// SelectedIndex at 700.
        /// </summary>
        private void OnTruncateStartClick(object sender, EventArgs e)
        {
            int index = 0;
            // Each RemoveAt(0) shifts every remaining sample down by one. That is why index 0 is
            // removed ViewOffset times.
            while (index < this.waveformViewer.ViewOffset)
            {
                this.currentTrack.Samples.RemoveAt(0);
                index++;
            }
            this.waveformViewer.SelectedIndex -= this.waveformViewer.ViewOffset;
            this.waveformViewer.ViewStart = 0;
            this.waveformViewer.Refresh();
        }

        /// <summary>
        /// Removes everything from SelectedIndex to the end of the working track.
        /// </summary>
        private void OnTruncateEndClick(object sender, EventArgs e)
        {
            // The count is taken once, before the loop. Removing repeatedly at the same index then
            // pulls each later sample into that slot. For example, with 1000 samples and
            // SelectedIndex 600, the loop runs 400 times and leaves 600 samples.
            int num = this.currentTrack.Samples.Count - this.waveformViewer.SelectedIndex;
            for (int i = 0; i < num; i++)
            {
                this.currentTrack.Samples.RemoveAt(this.waveformViewer.SelectedIndex);
            }
            this.waveformViewer.Refresh();
        }

        /// <summary>
        /// Raised by the waveform viewer whenever its view or selection changes. The preview is
        /// rebuilt only while monitoring is latched.
        /// </summary>
        private void OnViewChanged(WaveformViewer viewer)
        {
            if (this.monitoring)
            {
                MouseEventArgs e = new MouseEventArgs(MouseButtons.Right, 1, 1, 1, 1);
                OnPlayMouseDown(null, e);
            }
        }

        /// <summary>
        /// Maps the 0 to 3000 track bar onto a rate multiplier in two linear halves. The lower half
        /// runs from 0.0 to 1.0, and the upper half from 1.0 to 2.0.
        /// </summary>
        private void OnPlaybackRateScroll(object sender, EventArgs e)
        {
            double value = playbackRateTrackBar.Value;
            // Maximum / 2 is an integer division, giving 1500 for a Maximum of 3000.
            double num = (double)(playbackRateTrackBar.Maximum / 2);
            if (value <= num)
            {
                // For example, a value of 750 gives 750 / 1500 = 0.5.
                this.playbackRate = (double)playbackRateTrackBar.Value / (double)(playbackRateTrackBar.Maximum / 2);
            }
            else
            {
                // For example, a value of 2250 gives (2250 − 1500) × 2 / 3000 = 0.5, and adding
                // 1.0 makes 1.5. The top value, 3000, gives 2.0.
                int maximum = playbackRateTrackBar.Maximum / 2;
                int num2 = playbackRateTrackBar.Value - maximum;
                num2 *= 2;
                this.playbackRate = (double)num2 / (double)playbackRateTrackBar.Maximum;
                this.playbackRate += 1.0;
            }
            if (monitoring)
            {
                MouseEventArgs args = new MouseEventArgs(MouseButtons.Right, 1, 1, 1, 1);
                OnPlayMouseDown(null, args);
            }
        }

        /// <summary>
        /// Refreshes the budget bar and its label from CountUsedSamples, then updates the note
        /// coverage. Other handlers treat sampleProgress.Value as the amount used.
        /// </summary>
        private void UpdateSampleCount()
        {
            // Value is zeroed before Maximum changes. The used amount is then clamped to Maximum,
            // because a ProgressBar throws when Value is set above Maximum.
            this.sampleProgress.Value = 0;
            this.sampleProgress.Maximum = this.maxSamples;
            int num = CountUsedSamples();
            this.sampleCountLabel.Text = num.ToString() + StringTable.GetString75() + maxSamples.ToString() + StringTable.GetString76();
            if (num < sampleProgress.Maximum)
            {
                this.sampleProgress.Value = num;
            }
            else
            {
                this.sampleProgress.Value = this.sampleProgress.Maximum;
            }
            // Coverage depends on the sample list, so every count refresh also refreshes the
            // sampler panel's note steps.
            UpdateNoteCoverage();
        }

        /// <summary>
        /// Project size in budget units: each sample costs its RecordSize and each region costs its
        /// number of samples.
        /// </summary>
        private int CountUsedSamples()
        {
            // For example, two records with a RecordSize of 12 each, plus regions of 100 and 200
            // samples, add up to 24 + 300 = 324.
            int num = 0;
            foreach (WaveSample v in this.sampleList.Items)
            {
                num += v.RecordSize;
            }
            foreach (SampleTrack region in this.regionList.Items)
            {
                num += region.Samples.Count;
            }
            return num;
        }

        private void OnFileMenuClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Stores a clone of the working track as a new region and selects it. The track has to be
        /// non-empty, and its length plus the current usage must not exceed maxSamples.
        /// </summary>
        private void OnAddRegionClick(object sender, EventArgs e)
        {
            if (this.currentTrack != null)
            {
                bool flag = false;
                // An empty working track is refused with a message. RenumberRegions still runs
                // below.
                if (this.currentTrack.Samples.Count > 0)
                {
                    int num = CountUsedSamples();
                    // The whole track length counts here, because a region adds its sample count
                    // to CountUsedSamples.
                    if (this.currentTrack.Samples.Count + num > this.maxSamples)
                    {
                        MessageBox.Show(StringTable.GetString72());
                        return;
                    }
                    // The list keeps a clone, so later truncation of the working track does not
                    // change the stored region.
                    regionList.Items.Add(this.currentTrack.Clone());
                    this.Invoke(new MethodInvoker(UpdateSampleCount));
                    // The new item is appended, so the selection assignment at the end always
                    // changes the index. The resulting SelectedIndexChanged event then uses up
                    // this flag.
                    this.suppressRegionSelection = true;
                    flag = true;
                }
                else
                {
                    MessageBox.Show(StringTable.GetString77());
                }
                // Indices are renumbered after every add, so each region's Index matches its list
                // position.
                if (this.IsHandleCreated)
                {
                    this.Invoke(new MethodInvoker(RenumberRegions));
                }
                if (flag)
                {
                    this.regionList.SelectedIndex = this.regionList.Items.Count - 1;
                }
            }
        }

        /// <summary>
        /// Gives every SampleTrack in the region list an Index equal to its position, counting from
        /// 0, then repaints both lists.
        /// </summary>
        private void RenumberRegions()
        {
            int num = 0;
            for (int i = 0; i < this.regionList.Items.Count; i++)
            {
                if (this.regionList.Items[i] is SampleTrack)
                {
                    (this.regionList.Items[i] as SampleTrack).Index = num;
                    // Assigning an item back to itself makes the ListBox re-read its display text
                    // after the Index is set.
                    regionList.Items[i] = this.regionList.Items[i];
                    num++;
                }
            }
            // The sample list is repainted as well as the region list.
            regionList.Refresh();
            sampleList.Refresh();
        }

        /// <summary>
        /// Removes the selected region and keeps sample references in step with the list. Records
        /// that pointed at the removed region are unbound, and records that pointed past it shift
        /// down by one. For example, removing region 1 of 3 turns WaveIndex 1 into 255 and
        /// WaveIndex 2 into 1, and leaves WaveIndex 0 unchanged.
        /// </summary>
        private void OnRemoveRegionClick(object sender, EventArgs e)
        {
            if (this.regionList.SelectedIndex >= 0)
            {
                for (int i = 0; i < sampleList.Items.Count; i++)
                {
                    WaveSample v = (WaveSample)sampleList.Items[i];
                    // 255 marks a record that is bound to no region. OnCompileClick refuses to
                    // compile while any record has it.
                    if (v.WaveIndex == this.regionList.SelectedIndex)
                    {
                        v.WaveIndex = 255;
                    }
                    // The < 255 test stops a record that was just unbound from being decremented
                    // to 254.
                    if (v.WaveIndex > this.regionList.SelectedIndex && v.WaveIndex < 255)
                    {
                        v.WaveIndex--;
                    }
                    // Writing the item back makes the ListBox show the changed record.
                    sampleList.Items[i] = v;
                }
                // The region is removed only after the references are adjusted, because the loop
                // compares them against SelectedIndex.
                this.regionList.Items.RemoveAt(this.regionList.SelectedIndex);
                if (this.IsHandleCreated)
                {
                    this.Invoke(new MethodInvoker(UpdateSampleCount));
                    this.Invoke(new MethodInvoker(RenumberRegions));
                }
            }
        }

        /// <summary>
        /// Loads a clone of the selected region into the viewer as the working track, with the
        /// whole track selected. Edits to it reach the stored region only through Truncate and Add.
        /// </summary>
        private void OnRegionSelected(object sender, EventArgs e)
        {
            // The flag is cleared on its first use, so only the selection change made by
            // OnAddRegionClick is skipped.
            if (this.suppressRegionSelection)
            {
                this.suppressRegionSelection = false;
                return;
            }
            if (regionList.SelectedIndex >= 0)
            {
                SampleTrack region = (SampleTrack)regionList.Items[regionList.SelectedIndex];
                this.currentTrack = (SampleTrack)region.Clone();
                this.waveformViewer.Track = this.currentTrack;
                this.waveformViewer.ViewStart = 0;
                this.waveformViewer.SelectedIndex = this.currentTrack.Samples.Count;
                this.waveformViewer.ScrollOffset = 0;
                this.waveformViewer.Refresh();
            }
        }

        /// <summary>
        /// Shows the selected record in the sampler panel and enables its controls. A cleared
        /// selection leaves the panel as it was.
        /// </summary>
        private void OnSampleSelected(object sender, EventArgs e)
        {
            if (sampleList.SelectedIndex >= 0)
            {
                WaveSample v = (WaveSample)sampleList.SelectedItem;
                this.samplerPanel.RequestShowPatch(v);
                this.samplerPanel.ControlsEnabled = true;
            }
        }

        /// <summary>
        /// The toolbar button and OnWaveImported use the same path as the Add Region menu item.
        /// </summary>
        private void OnAddRegionButtonClick(object sender, EventArgs e)
        {
            OnAddRegionClick(this, null);
        }

        private void OnRegionPanelPaint(object sender, PaintEventArgs e)
        {
        }

        private void OnSynthMenuClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Builds the bank image and writes it into a copy of the chosen template. The image has 5
        /// header bytes, one record per sample, then the byte audio of every region in list order.
        /// The patched template and a text description are zipped in the user data folder, and the
        /// archive is then moved to path. Every failure is reported by a message box here.
        /// </summary>
        private void WriteBankImage(string path, string variant, string ext)
        {
            try
            {
                List<ushort> regionLengths = new List<ushort>();
                List<byte> audioData = new List<byte>();
                // The leading 0 shifts the list by one, so regionLengths[i + 1] holds the sample count
                // of region i. The offset loop below depends on that shift.
                regionLengths.Add(0);
                // Region audio is concatenated in list order, so a record's WaveIndex must equal
                // its region's list position for the offsets below to be correct.
                for (int i = 0; i < this.regionList.Items.Count; i++)
                {
                    SampleTrack region = (SampleTrack)regionList.Items[i];
                    regionLengths.Add((ushort)region.Samples.Count);
                    audioData.AddRange(region.ToByteSamples());
                }
                List<byte> image = new List<byte>();
                // Four constant header bytes come first, then a single byte holding the number of
                // records.
                image.Add(72);
                image.Add(71);
                image.Add(86);
                image.Add(49);
                image.Add((byte)this.sampleList.Items.Count);
                for (int i2 = 0; i2 < this.sampleList.Items.Count; i2++)
                {
                    WaveSample v2 = (WaveSample)sampleList.Items[i2];
                    // DataOffset is the byte position of this sample's audio within image: 5
                    // header bytes, then one record per sample, then the audio of every earlier
                    // region, plus StartOffset. The record size is taken as this sample's RecordSize
                    // times the record count. For example, with 2 records of RecordSize 12, region
                    // lengths [100, 200], WaveIndex 1 and StartOffset 10, the offset is 5 + 24 +
                    // 100 + 10 = 139.
                    ushort num3 = (ushort)(5 + (ushort)v2.RecordSize * sampleList.Items.Count);
                    for (int i3 = 0; i3 < v2.WaveIndex; i3++)
                    {
                        num3 += regionLengths[i3 + 1];
                    }
                    num3 += v2.StartOffset;
                    v2.DataOffset = num3;
                    image.AddRange(v2.ToByteArray());
                }
                image.AddRange(audioData);
                byte[] array;
                // variant chooses which embedded template is patched. The marker search below is
                // the same for both templates.
                if (variant.Contains(StringTable.GetString78()))
                {
                    array = SampleBankResources.GetSampleBlobSecond();
                }
                else
                {
                    array = SampleBankResources.GetSampleBlob();
                }
                // Only the first 234,129 pair in the template counts. The image overwrites the
                // template in place from that point, and the method returns after the first match.
                for (int i4 = 0; i4 < array.Length - 1; i4++)
                {
                    if (array[i4] == 234 && array[i4 + 1] == 129)
                    {
                        // The image is copied over the template starting at the marker. The
                        // template must have at least i4 + image.Count bytes; if it is too short,
                        // indexing throws and the outer catch reports the error.
                        for (int i5 = 0; i5 < image.Count; i5++)
                        {
                            array[i4 + i5] = image[i5];
                        }
                        string userAppDataPath = Application.UserAppDataPath;
                        // The archive is written to a fixed name in the user data folder first. It
                        // is moved to the chosen path only after it has been fully written.
                        ZipArchive zipArchive = new ZipArchive(new FileStream(userAppDataPath + StringTable.GetString79(), FileMode.Create), ZipArchiveMode.Create);
                        BinaryWriter binaryWriter = new BinaryWriter(zipArchive.CreateEntry(StringTable.GetString80()).Open());
                        binaryWriter.Write(array, 0, array.Length);
                        binaryWriter.Close();
                        StreamWriter streamWriter = new StreamWriter(zipArchive.CreateEntry(StringTable.GetString81()).Open());
                        SampleInfo info = new SampleInfo();
                        info.SetLabel(this.bankNameTextBox.Text);
                        streamWriter.Write(info.BuildDescription());
                        streamWriter.Close();
                        // The archive is disposed before File.Move, so its file stream is flushed
                        // and closed when the move happens.
                        zipArchive.Dispose();
                        try
                        {
                            File.Move(userAppDataPath + StringTable.GetString79(), path);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(StringTable.GetString82() + ex.Message);
                            return;
                        }
                        // Each outcome ends with its own message. The message after the loop
                        // appears only when the template has no marker.
                        MessageBox.Show(StringTable.GetString83());
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(StringTable.GetString84() + ex.Message);
                return;
            }
            MessageBox.Show(StringTable.GetString85());
        }

        /// <summary>
        /// Raised by the sampler panel when its fields change. It writes the panel's record back
        /// over the selected list entry, and a null result leaves the entry unchanged.
        /// </summary>
        private void OnSamplerChanged()
        {
            if (this.sampleList.SelectedIndex >= 0)
            {
                string error = StringTable.GetString86();
                // false is passed here, while OnLoadSampleClick passes true. The error text is not
                // shown on this path.
                WaveSample v = this.samplerPanel.ReadPatch(ref error, false);
                if (v != null)
                {
                    this.sampleList.Items[this.sampleList.SelectedIndex] = v;
                }
            }
        }

        /// <summary>
        /// Binds the panel's record to the selected region as a whole. The record gets StartOffset
        /// 0, a length equal to the region's length, a loop end at that length and the region's own
        /// sample rate.
        /// </summary>
        private void OnLoadSampleClick(object sender, EventArgs e)
        {
            if (this.regionList.SelectedIndex >= 0)
            {
                string error = string.Empty;
                WaveSample v = this.samplerPanel.ReadPatch(ref error, true);
                // The load continues only when ReadPatch sets error to null. The initial empty
                // string, if left unchanged, still shows a message and stops.
                if (error != null)
                {
                    MessageBox.Show(error);
                    return;
                }
                // WaveIndex is set first because the region lookup on the next lines goes through
                // it.
                v.WaveIndex = (byte)this.regionList.SelectedIndex;
                v.StartOffset = 0;
                SampleTrack region = (SampleTrack)this.regionList.Items[(int)v.WaveIndex];
                v.Length = (ushort)region.Samples.Count;
                // The region's sample rate is cast to ushort. OnWaveImported halves imported rates
                // until they fit that range.
                v.PlaybackRate = (ushort)region.SampleRate;
                v.LoopEndOffset = v.Length;
                this.samplerPanel.RequestShowPatch(v);
                if (this.sampleList.SelectedIndex >= 0)
                {
                    this.sampleList.Items[this.sampleList.SelectedIndex] = v;
                }
            }
        }

        /// <summary>
        /// Adds a fresh record using WaveSample's default fields. This path ignores the viewer
        /// selection and the region selection.
        /// </summary>
        private void OnAddSampleClick(object sender, EventArgs e)
        {
            WaveSample v = new WaveSample();
            int num = CountUsedSamples();
            // A new sample costs its RecordSize in budget units, so it is refused when that much
            // room is not left.
            if (maxSamples - num < v.RecordSize)
            {
                MessageBox.Show(StringTable.GetString72());
                return;
            }
            sampleList.Items.Add(v);
            Invoke(new MethodInvoker(UpdateSampleCount));
        }

        /// <summary>
        /// Counts, for every note position, how many records cover it, and passes the array to the
        /// sampler panel.
        /// </summary>
        private void UpdateNoteCoverage()
        {
            // The array has 255 slots, indexed 0 to 254. The zeroing loop repeats the zero values
            // that a new int array already holds.
            int[] array = new int[255];
            for (int i = 0; i < 255; i++)
            {
                array[i] = 0;
            }
            foreach (WaveSample v in this.sampleList.Items)
            {
                // A position is octave × 12 + note. For example, LowOctave 2 with LowNote 3 gives
                // 27, and HighOctave 3 with HighNote 0 gives 36, so entries 27 through 36 each go
                // up by one. When the low position is above the high one, nothing is counted.
                int num2 = v.LowOctave * 12 + (int)v.LowNote;
                int num3 = v.HighOctave * 12;
                num3 += (int)v.HighNote;
                for (int j = num2; j <= num3; j++)
                {
                    array[j]++;
                }
            }
            // The panel receives the counts, not a yes/no flag per note.
            this.samplerPanel.SetStepStates(array);
        }

        /// <summary>
        /// Raised by the sampler panel to start or stop a note. The coverage is refreshed first,
        /// even when the generator is not running.
        /// </summary>
        private void OnSamplerPitch(bool play, int note, double rate)
        {
            UpdateNoteCoverage();
            if (!this.toneGenerator.IsPlaying)
            {
                MessageBox.Show(StringTable.GetString87());
                return;
            }
            // Any current note is stopped before a new one starts, so only one voice plays at a
            // time.
            this.toneGenerator.synth.SetPlaying(false);
            if (play)
            {
                string error = string.Empty;
                try
                {
                    // A null record or an out-of-range WaveIndex, such as 255, throws on the next
                    // lines. The catch below then leaves the synth silent.
                    this.toneGenerator.synth.Sample = this.samplerPanel.ReadPatch(ref error, false);
                    this.toneGenerator.synth.Wave = (SampleTrack)this.regionList.Items[(int)this.toneGenerator.synth.Sample.WaveIndex];
                    // The rate from the panel replaces BaseRate on the record that the synth has
                    // just been given.
                    this.toneGenerator.synth.Sample.BaseRate = rate;
                    this.toneGenerator.synth.SetPlaying(true);
                }
                catch (Exception)
                {
                    this.toneGenerator.synth.SetPlaying(false);
                }
            }
            else
            {
                this.toneGenerator.synth.SetPlaying(false);
            }
        }

        /// <summary>
        /// Removes the selected record and disables the panel, because no record is shown any more.
        /// Exceptions are swallowed.
        /// </summary>
        private void OnRemoveSampleClick(object sender, EventArgs e)
        {
            try
            {
                if (this.sampleList.SelectedIndex >= 0)
                {
                    this.sampleList.Items.RemoveAt(this.sampleList.SelectedIndex);
                    this.samplerPanel.ControlsEnabled = false;
                    if (this.IsHandleCreated)
                    {
                        this.Invoke(new MethodInvoker(UpdateSampleCount));
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Called on every text change. TrimBankName runs through Invoke, which executes it
        /// synchronously on the UI thread.
        /// </summary>
        private void OnBankNameChanged(object sender, EventArgs e)
        {
            if (this.IsHandleCreated)
            {
                this.Invoke(new MethodInvoker(TrimBankName));
            }
        }

        /// <summary>
        /// Caps the bank name at 6 characters and puts the caret at the end. The Text assignment
        /// raises TextChanged again, and that second pass finds exactly 6 characters and stops.
        /// </summary>
        private void TrimBankName()
        {
            if (this.bankNameTextBox.Text.Length > 6)
            {
                this.bankNameTextBox.Text = this.bankNameTextBox.Text.Substring(0, 6);
                this.bankNameTextBox.SelectionStart = 6;
            }
        }

        /// <summary>
        /// A right click on the track bar resets the rate to 1.0. A left click is left to normal
        /// scrolling.
        /// </summary>
        private void OnPlaybackRateMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                this.playbackRateTrackBar.Value = 1500;
                OnPlaybackRateScroll(null, null);
            }
        }

        /// <summary>
        /// Both handlers push the same pair to the generator. The note falls back to index 0
        /// when nothing is selected.
        /// </summary>
        private void OnReferenceToneChanged(object sender, EventArgs e)
        {
            // The combo position is cast straight to Note, so the twelve items added in OnFormLoad
            // must stay in the same order as the Note values.
            int num = 0;
            if (this.referenceNoteComboBox.SelectedIndex >= 0)
            {
                num = this.referenceNoteComboBox.SelectedIndex;
            }
            this.toneGenerator.CurrentNote = (Note)num;
            this.toneGenerator.ReferenceTone = this.referenceToneCheckBox.Checked;
        }

        private void OnReferenceNoteChanged(object sender, EventArgs e)
        {
            int num = 0;
            if (this.referenceNoteComboBox.SelectedIndex >= 0)
            {
                num = this.referenceNoteComboBox.SelectedIndex;
            }
            this.toneGenerator.CurrentNote = (Note)num;
            this.toneGenerator.ReferenceTone = this.referenceToneCheckBox.Checked;
        }

        /// <summary>
        /// Saves the project lists and bank name through SampleBankFile. WriteBank returns null on
        /// success and an error text otherwise.
        /// </summary>
        private void OnSaveBankClick(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = StringTable.GetString88();
            if (saveFileDialog.ShowDialog() == DialogResult.OK && saveFileDialog.FileName != string.Empty)
            {
                SampleBankFile q = new SampleBankFile();
                List<WaveSample> list = new List<WaveSample>();
                List<SampleTrack> list2 = new List<SampleTrack>();
                for (int i = 0; i < this.sampleList.Items.Count; i++)
                {
                    list.Add((WaveSample)sampleList.Items[i]);
                }
                for (int j = 0; j < this.regionList.Items.Count; j++)
                {
                    list2.Add((SampleTrack)regionList.Items[j]);
                }
                // Regions are passed before samples, which is the reverse of the order
                // RestoreProject takes.
                string text = q.WriteBank(saveFileDialog.FileName, list2, list, this.bankNameTextBox.Text);
                if (text != null)
                {
                    MessageBox.Show(text);
                }
            }
        }

        /// <summary>
        /// Reads a saved project and replaces the current lists with its contents. ReadBank fills
        /// the lists and the name by reference, and returns null on success or an error text.
        /// </summary>
        private void OnOpenBankClick(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = StringTable.GetString88();
            if (openFileDialog.ShowDialog() == DialogResult.OK && openFileDialog.FileName != string.Empty)
            {
                SampleBankFile q = new SampleBankFile();
                List<SampleTrack> list = new List<SampleTrack>();
                List<WaveSample> list2 = new List<WaveSample>();
                string fileName = string.Empty;
                string text = q.ReadBank(openFileDialog.FileName, ref list, ref list2, ref fileName);
                if (text != null)
                {
                    MessageBox.Show(text);
                    return;
                }
                try
                {
                    // The restore runs only when the window handle exists, because Invoke needs
                    // one.
                    if (this.IsHandleCreated)
                    {
                        // The object array order (samples, regions, name) must match
                        // RestoreProjectHandler's parameters.
                        this.Invoke(new RestoreProjectHandler(RestoreProject), new object[]
                        {
                            list2,
                            list,
                            fileName
                        });
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Clears both lists and refills them in file order. Records keep their stored WaveIndex
        /// values, and regions keep their stored Index values, because RenumberRegions is not
        /// called here.
        /// </summary>
        private void RestoreProject(List<WaveSample> samples, List<SampleTrack> regions, string filename)
        {
            try
            {
                this.sampleList.Items.Clear();
                this.regionList.Items.Clear();
                int num = 0;
                while (num < samples.Count)
                {
                    this.sampleList.Items.Add(samples[num]);
                    num++;
                }
                int num2 = 0;
                while (num2 < regions.Count)
                {
                    this.regionList.Items.Add(regions[num2]);
                    num2++;
                }
                // Setting the name raises OnBankNameChanged, so a loaded name longer than 6
                // characters is trimmed.
                bankNameTextBox.Text = filename;
                // The budget display is recomputed for the loaded lists, without a limit check.
                UpdateSampleCount();
                this.Refresh();
            }
            catch (Exception ex)
            {
                MessageBox.Show(StringTable.GetString89() + ex.Message);
            }
        }

        private void OnQuitClick(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// Replaces the selected region with a clone of the working track, such as after
        /// truncation. The region's Index is kept, so records that point at it stay bound.
        /// </summary>
        private void OnTruncateAndAddClick(object sender, EventArgs e)
        {
            if (this.regionList.SelectedIndex < 0)
            {
                MessageBox.Show(StringTable.GetString90());
                return;
            }
            SampleTrack region = (SampleTrack)regionList.Items[regionList.SelectedIndex];
            // The Index is copied onto the working track before cloning, so the stored clone keeps
            // the old Index.
            this.currentTrack.Index = region.Index;
            this.regionList.Items[this.regionList.SelectedIndex] = this.currentTrack.Clone();
            this.Invoke(new MethodInvoker(UpdateSampleCount));
        }

        /// <summary>
        /// Checks the project before compiling. The bank name must be 1 to 6 characters, and there
        /// must be at least one region and at least one record. Every record's WaveIndex must be
        /// neither 255 nor beyond the last region. After confirmation, the selected radio button
        /// decides which outputs ExportBank writes.
        /// </summary>
        private void OnCompileClick(object sender, EventArgs e)
        {
            if (this.bankNameTextBox.Text.Length <= 0 || this.bankNameTextBox.Text.Length > 6)
            {
                MessageBox.Show(StringTable.GetString91());
                return;
            }
            if (regionList.Items.Count <= 0)
            {
                MessageBox.Show(StringTable.GetString92());
                return;
            }
            if (sampleList.Items.Count <= 0)
            {
                MessageBox.Show(StringTable.GetString93());
                return;
            }
            // Every record is checked. The first failing record stops the compile with its
            // message.
            for (int i = 0; i < this.sampleList.Items.Count; i++)
            {
                WaveSample v = (WaveSample)sampleList.Items[i];
                if (v.WaveIndex == 255)
                {
                    MessageBox.Show(StringTable.GetString94());
                    return;
                }
                if (v.WaveIndex >= this.regionList.Items.Count)
                {
                    MessageBox.Show(StringTable.GetString95());
                    return;
                }
            }
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendLine(StringTable.GetString96());
            stringBuilder.AppendLine();
            stringBuilder.AppendLine(StringTable.GetString97());
            stringBuilder.AppendLine(StringTable.GetString98());
            stringBuilder.AppendLine();
            stringBuilder.AppendLine(StringTable.GetString99());
            stringBuilder.AppendLine(StringTable.GetString100());
            stringBuilder.AppendLine();
            stringBuilder.AppendLine(StringTable.GetString101());
            // A confirmation listing the notes below must be accepted with OK before anything is
            // written.
            if (MessageBox.Show(stringBuilder.ToString(), StringTable.GetString102(), MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                string text = this.bankNameTextBox.Text;
                bool flag = false;
                // The all-outputs and header-changer choices request the first export. The
                // all-outputs and retain-skeleton choices request the second. With all-outputs,
                // both exports run in turn.
                bool firstRequested = allOutputsRadio.Checked || headerChangerRadio.Checked;
                if (firstRequested)
                {
                    // The second argument is the file extension. The third is the variant string
                    // that WriteBankImage uses to choose a template.
                    flag = ExportBank(text, StringTable.GetString103(), StringTable.GetString104());
                }
                // If the first export's dialog is cancelled or its old file cannot be replaced,
                // the second export is skipped as well.
                if (firstRequested && !flag)
                {
                    return;
                }
                if (allOutputsRadio.Checked || retainSkeletonRadio.Checked)
                {
                    ExportBank(text, StringTable.GetString105(), StringTable.GetString106());
                }
            }
        }

        /// <summary>
        /// Asks for a target path, with the bank name as the suggested file name, and clears the
        /// way for WriteBankImage. It returns false only when the dialog is cancelled or an
        /// existing file cannot be replaced.
        /// </summary>
        private bool ExportBank(string path, string ext, string variant)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.FileName = path;
            saveFileDialog.AddExtension = true;
            saveFileDialog.DefaultExt = ext;
            saveFileDialog.Filter = StringTable.GetString107() + ext;
            if (saveFileDialog.ShowDialog() != DialogResult.OK)
            {
                return false;
            }
            // The chosen path is also written to the console.
            Console.WriteLine(saveFileDialog.FileName);
            if (File.Exists(saveFileDialog.FileName))
            {
                try
                {
                    // An existing file is deleted only when it has the expected extension.
                    // WriteBankImage's File.Move needs the target to be absent.
                    if (!saveFileDialog.FileName.EndsWith(ext))
                    {
                        MessageBox.Show(StringTable.GetString108());
                        return false;
                    }
                    File.Delete(saveFileDialog.FileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(StringTable.GetString109() + ex.Message);
                    return false;
                }
            }
            // True means a path was chosen. WriteBankImage reports its own failures.
            WriteBankImage(saveFileDialog.FileName, variant, ext);
            return true;
        }

        /// <summary>
        /// Hides all three panels and then shows only the wave panel, filling the main area at the
        /// info panel's location.
        /// </summary>
        private void ShowWavePanel(object sender, EventArgs e)
        {
            this.wavePanel.Visible = false;
            this.infoPanel.Visible = false;
            this.editPanel.Visible = false;
            this.wavePanel.Location = this.infoPanel.Location;
            this.wavePanel.Dock = DockStyle.Fill;
            this.wavePanel.Visible = true;
            this.Refresh();
        }

        /// <summary>
        /// Works the same way as ShowWavePanel, but for the sampler editing panel.
        /// </summary>
        private void ShowEditPanel(object sender, EventArgs e)
        {
            this.wavePanel.Visible = false;
            this.infoPanel.Visible = false;
            this.editPanel.Visible = false;
            this.editPanel.Location = this.infoPanel.Location;
            this.editPanel.Dock = DockStyle.Fill;
            this.editPanel.Visible = true;
            this.Refresh();
        }

        /// <summary>
        /// The info panel is not moved here. Its location stays fixed, and the other two panels are
        /// moved onto it.
        /// </summary>
        private void ShowInfoPanel(object sender, EventArgs e)
        {
            this.wavePanel.Visible = false;
            this.infoPanel.Visible = false;
            this.editPanel.Visible = false;
            this.infoPanel.Dock = DockStyle.Fill;
            this.infoPanel.Visible = true;
            this.Refresh();
        }

        /// <summary>
        /// Shows the same modal dialog that OnFormLoad opens at startup.
        /// </summary>
        private void OnAboutClick(object sender, EventArgs e)
        {
            AboutForm about = new AboutForm();
            about.ShowDialog();
        }

        /// <summary>
        /// After a Yes confirmation, this clears both lists, stops the synth and replaces the
        /// preview record and the working track with fresh objects. maxSamples is not changed.
        /// </summary>
        private void OnNewBankClick(object sender, EventArgs e)
        {
            if (MessageBox.Show(StringTable.GetString110(), StringTable.GetString111(), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                sampleList.Items.Clear();
                regionList.Items.Clear();
                this.toneGenerator.synth.SetPlaying(false);
                this.previewSample = new WaveSample();
                this.currentTrack = new SampleTrack();
                waveformViewer.Track = this.currentTrack;
                this.waveformViewer.Refresh();
                // The count refresh brings the budget bar back to zero usage and clears the note
                // coverage.
                this.Invoke(new MethodInvoker(UpdateSampleCount));
                this.samplerPanel.ControlsEnabled = false;
            }
        }

        private void OnPlayClick(object sender, EventArgs e)
        {
        }

        private void OnRegionContextClick(object sender, EventArgs e)
        {
            OnRemoveRegionClick(null, null);
        }

        /// <summary>
        /// A right click on an item selects it and attaches the region context menu. A right click
        /// on empty space detaches the menu, so none appears there.
        /// </summary>
        private void OnRegionListMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                int num = this.regionList.IndexFromPoint(e.Location);
                if (num != -1)
                {
                    // The item is selected before the menu is shown, so Remove acts on the item
                    // that was right-clicked.
                    this.regionList.SelectedIndex = num;
                    this.regionList.ContextMenuStrip = this.regionContextMenu;
                }
                else
                {
                    regionList.ContextMenuStrip = null;
                }
            }
        }

        private void OnSampleContextRemoveClick(object sender, EventArgs e)
        {
            OnRemoveSampleClick(null, null);
        }

        private void OnSampleListMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                int num = sampleList.IndexFromPoint(e.Location);
                if (num != -1)
                {
                    sampleList.SelectedIndex = num;
                    sampleList.ContextMenuStrip = sampleContextMenu;
                }
                else
                {
                    sampleList.ContextMenuStrip = null;
                }
            }
        }

        /// <summary>
        /// Appends a clone of the selected record, with the same WaveIndex and settings, if its
        /// RecordSize still fits in the budget.
        /// </summary>
        private void OnDuplicateSampleClick(object sender, EventArgs e)
        {
            if (sampleList.SelectedIndex >= 0)
            {
                WaveSample v = (WaveSample)sampleList.Items[sampleList.SelectedIndex];
                // A copy costs its RecordSize like a new sample, so it is refused when that much
                // room is not left.
                if (maxSamples - CountUsedSamples() < v.RecordSize)
                {
                    MessageBox.Show(StringTable.GetString72());
                    return;
                }
                // A clone is added rather than the same object, so editing one record in the
                // sampler panel does not change the other.
                sampleList.Items.Add(v.Clone());
                Invoke(new MethodInvoker(UpdateSampleCount));
            }
        }

        /// <summary>
        /// Standard disposal of the designer container, which holds the tooltip and both context
        /// menus, followed by the base Form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out every control and attaches every event handler. The play button
        /// uses MouseDown and MouseUp for previews. The track bar's Maximum of 3000 and Value of
        /// 1500 define the scale that OnPlaybackRateScroll expects. The sampler panel's Changed and
        /// PitchChanged events, the viewer's ViewChanged event and the form's Load event
        /// (OnFormLoad) are also wired here. The progress bar's Maximum of 32768 is later replaced
        /// by maxSamples in UpdateSampleCount.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(MainWindow));
            mainMenu = new MenuStrip();
            fileMenu = new ToolStripMenuItem();
            importAudioMenuItem = new ToolStripMenuItem();
            fileSeparator1 = new ToolStripSeparator();
            openWaveMenuItem = new ToolStripMenuItem();
            dataFormatComboBox = new ToolStripComboBox();
            fileSeparator2 = new ToolStripSeparator();
            openBankMenuItem = new ToolStripMenuItem();
            saveBankMenuItem = new ToolStripMenuItem();
            newBankMenuItem = new ToolStripMenuItem();
            fileSeparator3 = new ToolStripSeparator();
            quitMenuItem = new ToolStripMenuItem();
            fileSeparator4 = new ToolStripSeparator();
            editMenu = new ToolStripMenuItem();
            truncateStartMenuItem = new ToolStripMenuItem();
            truncateEndMenuItem = new ToolStripMenuItem();
            editSeparator = new ToolStripSeparator();
            addRegionMenuItem = new ToolStripMenuItem();
            truncateAndAddMenuItem = new ToolStripMenuItem();
            removeRegionMenuItem = new ToolStripMenuItem();
            duplicateSampleMenuItem = new ToolStripMenuItem();
            synthMenu = new ToolStripMenuItem();
            outputDeviceMenuItem = new ToolStripMenuItem();
            deviceComboBox = new ToolStripComboBox();
            synthSeparator = new ToolStripSeparator();
            startSynthMenuItem = new ToolStripMenuItem();
            stopSynthMenuItem = new ToolStripMenuItem();
            labelMenu = new ToolStripMenuItem();
            bankInfoMenuItem = new ToolStripMenuItem();
            helpMenu = new ToolStripMenuItem();
            aboutMenuItem = new ToolStripMenuItem();
            topBorderPanel = new Panel();
            bottomPanel = new Panel();
            sampleProgress = new ProgressBar();
            progressBottomPanel = new Panel();
            progressTopPanel = new Panel();
            sampleCountLabel = new Label();
            progressRightPanel = new Panel();
            progressLeftPanel = new Panel();
            contentPanel = new Panel();
            mainPanel = new Panel();
            infoPanel = new Panel();
            allOutputsRadio = new RadioButton();
            headerChangerRadio = new RadioButton();
            retainSkeletonRadio = new RadioButton();
            bankNameTextBox = new TextBox();
            editPanel = new Panel();
            samplerTitlePanel = new Panel();
            samplerToolbarPanel = new Panel();
            referenceNoteComboBox = new ComboBox();
            referenceToneCheckBox = new CheckBox();
            sampleListPanel = new Panel();
            sampleList = new ListBox();
            wavePanel = new Panel();
            playControlsPanel = new Panel();
            playbackRateTrackBar = new TrackBar();
            playModeComboBox = new ComboBox();
            mainTopPanel = new Panel();
            regionListPanel = new Panel();
            regionList = new ListBox();
            regionTitlePanel = new Panel();
            toolTip = new ToolTip(components);
            regionContextMenu = new ContextMenuStrip(components);
            removeRegionContextItem = new ToolStripMenuItem();
            sampleContextMenu = new ContextMenuStrip(components);
            removeSampleContextItem = new ToolStripMenuItem();
            skeletonNoteLabel = new EmbossedLabel();
            itemsLabel = new EmbossedLabel();
            compactNoteLabel = new EmbossedLabel();
            memoryNoteLabel = new EmbossedLabel();
            mappingNoteLabel = new EmbossedLabel();
            programsLabel = new EmbossedLabel();
            baseTitleLabel = new EmbossedLabel();
            compileButton = new EmbossedButton();
            samplerPanel = new SamplerPanel();
            samplerTitleLabel = new EmbossedLabel();
            loadSampleButton = new EmbossedButton();
            removeSampleButton = new EmbossedButton();
            newSampleButton = new EmbossedButton();
            waveformViewer = new WaveformViewer();
            playControlsLabel = new EmbossedLabel();
            lengthLabel = new EmbossedLabel();
            selectionLabel = new EmbossedLabel();
            locationLabel = new EmbossedLabel();
            regionInfoLabel = new EmbossedLabel();
            playButton = new EmbossedButton();
            addSelectionButton = new EmbossedButton();
            addRegionButton = new EmbossedButton();
            toolsLabel = new EmbossedLabel();
            infoViewButton = new EmbossedButton();
            editViewButton = new EmbossedButton();
            waveViewButton = new EmbossedButton();
            regionTitleLabel = new EmbossedLabel();
            sampleTitlePanel = new Panel();
            sampleTitleLabel = new EmbossedLabel();
            mainMenu.SuspendLayout();
            bottomPanel.SuspendLayout();
            progressTopPanel.SuspendLayout();
            contentPanel.SuspendLayout();
            mainPanel.SuspendLayout();
            infoPanel.SuspendLayout();
            editPanel.SuspendLayout();
            samplerTitlePanel.SuspendLayout();
            samplerToolbarPanel.SuspendLayout();
            sampleListPanel.SuspendLayout();
            wavePanel.SuspendLayout();
            playControlsPanel.SuspendLayout();
            ((ISupportInitialize)playbackRateTrackBar).BeginInit();
            mainTopPanel.SuspendLayout();
            regionListPanel.SuspendLayout();
            regionTitlePanel.SuspendLayout();
            regionContextMenu.SuspendLayout();
            sampleContextMenu.SuspendLayout();
            sampleTitlePanel.SuspendLayout();
            this.SuspendLayout();
            mainMenu.BackColor = Color.FromArgb(64, 64, 64);
            mainMenu.Items.AddRange(new ToolStripItem[] { fileMenu, editMenu, synthMenu, labelMenu, helpMenu });
            mainMenu.Location = new Point(0, 0);
            mainMenu.Name = StringTable.GetString112();
            mainMenu.Size = new Size(989, 24);
            mainMenu.TabIndex = 0;
            mainMenu.Text = StringTable.GetString112();
            fileMenu.DropDownItems.AddRange(new ToolStripItem[] { importAudioMenuItem, fileSeparator1, openWaveMenuItem, dataFormatComboBox, fileSeparator2, openBankMenuItem, saveBankMenuItem, newBankMenuItem, fileSeparator3, quitMenuItem, fileSeparator4 });
            fileMenu.Name = StringTable.GetString113();
            fileMenu.Size = new Size(37, 20);
            fileMenu.Text = StringTable.GetString114();
            fileMenu.Click += new EventHandler(this.OnFileMenuClick);
            importAudioMenuItem.BackColor = Color.FromArgb(64, 64, 64);
            importAudioMenuItem.ForeColor = Color.FromArgb(224, 224, 224);
            importAudioMenuItem.Name = StringTable.GetString115();
            importAudioMenuItem.Size = new Size(199, 22);
            importAudioMenuItem.Text = StringTable.GetString116();
            importAudioMenuItem.ToolTipText = StringTable.GetString117();
            importAudioMenuItem.Click += new EventHandler(this.OnImportAudioClick);
            fileSeparator1.BackColor = Color.FromArgb(64, 64, 64);
            fileSeparator1.ForeColor = Color.FromArgb(224, 224, 224);
            fileSeparator1.Name = StringTable.GetString118();
            fileSeparator1.Size = new Size(196, 6);
            openWaveMenuItem.BackColor = Color.FromArgb(64, 64, 64);
            openWaveMenuItem.ForeColor = Color.FromArgb(224, 224, 224);
            openWaveMenuItem.Name = StringTable.GetString119();
            openWaveMenuItem.Size = new Size(199, 22);
            openWaveMenuItem.Text = StringTable.GetString120();
            openWaveMenuItem.ToolTipText = StringTable.GetString117();
            openWaveMenuItem.Click += new EventHandler(this.OnOpenWaveClick);
            dataFormatComboBox.BackColor = Color.FromArgb(64, 64, 64);
            dataFormatComboBox.DropDownWidth = 121;
            dataFormatComboBox.ForeColor = Color.FromArgb(224, 224, 224);
            dataFormatComboBox.Name = StringTable.GetString121();
            dataFormatComboBox.Size = new Size(121, 23);
            dataFormatComboBox.ToolTipText = StringTable.GetString122();
            fileSeparator2.Name = StringTable.GetString123();
            fileSeparator2.Size = new Size(196, 6);
            openBankMenuItem.BackColor = Color.FromArgb(64, 64, 64);
            openBankMenuItem.ForeColor = Color.FromArgb(224, 224, 224);
            openBankMenuItem.Name = StringTable.GetString124();
            openBankMenuItem.Size = new Size(199, 22);
            openBankMenuItem.Text = StringTable.GetString125();
            openBankMenuItem.Click += new EventHandler(this.OnOpenBankClick);
            saveBankMenuItem.Name = StringTable.GetString126();
            saveBankMenuItem.Size = new Size(199, 22);
            saveBankMenuItem.Text = StringTable.GetString127();
            saveBankMenuItem.Click += new EventHandler(this.OnSaveBankClick);
            newBankMenuItem.Name = StringTable.GetString128();
            newBankMenuItem.Size = new Size(199, 22);
            newBankMenuItem.Text = StringTable.GetString111();
            newBankMenuItem.Click += new EventHandler(this.OnNewBankClick);
            fileSeparator3.Name = StringTable.GetString129();
            fileSeparator3.Size = new Size(196, 6);
            quitMenuItem.Name = StringTable.GetString130();
            quitMenuItem.Size = new Size(199, 22);
            quitMenuItem.Text = StringTable.GetString131();
            quitMenuItem.Click += new EventHandler(this.OnQuitClick);
            fileSeparator4.Name = StringTable.GetString132();
            fileSeparator4.Size = new Size(196, 6);
            editMenu.DropDownItems.AddRange(new ToolStripItem[] { truncateStartMenuItem, truncateEndMenuItem, editSeparator, addRegionMenuItem, truncateAndAddMenuItem, removeRegionMenuItem, duplicateSampleMenuItem });
            editMenu.Name = StringTable.GetString133();
            editMenu.Size = new Size(39, 20);
            editMenu.Text = StringTable.GetString134();
            truncateStartMenuItem.Name = StringTable.GetString135();
            truncateStartMenuItem.Size = new Size(196, 22);
            truncateStartMenuItem.Text = StringTable.GetString136();
            truncateStartMenuItem.ToolTipText = StringTable.GetString137();
            truncateStartMenuItem.Click += new EventHandler(this.OnTruncateStartClick);
            truncateEndMenuItem.Name = StringTable.GetString138();
            truncateEndMenuItem.Size = new Size(196, 22);
            truncateEndMenuItem.Text = StringTable.GetString139();
            truncateEndMenuItem.ToolTipText = StringTable.GetString140();
            truncateEndMenuItem.Click += new EventHandler(this.OnTruncateEndClick);
            editSeparator.Name = StringTable.GetString141();
            editSeparator.Size = new Size(193, 6);
            addRegionMenuItem.Name = StringTable.GetString142();
            addRegionMenuItem.Size = new Size(196, 22);
            addRegionMenuItem.Text = StringTable.GetString143();
            addRegionMenuItem.ToolTipText = StringTable.GetString144();
            addRegionMenuItem.Click += new EventHandler(this.OnAddRegionClick);
            truncateAndAddMenuItem.Name = StringTable.GetString145();
            truncateAndAddMenuItem.Size = new Size(196, 22);
            truncateAndAddMenuItem.Text = StringTable.GetString146();
            truncateAndAddMenuItem.ToolTipText = StringTable.GetString147();
            truncateAndAddMenuItem.Click += new EventHandler(this.OnTruncateAndAddClick);
            removeRegionMenuItem.Name = StringTable.GetString148();
            removeRegionMenuItem.Size = new Size(196, 22);
            removeRegionMenuItem.Text = StringTable.GetString149();
            removeRegionMenuItem.ToolTipText = StringTable.GetString150();
            removeRegionMenuItem.Click += new EventHandler(this.OnRemoveRegionClick);
            duplicateSampleMenuItem.Name = StringTable.GetString151();
            duplicateSampleMenuItem.Size = new Size(196, 22);
            duplicateSampleMenuItem.Text = StringTable.GetString152();
            duplicateSampleMenuItem.ToolTipText = StringTable.GetString153();
            duplicateSampleMenuItem.Click += new EventHandler(this.OnDuplicateSampleClick);
            synthMenu.DropDownItems.AddRange(new ToolStripItem[] { outputDeviceMenuItem, deviceComboBox, synthSeparator, startSynthMenuItem, stopSynthMenuItem });
            synthMenu.Name = StringTable.GetString154();
            synthMenu.Size = new Size(71, 20);
            synthMenu.Text = StringTable.GetString155();
            synthMenu.Click += new EventHandler(this.OnSynthMenuClick);
            outputDeviceMenuItem.Enabled = false;
            outputDeviceMenuItem.Name = StringTable.GetString156();
            outputDeviceMenuItem.Size = new Size(181, 22);
            outputDeviceMenuItem.Text = StringTable.GetString157();
            deviceComboBox.Enabled = false;
            deviceComboBox.Name = StringTable.GetString158();
            deviceComboBox.Size = new Size(121, 23);
            deviceComboBox.Text = StringTable.GetString159();
            synthSeparator.Name = StringTable.GetString160();
            synthSeparator.Size = new Size(178, 6);
            startSynthMenuItem.Name = StringTable.GetString161();
            startSynthMenuItem.Size = new Size(181, 22);
            startSynthMenuItem.Text = StringTable.GetString162();
            startSynthMenuItem.ToolTipText = StringTable.GetString163();
            startSynthMenuItem.Click += new EventHandler(this.OnStartSynthClick);
            stopSynthMenuItem.Name = StringTable.GetString164();
            stopSynthMenuItem.Size = new Size(181, 22);
            stopSynthMenuItem.Text = StringTable.GetString165();
            stopSynthMenuItem.ToolTipText = StringTable.GetString166();
            stopSynthMenuItem.Click += new EventHandler(this.OnStopSynthClick);
            labelMenu.DropDownItems.AddRange(new ToolStripItem[] { bankInfoMenuItem });
            labelMenu.Name = StringTable.GetString167();
            labelMenu.Size = new Size(54, 20);
            labelMenu.Text = StringTable.GetString168();
            labelMenu.Visible = false;
            bankInfoMenuItem.Name = StringTable.GetString169();
            bankInfoMenuItem.Size = new Size(102, 22);
            bankInfoMenuItem.Text = StringTable.GetString170();
            bankInfoMenuItem.Click += new EventHandler(this.OnBankInfoClick);
            helpMenu.DropDownItems.AddRange(new ToolStripItem[] { aboutMenuItem });
            helpMenu.Name = StringTable.GetString171();
            helpMenu.Size = new Size(44, 20);
            helpMenu.Text = StringTable.GetString172();
            aboutMenuItem.Name = StringTable.GetString173();
            aboutMenuItem.Size = new Size(107, 22);
            aboutMenuItem.Text = StringTable.GetString38();
            aboutMenuItem.Click += new EventHandler(this.OnAboutClick);
            topBorderPanel.BackColor = Color.FromArgb(64, 64, 64);
            topBorderPanel.Dock = DockStyle.Top;
            topBorderPanel.Location = new Point(0, 24);
            topBorderPanel.Name = StringTable.GetString174();
            topBorderPanel.Size = new Size(989, 1);
            topBorderPanel.TabIndex = 1;
            bottomPanel.Controls.Add(sampleProgress);
            bottomPanel.Controls.Add(progressBottomPanel);
            bottomPanel.Controls.Add(progressTopPanel);
            bottomPanel.Controls.Add(progressRightPanel);
            bottomPanel.Controls.Add(progressLeftPanel);
            bottomPanel.Dock = DockStyle.Bottom;
            bottomPanel.Location = new Point(0, 496);
            bottomPanel.Name = StringTable.GetString175();
            bottomPanel.Size = new Size(989, 50);
            bottomPanel.TabIndex = 3;
            sampleProgress.Dock = DockStyle.Fill;
            sampleProgress.Location = new Point(39, 20);
            sampleProgress.MarqueeAnimationSpeed = 0;
            sampleProgress.Maximum = 32768;
            sampleProgress.Name = StringTable.GetString176();
            sampleProgress.Size = new Size(911, 20);
            sampleProgress.Style = ProgressBarStyle.Continuous;
            sampleProgress.TabIndex = 6;
            progressBottomPanel.Dock = DockStyle.Bottom;
            progressBottomPanel.Location = new Point(39, 40);
            progressBottomPanel.Name = StringTable.GetString177();
            progressBottomPanel.Size = new Size(911, 10);
            progressBottomPanel.TabIndex = 5;
            progressTopPanel.Controls.Add(sampleCountLabel);
            progressTopPanel.Dock = DockStyle.Top;
            progressTopPanel.Location = new Point(39, 0);
            progressTopPanel.Name = StringTable.GetString178();
            progressTopPanel.Size = new Size(911, 20);
            progressTopPanel.TabIndex = 4;
            sampleCountLabel.AutoSize = true;
            sampleCountLabel.ForeColor = Color.FromArgb(224, 224, 224);
            sampleCountLabel.Location = new Point(3, 3);
            sampleCountLabel.Name = StringTable.GetString179();
            sampleCountLabel.Size = new Size(113, 13);
            sampleCountLabel.TabIndex = 3;
            sampleCountLabel.Text = StringTable.GetString180();
            progressRightPanel.Dock = DockStyle.Right;
            progressRightPanel.Location = new Point(950, 0);
            progressRightPanel.Name = StringTable.GetString181();
            progressRightPanel.Size = new Size(39, 50);
            progressRightPanel.TabIndex = 3;
            progressLeftPanel.Dock = DockStyle.Left;
            progressLeftPanel.Location = new Point(0, 0);
            progressLeftPanel.Name = StringTable.GetString182();
            progressLeftPanel.Size = new Size(39, 50);
            progressLeftPanel.TabIndex = 2;
            contentPanel.Controls.Add(mainPanel);
            contentPanel.Controls.Add(mainTopPanel);
            contentPanel.Controls.Add(regionListPanel);
            contentPanel.Dock = DockStyle.Fill;
            contentPanel.Location = new Point(0, 25);
            contentPanel.Name = StringTable.GetString183();
            contentPanel.Size = new Size(989, 471);
            contentPanel.TabIndex = 4;
            mainPanel.BorderStyle = BorderStyle.FixedSingle;
            mainPanel.Controls.Add(infoPanel);
            mainPanel.Controls.Add(editPanel);
            mainPanel.Controls.Add(wavePanel);
            mainPanel.Dock = DockStyle.Fill;
            mainPanel.Location = new Point(164, 46);
            mainPanel.Name = StringTable.GetString184();
            mainPanel.Size = new Size(825, 425);
            mainPanel.TabIndex = 6;
            infoPanel.Controls.Add(allOutputsRadio);
            infoPanel.Controls.Add(skeletonNoteLabel);
            infoPanel.Controls.Add(itemsLabel);
            infoPanel.Controls.Add(compactNoteLabel);
            infoPanel.Controls.Add(memoryNoteLabel);
            infoPanel.Controls.Add(mappingNoteLabel);
            infoPanel.Controls.Add(programsLabel);
            infoPanel.Controls.Add(baseTitleLabel);
            infoPanel.Controls.Add(compileButton);
            infoPanel.Controls.Add(headerChangerRadio);
            infoPanel.Controls.Add(retainSkeletonRadio);
            infoPanel.Controls.Add(bankNameTextBox);
            infoPanel.Location = new Point(6, 6);
            infoPanel.Name = StringTable.GetString185();
            infoPanel.Size = new Size(558, 404);
            infoPanel.TabIndex = 5;
            infoPanel.Visible = false;
            allOutputsRadio.AutoSize = true;
            allOutputsRadio.Checked = true;
            allOutputsRadio.ForeColor = Color.FromArgb(224, 224, 224);
            allOutputsRadio.Location = new Point(149, 115);
            allOutputsRadio.Name = StringTable.GetString186();
            allOutputsRadio.Size = new Size(47, 17);
            allOutputsRadio.TabIndex = 14;
            allOutputsRadio.TabStop = true;
            allOutputsRadio.Text = StringTable.GetString187();
            allOutputsRadio.UseVisualStyleBackColor = true;
            headerChangerRadio.AutoSize = true;
            headerChangerRadio.ForeColor = Color.FromArgb(224, 224, 224);
            headerChangerRadio.Location = new Point(149, 92);
            headerChangerRadio.Name = StringTable.GetString188();
            headerChangerRadio.Size = new Size(128, 17);
            headerChangerRadio.TabIndex = 4;
            headerChangerRadio.Text = StringTable.GetString189();
            headerChangerRadio.UseVisualStyleBackColor = true;
            retainSkeletonRadio.AutoSize = true;
            retainSkeletonRadio.ForeColor = Color.FromArgb(224, 224, 224);
            retainSkeletonRadio.Location = new Point(149, 69);
            retainSkeletonRadio.Name = StringTable.GetString190();
            retainSkeletonRadio.Size = new Size(111, 17);
            retainSkeletonRadio.TabIndex = 3;
            retainSkeletonRadio.Text = StringTable.GetString191();
            retainSkeletonRadio.UseVisualStyleBackColor = true;
            bankNameTextBox.Location = new Point(152, 43);
            bankNameTextBox.Name = StringTable.GetString192();
            bankNameTextBox.Size = new Size(73, 20);
            bankNameTextBox.TabIndex = 2;
            bankNameTextBox.Text = StringTable.GetString193();
            bankNameTextBox.TextChanged += new EventHandler(this.OnBankNameChanged);
            editPanel.Controls.Add(samplerPanel);
            editPanel.Controls.Add(samplerTitlePanel);
            editPanel.Controls.Add(samplerToolbarPanel);
            editPanel.Controls.Add(sampleListPanel);
            editPanel.Location = new Point(763, 33);
            editPanel.Name = StringTable.GetString194();
            editPanel.Size = new Size(775, 399);
            editPanel.TabIndex = 4;
            editPanel.Visible = false;
            samplerTitlePanel.BackColor = Color.FromArgb(64, 64, 64);
            samplerTitlePanel.Controls.Add(samplerTitleLabel);
            samplerTitlePanel.Dock = DockStyle.Top;
            samplerTitlePanel.Location = new Point(164, 41);
            samplerTitlePanel.Name = StringTable.GetString195();
            samplerTitlePanel.Size = new Size(611, 19);
            samplerTitlePanel.TabIndex = 7;
            samplerToolbarPanel.BackColor = Color.FromArgb(64, 64, 64);
            samplerToolbarPanel.Controls.Add(loadSampleButton);
            samplerToolbarPanel.Controls.Add(removeSampleButton);
            samplerToolbarPanel.Controls.Add(newSampleButton);
            samplerToolbarPanel.Controls.Add(referenceNoteComboBox);
            samplerToolbarPanel.Controls.Add(referenceToneCheckBox);
            samplerToolbarPanel.Dock = DockStyle.Top;
            samplerToolbarPanel.Location = new Point(164, 0);
            samplerToolbarPanel.Name = StringTable.GetString196();
            samplerToolbarPanel.Size = new Size(611, 41);
            samplerToolbarPanel.TabIndex = 5;
            referenceNoteComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            referenceNoteComboBox.FormattingEnabled = true;
            referenceNoteComboBox.Location = new Point(533, 11);
            referenceNoteComboBox.Name = StringTable.GetString197();
            referenceNoteComboBox.Size = new Size(69, 21);
            referenceNoteComboBox.TabIndex = 10;
            referenceNoteComboBox.SelectedIndexChanged += new EventHandler(this.OnReferenceNoteChanged);
            referenceToneCheckBox.AutoSize = true;
            referenceToneCheckBox.ForeColor = Color.FromArgb(224, 224, 224);
            referenceToneCheckBox.Location = new Point(395, 13);
            referenceToneCheckBox.Name = StringTable.GetString198();
            referenceToneCheckBox.Size = new Size(130, 17);
            referenceToneCheckBox.TabIndex = 9;
            referenceToneCheckBox.Text = StringTable.GetString199();
            toolTip.SetToolTip(referenceToneCheckBox, StringTable.GetString200());
            referenceToneCheckBox.UseVisualStyleBackColor = true;
            referenceToneCheckBox.CheckedChanged += new EventHandler(this.OnReferenceToneChanged);
            sampleListPanel.BackColor = Color.FromArgb(64, 64, 64);
            sampleListPanel.BorderStyle = BorderStyle.FixedSingle;
            sampleListPanel.Controls.Add(sampleList);
            sampleListPanel.Controls.Add(sampleTitlePanel);
            sampleListPanel.Dock = DockStyle.Left;
            sampleListPanel.Location = new Point(0, 0);
            sampleListPanel.Name = StringTable.GetString201();
            sampleListPanel.Size = new Size(164, 399);
            sampleListPanel.TabIndex = 3;
            sampleList.BackColor = Color.FromArgb(64, 64, 64);
            sampleList.Dock = DockStyle.Fill;
            sampleList.ForeColor = Color.FromArgb(224, 224, 224);
            sampleList.FormattingEnabled = true;
            sampleList.Location = new Point(0, 18);
            sampleList.Name = StringTable.GetString202();
            sampleList.Size = new Size(162, 379);
            sampleList.TabIndex = 3;
            sampleList.SelectedIndexChanged += new EventHandler(this.OnSampleSelected);
            sampleList.MouseDown += new MouseEventHandler(this.OnSampleListMouseDown);
            wavePanel.Controls.Add(waveformViewer);
            wavePanel.Controls.Add(playControlsPanel);
            wavePanel.Location = new Point(107, 13);
            wavePanel.Name = StringTable.GetString203();
            wavePanel.Size = new Size(710, 400);
            wavePanel.TabIndex = 3;
            playControlsPanel.BackColor = Color.FromArgb(64, 64, 64);
            playControlsPanel.Controls.Add(playControlsLabel);
            playControlsPanel.Controls.Add(lengthLabel);
            playControlsPanel.Controls.Add(selectionLabel);
            playControlsPanel.Controls.Add(locationLabel);
            playControlsPanel.Controls.Add(regionInfoLabel);
            playControlsPanel.Controls.Add(playButton);
            playControlsPanel.Controls.Add(addSelectionButton);
            playControlsPanel.Controls.Add(addRegionButton);
            playControlsPanel.Controls.Add(playbackRateTrackBar);
            playControlsPanel.Controls.Add(playModeComboBox);
            playControlsPanel.Dock = DockStyle.Top;
            playControlsPanel.Location = new Point(0, 0);
            playControlsPanel.Name = StringTable.GetString204();
            playControlsPanel.Size = new Size(710, 51);
            playControlsPanel.TabIndex = 2;
            playbackRateTrackBar.Location = new Point(377, 22);
            playbackRateTrackBar.Maximum = 3000;
            playbackRateTrackBar.Name = StringTable.GetString205();
            playbackRateTrackBar.Size = new Size(150, 45);
            playbackRateTrackBar.TabIndex = 12;
            playbackRateTrackBar.TickFrequency = 100;
            toolTip.SetToolTip(playbackRateTrackBar, StringTable.GetString206());
            playbackRateTrackBar.Value = 1500;
            playbackRateTrackBar.Scroll += new EventHandler(this.OnPlaybackRateScroll);
            playbackRateTrackBar.MouseDown += new MouseEventHandler(this.OnPlaybackRateMouseDown);
            playModeComboBox.BackColor = Color.FromArgb(64, 64, 64);
            playModeComboBox.ForeColor = Color.FromArgb(224, 224, 224);
            playModeComboBox.FormattingEnabled = true;
            playModeComboBox.Items.AddRange(new object[] { StringTable.GetString207(), StringTable.GetString208(), StringTable.GetString209() });
            playModeComboBox.Location = new Point(632, 22);
            playModeComboBox.Name = StringTable.GetString210();
            playModeComboBox.Size = new Size(134, 21);
            playModeComboBox.TabIndex = 9;
            playModeComboBox.Text = StringTable.GetString207();
            mainTopPanel.Controls.Add(toolsLabel);
            mainTopPanel.Controls.Add(infoViewButton);
            mainTopPanel.Controls.Add(editViewButton);
            mainTopPanel.Controls.Add(waveViewButton);
            mainTopPanel.Dock = DockStyle.Top;
            mainTopPanel.Location = new Point(164, 0);
            mainTopPanel.Name = StringTable.GetString211();
            mainTopPanel.Size = new Size(825, 46);
            mainTopPanel.TabIndex = 5;
            regionListPanel.BackColor = Color.FromArgb(64, 64, 64);
            regionListPanel.Controls.Add(regionList);
            regionListPanel.Controls.Add(regionTitlePanel);
            regionListPanel.Dock = DockStyle.Left;
            regionListPanel.ForeColor = Color.FromArgb(224, 224, 224);
            regionListPanel.Location = new Point(0, 0);
            regionListPanel.Name = StringTable.GetString212();
            regionListPanel.Size = new Size(164, 471);
            regionListPanel.TabIndex = 1;
            regionListPanel.Paint += new PaintEventHandler(this.OnRegionPanelPaint);
            regionList.BackColor = Color.FromArgb(64, 64, 64);
            regionList.Dock = DockStyle.Fill;
            regionList.ForeColor = Color.FromArgb(224, 224, 224);
            regionList.FormattingEnabled = true;
            regionList.Location = new Point(0, 23);
            regionList.Name = StringTable.GetString213();
            regionList.Size = new Size(164, 448);
            regionList.TabIndex = 3;
            regionList.SelectedIndexChanged += new EventHandler(this.OnRegionSelected);
            regionList.MouseDown += new MouseEventHandler(this.OnRegionListMouseDown);
            regionTitlePanel.Controls.Add(regionTitleLabel);
            regionTitlePanel.Dock = DockStyle.Top;
            regionTitlePanel.Location = new Point(0, 0);
            regionTitlePanel.Name = StringTable.GetString214();
            regionTitlePanel.Size = new Size(164, 23);
            regionTitlePanel.TabIndex = 5;
            regionContextMenu.Items.AddRange(new ToolStripItem[] { removeRegionContextItem });
            regionContextMenu.Name = StringTable.GetString215();
            regionContextMenu.Size = new Size(150, 26);
            removeRegionContextItem.Name = StringTable.GetString216();
            removeRegionContextItem.Size = new Size(149, 22);
            removeRegionContextItem.Text = StringTable.GetString217();
            removeRegionContextItem.Click += new EventHandler(this.OnRegionContextClick);
            sampleContextMenu.Items.AddRange(new ToolStripItem[] { removeSampleContextItem });
            sampleContextMenu.Name = StringTable.GetString218();
            sampleContextMenu.Size = new Size(175, 26);
            removeSampleContextItem.Name = StringTable.GetString219();
            removeSampleContextItem.Size = new Size(174, 22);
            removeSampleContextItem.Text = StringTable.GetString220();
            removeSampleContextItem.Click += new EventHandler(this.OnSampleContextRemoveClick);
            skeletonNoteLabel.AutoSize = true;
            skeletonNoteLabel.Font = new Font(StringTable.GetString33(), 8.25f, FontStyle.Italic, GraphicsUnit.Point, (byte)0);
            skeletonNoteLabel.Location = new Point(14, 148);
            skeletonNoteLabel.Name = StringTable.GetString221();
            skeletonNoteLabel.Size = new Size(503, 13);
            skeletonNoteLabel.TabIndex = 13;
            skeletonNoteLabel.Text = StringTable.GetString222();
            itemsLabel.AutoSize = true;
            itemsLabel.Location = new Point(3, 391);
            itemsLabel.Name = StringTable.GetString223();
            itemsLabel.Size = new Size(119, 13);
            itemsLabel.TabIndex = 12;
            itemsLabel.Text = StringTable.GetString32();
            compactNoteLabel.AutoSize = true;
            compactNoteLabel.Location = new Point(14, 227);
            compactNoteLabel.Name = StringTable.GetString3();
            compactNoteLabel.Size = new Size(228, 13);
            compactNoteLabel.TabIndex = 11;
            compactNoteLabel.Text = StringTable.GetString224();
            memoryNoteLabel.AutoSize = true;
            memoryNoteLabel.Location = new Point(14, 205);
            memoryNoteLabel.Name = StringTable.GetString5();
            memoryNoteLabel.Size = new Size(322, 13);
            memoryNoteLabel.TabIndex = 10;
            memoryNoteLabel.Text = StringTable.GetString225();
            mappingNoteLabel.AutoSize = true;
            mappingNoteLabel.Font = new Font(StringTable.GetString33(), 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            mappingNoteLabel.Location = new Point(14, 182);
            mappingNoteLabel.Name = StringTable.GetString7();
            mappingNoteLabel.Size = new Size(366, 13);
            mappingNoteLabel.TabIndex = 9;
            mappingNoteLabel.Text = StringTable.GetString226();
            programsLabel.AutoSize = true;
            programsLabel.Location = new Point(3, 46);
            programsLabel.Name = StringTable.GetString9();
            programsLabel.Size = new Size(143, 13);
            programsLabel.TabIndex = 8;
            programsLabel.Text = StringTable.GetString227();
            baseTitleLabel.AutoSize = true;
            baseTitleLabel.Location = new Point(3, 18);
            baseTitleLabel.Name = StringTable.GetString11();
            baseTitleLabel.Size = new Size(92, 13);
            baseTitleLabel.TabIndex = 7;
            baseTitleLabel.Text = StringTable.GetString228();
            compileButton.Location = new Point(292, 35);
            compileButton.Name = StringTable.GetString229();
            compileButton.Size = new Size(123, 74);
            compileButton.TabIndex = 6;
            compileButton.Text = StringTable.GetString230();
            toolTip.SetToolTip(compileButton, StringTable.GetString231());
            compileButton.UseVisualStyleBackColor = true;
            compileButton.Click += new EventHandler(this.OnCompileClick);
            samplerPanel.BackColor = SystemColors.ActiveBorder;
            samplerPanel.ControlsEnabled = false;
            samplerPanel.Location = new Point(164, 60);
            samplerPanel.Limit = 30900;
            samplerPanel.Name = StringTable.GetString232();
            samplerPanel.Size = new Size(492, 336);
            samplerPanel.TabIndex = 1;
            samplerPanel.Changed += new SamplerPanel.ChangedHandler(this.OnSamplerChanged);
            samplerPanel.PitchChanged += new SamplerPanel.PitchChangedHandler(this.OnSamplerPitch);
            samplerTitleLabel.AutoSize = true;
            samplerTitleLabel.Location = new Point(5, 4);
            samplerTitleLabel.Name = StringTable.GetString23();
            samplerTitleLabel.Size = new Size(85, 13);
            samplerTitleLabel.TabIndex = 0;
            samplerTitleLabel.Text = StringTable.GetString233();
            loadSampleButton.Location = new Point(254, 7);
            loadSampleButton.Name = StringTable.GetString234();
            loadSampleButton.Size = new Size(135, 27);
            loadSampleButton.TabIndex = 16;
            loadSampleButton.Text = StringTable.GetString235();
            loadSampleButton.UseVisualStyleBackColor = true;
            loadSampleButton.Click += new EventHandler(this.OnLoadSampleClick);
            removeSampleButton.Location = new Point(131, 7);
            removeSampleButton.Name = StringTable.GetString236();
            removeSampleButton.Size = new Size(117, 27);
            removeSampleButton.TabIndex = 15;
            removeSampleButton.Text = StringTable.GetString220();
            removeSampleButton.UseVisualStyleBackColor = true;
            removeSampleButton.Click += new EventHandler(this.OnRemoveSampleClick);
            newSampleButton.Location = new Point(6, 7);
            newSampleButton.Name = StringTable.GetString237();
            newSampleButton.Size = new Size(119, 27);
            newSampleButton.TabIndex = 14;
            newSampleButton.Text = StringTable.GetString238();
            newSampleButton.UseVisualStyleBackColor = true;
            newSampleButton.Click += new EventHandler(this.OnAddSampleClick);
            waveformViewer.BackColor = Color.FromArgb(64, 64, 64);
            waveformViewer.BorderStyle = BorderStyle.FixedSingle;
            waveformViewer.Track = (SampleTrack)null;
            waveformViewer.Dock = DockStyle.Fill;
            waveformViewer.Location = new Point(0, 51);
            waveformViewer.Name = StringTable.GetString239();
            waveformViewer.Size = new Size(710, 349);
            waveformViewer.TabIndex = 3;
            waveformViewer.SelectedIndex = 0;
            waveformViewer.ScrollOffset = 0;
            waveformViewer.ViewStart = 0;
            waveformViewer.ViewChanged += new WaveformViewer.ViewChangedHandler(this.OnViewChanged);
            playControlsLabel.AutoSize = true;
            playControlsLabel.Location = new Point(291, 26);
            playControlsLabel.Name = StringTable.GetString13();
            playControlsLabel.Size = new Size(80, 13);
            playControlsLabel.TabIndex = 21;
            playControlsLabel.Text = StringTable.GetString240();
            lengthLabel.AutoSize = true;
            lengthLabel.Location = new Point(479, 1);
            lengthLabel.Name = StringTable.GetString15();
            lengthLabel.Size = new Size(155, 13);
            lengthLabel.TabIndex = 20;
            lengthLabel.Text = StringTable.GetString241();
            selectionLabel.AutoSize = true;
            selectionLabel.Location = new Point(311, 1);
            selectionLabel.Name = StringTable.GetString17();
            selectionLabel.Size = new Size(147, 13);
            selectionLabel.TabIndex = 19;
            selectionLabel.Text = StringTable.GetString242();
            locationLabel.AutoSize = true;
            locationLabel.Location = new Point(110, 1);
            locationLabel.Name = StringTable.GetString19();
            locationLabel.Size = new Size(163, 13);
            locationLabel.TabIndex = 18;
            locationLabel.Text = StringTable.GetString243();
            regionInfoLabel.AutoSize = true;
            regionInfoLabel.Location = new Point(3, 1);
            regionInfoLabel.Name = StringTable.GetString21();
            regionInfoLabel.Size = new Size(69, 13);
            regionInfoLabel.TabIndex = 17;
            regionInfoLabel.Text = StringTable.GetString244();
            playButton.Location = new Point(533, 17);
            playButton.Name = StringTable.GetString245();
            playButton.Size = new Size(92, 31);
            playButton.TabIndex = 16;
            playButton.Text = StringTable.GetString246();
            playButton.UseVisualStyleBackColor = true;
            playButton.Click += new EventHandler(this.OnPlayClick);
            playButton.MouseDown += new MouseEventHandler(this.OnPlayMouseDown);
            playButton.MouseUp += new MouseEventHandler(this.OnPlayMouseUp);
            addSelectionButton.Location = new Point(113, 17);
            addSelectionButton.Name = StringTable.GetString247();
            addSelectionButton.Size = new Size(141, 31);
            addSelectionButton.TabIndex = 15;
            addSelectionButton.Text = StringTable.GetString248();
            toolTip.SetToolTip(addSelectionButton, StringTable.GetString249());
            addSelectionButton.UseVisualStyleBackColor = true;
            addSelectionButton.Click += new EventHandler(this.OnAddSampleFromSelectionClick);
            addRegionButton.Location = new Point(9, 17);
            addRegionButton.Name = StringTable.GetString27();
            addRegionButton.Size = new Size(98, 31);
            addRegionButton.TabIndex = 14;
            addRegionButton.Text = StringTable.GetString143();
            toolTip.SetToolTip(addRegionButton, StringTable.GetString250());
            addRegionButton.UseVisualStyleBackColor = true;
            addRegionButton.Click += new EventHandler(this.OnAddRegionButtonClick);
            toolsLabel.AutoSize = true;
            toolsLabel.Location = new Point(162, 11);
            toolsLabel.Name = StringTable.GetString34();
            toolsLabel.Size = new Size(37, 13);
            toolsLabel.TabIndex = 6;
            toolsLabel.Text = StringTable.GetString251();
            infoViewButton.Location = new Point(449, 6);
            infoViewButton.Name = StringTable.GetString252();
            infoViewButton.Size = new Size(116, 23);
            infoViewButton.TabIndex = 5;
            infoViewButton.Text = StringTable.GetString253();
            toolTip.SetToolTip(infoViewButton, StringTable.GetString254());
            infoViewButton.UseVisualStyleBackColor = true;
            infoViewButton.Click += new EventHandler(this.ShowInfoPanel);
            editViewButton.Location = new Point(327, 6);
            editViewButton.Name = StringTable.GetString255();
            editViewButton.Size = new Size(116, 23);
            editViewButton.TabIndex = 4;
            editViewButton.Text = StringTable.GetString233();
            toolTip.SetToolTip(editViewButton, StringTable.GetString256());
            editViewButton.UseVisualStyleBackColor = true;
            editViewButton.Click += new EventHandler(this.ShowEditPanel);
            waveViewButton.Location = new Point(205, 6);
            waveViewButton.Name = StringTable.GetString257();
            waveViewButton.Size = new Size(116, 23);
            waveViewButton.TabIndex = 3;
            waveViewButton.Text = StringTable.GetString258();
            toolTip.SetToolTip(waveViewButton, StringTable.GetString259());
            waveViewButton.UseVisualStyleBackColor = true;
            waveViewButton.Click += new EventHandler(this.ShowWavePanel);
            regionTitleLabel.AutoSize = true;
            regionTitleLabel.Location = new Point(3, 5);
            regionTitleLabel.Name = StringTable.GetString31();
            regionTitleLabel.Size = new Size(83, 13);
            regionTitleLabel.TabIndex = 5;
            regionTitleLabel.Text = StringTable.GetString260();
            sampleTitlePanel.Controls.Add(sampleTitleLabel);
            sampleTitlePanel.Dock = DockStyle.Top;
            sampleTitlePanel.Location = new Point(0, 0);
            sampleTitlePanel.Name = StringTable.GetString261();
            sampleTitlePanel.Size = new Size(162, 18);
            sampleTitlePanel.TabIndex = 5;
            sampleTitleLabel.AutoSize = true;
            sampleTitleLabel.Location = new Point(3, 1);
            sampleTitleLabel.Name = StringTable.GetString29();
            sampleTitleLabel.Size = new Size(106, 13);
            sampleTitleLabel.TabIndex = 5;
            sampleTitleLabel.Text = StringTable.GetString262();
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(64, 64, 64);
            this.ClientSize = new Size(989, 546);
            this.Controls.Add(contentPanel);
            this.Controls.Add(bottomPanel);
            this.Controls.Add(topBorderPanel);
            this.Controls.Add(mainMenu);
            this.Icon = (Icon)componentResourceManager.GetObject(StringTable.GetString36());
            this.MainMenuStrip = mainMenu;
            this.Name = StringTable.GetString263();
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = StringTable.GetString264();
            this.Load += new EventHandler(this.OnFormLoad);
            mainMenu.ResumeLayout(false);
            mainMenu.PerformLayout();
            bottomPanel.ResumeLayout(false);
            progressTopPanel.ResumeLayout(false);
            progressTopPanel.PerformLayout();
            contentPanel.ResumeLayout(false);
            mainPanel.ResumeLayout(false);
            infoPanel.ResumeLayout(false);
            infoPanel.PerformLayout();
            editPanel.ResumeLayout(false);
            samplerTitlePanel.ResumeLayout(false);
            samplerTitlePanel.PerformLayout();
            samplerToolbarPanel.ResumeLayout(false);
            samplerToolbarPanel.PerformLayout();
            sampleListPanel.ResumeLayout(false);
            wavePanel.ResumeLayout(false);
            playControlsPanel.ResumeLayout(false);
            playControlsPanel.PerformLayout();
            ((ISupportInitialize)playbackRateTrackBar).EndInit();
            mainTopPanel.ResumeLayout(false);
            mainTopPanel.PerformLayout();
            regionListPanel.ResumeLayout(false);
            regionTitlePanel.ResumeLayout(false);
            regionTitlePanel.PerformLayout();
            regionContextMenu.ResumeLayout(false);
            sampleContextMenu.ResumeLayout(false);
            sampleTitlePanel.ResumeLayout(false);
            sampleTitlePanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Dark-theme renderer for the main menu. Most overrides only call the base renderer. Item
        /// text, separators, the strip background and the border are drawn here instead, and the
        /// image margin is not drawn at all.
        /// </summary>
        private class MenuRenderer : ToolStripProfessionalRenderer
        {
            protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
            {
                base.OnRenderArrow(e);
            }

            protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
            {
                base.OnRenderButtonBackground(e);
            }

            protected override void OnRenderDropDownButtonBackground(ToolStripItemRenderEventArgs e)
            {
                base.OnRenderDropDownButtonBackground(e);
            }

            protected override void OnRenderGrip(ToolStripGripRenderEventArgs e)
            {
                base.OnRenderGrip(e);
            }

            /// <summary>
            /// The image margin is not drawn, so drop-down items show no icon column.
            /// </summary>
            protected override void OnRenderImageMargin(ToolStripRenderEventArgs e)
            {
            }

            protected override void OnRenderItemBackground(ToolStripItemRenderEventArgs e)
            {
                base.OnRenderItemBackground(e);
            }

            protected override void OnRenderItemCheck(ToolStripItemImageRenderEventArgs e)
            {
                base.OnRenderItemCheck(e);
            }

            protected override void OnRenderItemImage(ToolStripItemImageRenderEventArgs e)
            {
                base.OnRenderItemImage(e);
            }

            /// <summary>
            /// Fills the item's bounds with dark grey, or with teal when selected, then draws the
            /// text with a shadow.
            /// </summary>
            protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
            {
                Rectangle bounds = new Rectangle(Point.Empty, e.Item.Size);
                if (!e.Item.Selected)
                {
                    e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(64, 64, 64)), bounds);
                }
                else
                {
                    e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(64, 128, 128)), bounds);
                }
                Font font = new Font(StringTable.GetString453(), 9f, FontStyle.Regular);
                int indent = 0;
                // Drop-down items are indented 32 pixels. Top-level menu titles are not.
                if (e.Item.IsOnDropDown)
                {
                    indent += 32;
                }
                // The black copy goes one pixel down and to the right first. The light copy is
                // drawn over it, so the black shows only as a shadow. Swapping the two calls would
                // hide the light text.
                e.Graphics.DrawString(e.Item.Text, font, new SolidBrush(Color.FromArgb(0, 0, 0)), (float)(2 + indent), 2f);
                e.Graphics.DrawString(e.Item.Text, font, new SolidBrush(Color.FromArgb(224, 224, 224)), (float)(1 + indent), 1f);
            }

            protected override void OnRenderLabelBackground(ToolStripItemRenderEventArgs e)
            {
                base.OnRenderLabelBackground(e);
            }

            protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
            {
                base.OnRenderMenuItemBackground(e);
            }

            protected override void OnRenderOverflowButtonBackground(ToolStripItemRenderEventArgs e)
            {
                base.OnRenderOverflowButtonBackground(e);
            }

            /// <summary>
            /// Vertical separators, and items that are not ToolStripSeparator, go to the base
            /// renderer. Horizontal separators get a custom two-tone line.
            /// </summary>
            protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
            {
                if (e.Vertical || !(e.Item is ToolStripSeparator))
                {
                    base.OnRenderSeparator(e);
                    return;
                }
                e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(64, 64, 64)), 0, 0, e.Item.Width, e.Item.Height);
                // A grey line at mid-height with a darker line one pixel below gives an etched
                // look, inset 2 pixels from each end.
                int middle = e.Item.Size.Height / 2;
                e.Graphics.DrawLine(new Pen(Color.FromArgb(128, 128, 128), 1f), 2, middle, e.Item.Width - 2, middle);
                e.Graphics.DrawLine(new Pen(Color.FromArgb(32, 32, 32), 1f), 2, middle + 1, e.Item.Width - 2, middle + 1);
            }

            protected override void OnRenderSplitButtonBackground(ToolStripItemRenderEventArgs e)
            {
                base.OnRenderSplitButtonBackground(e);
            }

            protected override void OnRenderStatusStripSizingGrip(ToolStripRenderEventArgs e)
            {
                base.OnRenderStatusStripSizingGrip(e);
            }

            /// <summary>
            /// The whole affected area of the strip is filled with the same dark grey used for the
            /// form and the menu items.
            /// </summary>
            protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
            {
                e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(64, 64, 64)), e.AffectedBounds);
            }

            /// <summary>
            /// A 3-pixel grey pen outlines the strip's affected bounds.
            /// </summary>
            protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
            {
                Rectangle bounds = e.AffectedBounds;
                e.Graphics.DrawRectangle(new Pen(new SolidBrush(Color.FromArgb(128, 128, 128)), 3f), bounds);
            }

            protected override void OnRenderToolStripContentPanelBackground(ToolStripContentPanelRenderEventArgs e)
            {
                base.OnRenderToolStripContentPanelBackground(e);
            }

            protected override void OnRenderToolStripPanelBackground(ToolStripPanelRenderEventArgs e)
            {
                base.OnRenderToolStripPanelBackground(e);
            }

            protected override void OnRenderToolStripStatusLabelBackground(ToolStripItemRenderEventArgs e)
            {
                base.OnRenderToolStripStatusLabelBackground(e);
            }
        }

        /// <summary>
        /// OnOpenBankClick invokes RestoreProject through this delegate. The object array it passes
        /// must follow this parameter order.
        /// </summary>
        private delegate void RestoreProjectHandler(List<WaveSample> samples, List<SampleTrack> regions, string bankName);
    }
}
