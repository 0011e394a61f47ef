/*
 * Tests the update check by calling CheckForUpdates through the fixture, with fromStartup false
 * for the menu and true for start-up, answering any dialog with a chosen result. The tests compare
 * the texts shown and whether a download was left in the temp folder. The installer file is
 * swapped for a newer one, or the site is stopped, to give the other outcomes.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;
using static zalvaRel.Tests.AppFixture;

namespace zalvaRel.Tests
{
    [Collection("app")]
    public class UpdateTests
    {
        private static readonly string Installer = Path.Combine(Data, "files", "installer", "zalvaRel.msi");
        private static readonly string Downloaded = Path.Combine(Temp, "zalvaRel.msi");

        /// <summary>
        /// Each check restarts through Start, and dialogs are answered No unless a test passes
        /// another result.
        /// </summary>
        private static List<string> Check(bool fromStartup, DialogResult answer = DialogResult.No)
        {
            Start();
            return Answer(answer, () => Call("CheckForUpdates", fromStartup));
        }

        [Fact]
        public void SameVersionIsUpToDateFromTheMenuAndQuietAtStart()
        {
            // Only the menu check reports being up to date; at start-up the same result shows
            // nothing.
            Assert.Equal(new[] { "$IsUpdated".Localize() }, Check(false));
            Assert.Empty(Check(true));
        }

        [Fact]
        public void NewerVersionIsOfferedAndNoDeletesTheDownload()
        {
            string current = Path.Combine(Root, "zalvaRel-1.0.0.0.msi");
            File.Copy(Installer, current, true);
            File.Copy(Path.Combine(Data, "zalvaRel-2.0.0.0.msi"), Installer, true);
            try
            {
                string prompt = string.Format("$NewVersionAvailable".Localize(), "1.0.0.0", "2.0.0.0");
                Assert.Equal(new[] { prompt }, Check(false));
                // Answering No leaves no downloaded installer in the temp folder.
                Assert.False(File.Exists(Downloaded));

                // Yes starts the installer, which Mono cannot (README): it stays in the temp folder.
                Assert.Equal(new[] { prompt }, Check(true, DialogResult.Yes));
                Assert.True(File.Exists(Downloaded));
            }
            finally
            {
                File.Copy(current, Installer, true);
            }
        }

        [Fact]
        public void SiteDownSaysNoConnectionFromTheMenuOnly()
        {
            StopSite();
            try
            {
                // With the site down, only the menu check shows the no-connection message; the
                // start-up check stays silent.
                Assert.Equal(new[] { "$NoConnection".Localize() }, Check(false));
                Assert.Empty(Check(true));
            }
            finally
            {
                StartSite();
            }
        }
    }
}
