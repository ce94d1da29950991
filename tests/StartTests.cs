/*
 * Checks that opening the main window sets the sample budget in both the field and the progress
 * bar, starts the tone generator and shows only the about dialog.
 */
using System.Windows.Forms;
using App.Choices;
using Xunit;

namespace App.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowTakesBudgetFromTemplateAndStartsSynth()
        {
            using (Harness h = new Harness())
            {
                Assert.Equal(32768, h.Get<int>("maxSamples"));
                Assert.Equal(32768, h.Get<ProgressBar>("sampleProgress").Maximum);
                Assert.True(h.Get<ToneGenerator>("toneGenerator").IsPlaying);
                Assert.Equal(new[] { "AboutForm" }, h.Dialogs);
            }
        }
    }
}
