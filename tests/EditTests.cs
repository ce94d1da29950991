/*
 * Drives the main window's edit handlers through the Harness and checks the regions, samples and
 * labels they leave behind. Each test opens a fresh window, imports tracks through the same entry
 * the import dialog uses, and then calls click handlers by name. The truncate and region tests
 * depend on the order of calls: what the viewer holds after a region is selected is what
 * truncation cuts and what truncate-and-add writes back. The sample tests follow a sample from
 * creation through panel edits, loading, duplication and removal, and check that the budget
 * refuses new entries once it is full. Expected label texts are compared whole.
 */
using System.Linq;
using System.Windows.Forms;
using App.Choices;
using Xunit;

namespace App.Tests
{
    public class EditTests
    {
        [Fact]
        public void TruncateStartAndEndCutTheViewedTrack()
        {
            // Each test gets its own window, temporary folder and modal-box answerer, and Dispose
            // tears all of them down.
            using (Harness h = new Harness())
            {
                SampleTrack source = Harness.Track(100);
                h.Import(source, false);
                // With the view offset at 10 and the selection at 50, cutting the start drops
                // samples 0 to 9, and the selection moves to 50 − 10 = 40.
                h.Viewer.ViewOffset = 10;
                h.Viewer.SelectedIndex = 50;
                h.Click("OnTruncateStartClick");
                Assert.Equal(source.Samples.Skip(10), h.Viewer.Track.Samples);
                Assert.Equal(40, h.Viewer.SelectedIndex);
                // The track ends inside the view, and the labels still show the offsets.
                Assert.Equal("T46010", Harness.Get<Label>(h.Viewer, "lblOffset").Text);
                Assert.Equal("T46430", Harness.Get<Label>(h.Viewer, "lblMarker").Text);

                // Cutting the end then keeps the samples before the selection at 40, so 40 of the
                // remaining 90 stay.
                h.Click("OnTruncateEndClick");
                Assert.Equal(source.Samples.Skip(10).Take(40), h.Viewer.Track.Samples);
                // The imported track itself is left as it was.
                Assert.Equal(100, source.Samples.Count);
            }
        }

        [Fact]
        public void RegionsAreAddedNumberedSelectedReplacedAndRemoved()
        {
            using (Harness h = new Harness())
            {
                // With nothing imported, adding a region only raises a message box, which the
                // harness records, and the list stays empty.
                h.Click("OnAddRegionClick");
                Assert.Equal(new[] { "T77" }, h.Messages);
                Assert.Empty(h.Regions.Items);

                h.Import(Harness.Track(100), false);
                h.Click("OnAddRegionClick");
                h.Import(Harness.Track(50), false);
                h.Click("OnAddRegionClick");
                // The 40000-sample track is refused with a message, while the 100- and 50-sample
                // tracks before it became regions 0 and 1.
                h.Import(Harness.Track(40000), false);
                h.Click("OnAddRegionClick");
                Assert.Equal("T72", h.Messages.Last());
                Assert.Equal(new[] { "#0T474tT475100", "#1T474tT47550" }, h.Regions.Items.Cast<object>().Select(r => r.ToString()));
                Assert.Equal("150T7532768T76", h.Get<Label>("sampleCountLabel").Text);

                // Selecting a region loads a separate track object into the viewer, so truncation
                // acts on that object and not on the list entry.
                h.Regions.SelectedIndex = 0;
                Assert.Equal(100, h.Viewer.Track.Samples.Count);
                Assert.NotSame(h.Regions.Items[0], h.Viewer.Track);

                // Truncate and add replaces the selected region and keeps its number.
                h.Viewer.SelectedIndex = 30;
                // Cutting at 30 leaves 30 samples, and truncate-and-add writes them over the
                // selected region 0 instead of appending a new one.
                h.Click("OnTruncateEndClick");
                h.Click("OnTruncateAndAddClick");
                SampleTrack replaced = (SampleTrack)h.Regions.Items[0];
                Assert.Equal(30, replaced.Samples.Count);
                Assert.Equal(0, replaced.Index);

                h.Import(Harness.Track(10), false);
                h.Click("OnAddRegionClick");
                // These samples point at regions 0, 1 and 2 through WaveIndex, so the effect of
                // removing a region on them can be seen.
                foreach (byte index in new byte[] { 0, 1, 2 })
                {
                    h.Samples.Items.Add(new WaveSample { WaveIndex = index });
                }
                h.Regions.SelectedIndex = 1;
                // Removing region 1 sets the sample that used it to 255, moves the one that used
                // region 2 down to 1, and renumbers the remaining regions as 0 and 1.
                h.Click("OnRemoveRegionClick");
                Assert.Equal(new byte[] { 0, 255, 1 }, h.Samples.Items.Cast<WaveSample>().Select(s => s.WaveIndex));
                Assert.Equal(new[] { 0, 1 }, h.Regions.Items.Cast<SampleTrack>().Select(r => r.Index));
            }
        }

