/*
 * Drives the main form through a Harness: it clicks handlers by name, queues a file path before
 * each click that saves, opens or compiles, and then checks the list boxes, controls and recorded
 * messages. The tests cover four cases: a bank saved, cleared and reopened; malformed files given
 * to open; the compile checks in order; and two regions compiled, with the binary image and
 * description in the output zip inspected.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using App.Choices;
using Xunit;

namespace App.Tests
{
    public class ProjectTests
    {
        [Fact]
        public void SavedProjectOpensAgainAfterNew()
        {
            using (Harness h = new Harness())
            {
                h.Import(Harness.Track(100, 22050), false);
                h.Click("OnAddRegionClick");
                // Index 2 of the play mode box is expected to come back as LoopMode.ReverseLoop
                // once the bank is reopened.
                h.Get<ComboBox>("playModeComboBox").SelectedIndex = 2;
                // Selecting up to index 80 gives the sample length of 80 checked after reopening.
                h.Viewer.SelectedIndex = 80;
                h.Click("OnAddSampleFromSelectionClick");
                h.Get<TextBox>("bankNameTextBox").Text = "Drums";
                string path = Path.Combine(h.Dir, "p.smp");
                // The same path is queued again before opening, so the open reads the file this
                // save wrote.
                h.Paths.Enqueue(path);
                h.Click("OnSaveBankClick");

                h.Click("OnNewBankClick");
                Assert.Empty(h.Regions.Items);
                Assert.Empty(h.Samples.Items);
                Assert.Equal("0T7532768T76", h.Get<Label>("sampleCountLabel").Text);

                h.Paths.Enqueue(path);
                h.Click("OnOpenBankClick");
                SampleTrack region = (SampleTrack)h.Regions.Items.Cast<object>().Single();
                // Track builds the same samples for the same length, so a fresh Track(100) is the
                // expected audio.
                Assert.Equal(Harness.Track(100).Samples, region.Samples);
                Assert.Equal(new object[] { "t", 0, 22050 }, new object[] { region.Name, region.Index, region.SampleRate });
                WaveSample sample = (WaveSample)h.Samples.Items.Cast<object>().Single();
                Assert.Equal(LoopMode.ReverseLoop, sample.LoopKind);
                Assert.Equal(80, sample.Length);
                Assert.Equal("Drums", h.Get<TextBox>("bankNameTextBox").Text);
                Assert.Equal("121T7532768T76", h.Get<Label>("sampleCountLabel").Text);
                // Save, new and open together add just this one message.
                Assert.Equal(new[] { "T110" }, h.Messages);
            }
        }

        [Fact]
        public void OpenRefusesShortFileAndWrongHeader()
        {
            using (Harness h = new Harness())
            {
                h.Samples.Items.Add(new WaveSample());
                h.Paths.Enqueue(h.File("short.smp", new byte[8]));
                h.Click("OnOpenBankClick");
                // A file whose leading bytes are not the accepted header gives the second message.
                h.Paths.Enqueue(h.File("header.smp", new byte[] { 83, 77, 80, 76, 80, 82, 74, 50, 0, 0, 0 }));
                h.Click("OnOpenBankClick");
                Assert.Equal(new[] { "T350", "T352" }, h.Messages);
                // The sample added before both opens is still there, so a rejected file leaves the
                // bank as it was.
                Assert.Single(h.Samples.Items);
            }
        }

        [Fact]
        public void CompileChecksTheBankNameAndLists()
        {
            using (Harness h = new Harness())
            {
                TextBox name = h.Get<TextBox>("bankNameTextBox");
                name.Text = "";
                h.Click("OnCompileClick");
                name.Text = "Bank";
                h.Click("OnCompileClick");
                h.Import(Harness.Track(10), false);
                h.Click("OnAddRegionClick");
                h.Click("OnCompileClick");
                h.Click("OnAddSampleClick");
                h.Click("OnCompileClick");
                // Each of the four compiles adds one message, and the message changes as the name,
                // a region and a sample are supplied in turn.
                Assert.Equal(new[] { "T91", "T92", "T93", "T94" }, h.Messages);
            }
        }

        [Fact]
        public void CompileWritesTheBankImageIntoTheTemplateZip()
        {
            using (Harness h = new Harness())
            {
                h.Import(new SampleTrack { Name = "a", Samples = { -1f, 0f, 1f } }, false);
                h.Click("OnAddRegionClick");
                h.Import(new SampleTrack { Name = "b", Samples = { 0.5f, -0.5f }, SampleRate = 16000 }, false);
                h.Click("OnAddRegionClick");
                // Offset 1 makes both samples start one frame into region b, the region shown
                // after the second import.
                h.Viewer.ViewOffset = 1;
                h.Click("OnAddSampleFromSelectionClick");
                h.Viewer.SelectedIndex = 1;
                h.Click("OnAddSampleFromSelectionClick");
                h.Get<TextBox>("bankNameTextBox").Text = "Bank";
                h.Get<RadioButton>("headerChangerRadio").Checked = true;
                string path = Path.Combine(h.Dir, "bank.T103");
                h.Paths.Enqueue(path);
                h.Click("OnCompileClick");
                Assert.Equal("T83", h.Messages.Last());

                using (ZipArchive zip = ZipFile.OpenRead(path))
                {
                    Assert.Equal(new[] { "T80", "T81" }, zip.Entries.Select(e => e.FullName));
                    // Reading up to 40000 bytes takes the whole entry, so the length check below
                    // catches any extra or missing bytes.
                    byte[] image = new BinaryReader(zip.Entries[0].Open()).ReadBytes(40000);
                    Assert.Equal(32785, image.Length);
                    // Header and count, two 21-byte records whose data offset is 5 + 42 + the
                    // 3 bytes of region 0 + their start offset 1, then the 8-bit audio. The
                    // second sample has length 0, so its loop end is written as 0.
                    Assert.Equal(new byte[] { 72, 71, 86, 49, 2 }, image.Take(5));
                    // The bytes 0x3E,0x80 are 16000 big-endian, region b's sample rate, and the
                    // last byte is the data offset 51.
                    Assert.Equal(new byte[] { 0x3E, 0x80, 0x3F, 0xFF, 0, 0, 0, 51 }, image.Skip(5).Take(8));
                    Assert.Equal(new byte[] { 0, 51, 0, 0, 0, 0 }, image.Skip(32).Take(6));
                    // The audio is 8-bit unsigned: -1, 0, 1 from region a become 0, 127, 255, and
                    // 0.5, -0.5 from region b become 191, 63.
                    Assert.Equal(new byte[] { 0, 127, 255, 191, 63 }, image.Skip(47).Take(5));
                    Assert.Equal(0xFF, image[52]);
                    string description = new StreamReader(zip.Entries[1].Open()).ReadToEnd();
                    Assert.Contains("T370BankT371", description);
                }
            }
        }
    }
}