        [Fact]
        public void SampleFromSelectionTakesLoopKindAndLengthFromPlayMode()
        {
            using (Harness h = new Harness())
            {
                h.Import(Harness.Track(1000, 22050), false);
                h.Click("OnAddRegionClick");
                // With offset 100, view start 200 and selection 600, the first two modes' length
                // of 500 is 600 − 100, and the loop end of 400 is 600 − 200.
                h.Viewer.ViewOffset = 100;
                h.Viewer.ViewStart = 200;
                h.Viewer.SelectedIndex = 600;
                ComboBox mode = h.Get<ComboBox>("playModeComboBox");
                // Each play mode adds one sample. Its index becomes LoopKind, and the third mode's
                // length is the full 600.
                for (int i = 0; i < 3; i++)
                {
                    mode.SelectedIndex = i;
                    h.Click("OnAddSampleFromSelectionClick");
                }
                WaveSample[] samples = h.Samples.Items.Cast<WaveSample>().ToArray();
                Assert.Equal(new[] { 0, 1, 2 }, samples.Select(s => (int)s.LoopKind));
                Assert.Equal(new ushort[] { 500, 500, 600 }, samples.Select(s => s.Length));
                Assert.All(samples, s =>
                {
                    // Every sample uses region 0, starts at the view offset and keeps the track's
                    // 22050 rate.
                    Assert.Equal(0, s.WaveIndex);
                    Assert.Equal(100, s.StartOffset);
                    Assert.Equal(400, s.LoopEndOffset);
                    Assert.Equal(22050, s.PlaybackRate);
                });
            }
        }

        [Fact]
        public void SamplesAreCreatedEditedLoadedDuplicatedAndRemoved()
        {
            using (Harness h = new Harness())
            {
                h.Import(Harness.Track(300, 11025), false);
                h.Click("OnAddRegionClick");
                h.Click("ShowEditPanel");
                // A sample added this way has WaveIndex 255, which is also the value a sample gets
                // when its region is removed.
                h.Click("OnAddSampleClick");
                Assert.Equal(255, ((WaveSample)h.Samples.Items[0]).WaveIndex);
                Assert.Equal("321T7532768T76", h.Get<Label>("sampleCountLabel").Text);

                // Selecting shows the sample in the editor; an edit there is stored back.
                h.Samples.SelectedIndex = 0;
                SamplerPanel panel = h.Get<SamplerPanel>("samplerPanel");
                Assert.True(panel.ControlsEnabled);
                // Edits made in the panel's controls are written back into the selected list item.
                Harness.Get<TextBox>(panel, "waveIndexTextBox").Text = "0";
                KnobControl attack = Harness.Get<KnobControl>(panel, "attackKnob");
                // Dragging the attack knob from y 50 up to y 40 sets the attack rate to 10.
                Harness.Call(attack, "usMouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, 5, 50, 0));
                Harness.Call(attack, "usMouseMove", null, new MouseEventArgs(MouseButtons.Left, 0, 5, 40, 0));
                WaveSample edited = (WaveSample)h.Samples.Items[0];
                Assert.Equal(10, edited.AttackRate);
                Assert.Equal(0, edited.WaveIndex);

                // Loading from the region stretches the sample over it at its rate.
                h.Regions.SelectedIndex = 0;
                // Loading takes the length and rate of the selected region (300 samples at 11025)
                // and keeps the attack rate set earlier.
                h.Click("OnLoadSampleClick");
                WaveSample loaded = (WaveSample)h.Samples.Items[0];
                Assert.Equal(300, loaded.Length);
                Assert.Equal(11025, loaded.PlaybackRate);
                Assert.Equal(10, loaded.AttackRate);

                // Duplicating appends a separate object with the same values.
                h.Click("OnDuplicateSampleClick");
                WaveSample copy = (WaveSample)h.Samples.Items[1];
                Assert.NotSame(loaded, copy);
                Assert.Equal(300, copy.Length);

                h.Samples.SelectedIndex = 0;
                // Removing the first sample leaves the copy at index 0. With nothing selected, the
                // panel's controls turn off, and none of these steps raises a message.
                h.Click("OnRemoveSampleClick");
                Assert.Same(copy, h.Samples.Items[0]);
                Assert.False(panel.ControlsEnabled);
                Assert.Empty(h.Messages);
            }
        }

        [Fact]
        public void SamplesAreRefusedWhenTheBudgetIsFull()
        {
            using (Harness h = new Harness())
            {
                // 42 units are left: a sample and its duplicate fit, and then nothing more.
                h.Import(Harness.Track(32726), false);
                h.Click("OnAddRegionClick");
                h.Click("OnAddSampleClick");
                h.Samples.SelectedIndex = 0;
                h.Click("OnDuplicateSampleClick");
                Assert.Equal("32768T7532768T76", h.Get<Label>("sampleCountLabel").Text);
                // Once the budget is full, duplicating, adding and adding from the selection are
                // each refused with a message, and no entry is added.
                h.Click("OnDuplicateSampleClick");
                h.Click("OnAddSampleClick");
                h.Click("OnAddSampleFromSelectionClick");
                Assert.Equal(2, h.Samples.Items.Count);
                Assert.Equal(new[] { "T72", "T72", "T72" }, h.Messages);
            }
        }

        [Fact]
        public void KeyStripLevelsCountTheSamplesCoveringEachKey()
        {
            using (Harness h = new Harness())
            {
                // One default sample, plus one that spans octave 5 note D to octave 6.
                // UpdateSampleCount is called by hand because the second sample went straight into
                // the list.
                h.Click("OnAddSampleClick");
                h.Samples.Items.Add(new WaveSample { LowOctave = 5, LowNote = Note.D, HighOctave = 6 });
                h.Call("UpdateSampleCount");
                SequenceStrip strip = Harness.Get<SequenceStrip>(h.Get<SamplerPanel>("samplerPanel"), "rangeStrip");
                // A level is 0 where no sample covers the key, 1 where one does, and 2 at keys 62
                // and 72, where both do.
                Assert.Equal(new[] { 0, 1, 1, 2, 2, 1, 0 }, new[] { 23, 24, 61, 62, 72, 84, 85 }.Select(k => strip.Levels[k]));
            }
        }
    }
}
