/*
 * Tests the program's start-up and tray menu by running its entry point on the fixture's UI thread
 * while a Windows Forms timer drives the tray icon: it waits for the expected tooltip, records the
 * menu items and tooltip, clicks Settings, then clicks Exit on later ticks. The windows that open
 * while it runs are collected and compared against the expected first-run and later-run sequences.
 * Two further tests cover the settings form's texts and the "$" key lookup of Localize.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static zalvaRel.Tests.AppFixture;

namespace zalvaRel.Tests
{
    [Collection("app")]
    public class StartTests
    {
        /// <summary>
        /// Runs the program, opening Settings from the tray menu and then Exit; gives the tray menu,
        /// the tooltip and the texts of the windows that opened.
        /// </summary>
        private static (List<string> menu, List<string> windows) RunMain(Action main, string tooltip)
        {
            // Clearing "notify" first means the tick handler waits for the icon this run creates,
            // not one left from an earlier run.
            Set("notify", null);
            var menu = new List<string>();
            var windows = new List<string>();
            OnUiThread(() =>
            {
                int waits = 0;
                // The timer is created inside the UI-thread action, so its Tick is raised on that
                // thread while main runs there.
                var clicks = new Timer { Interval = 300 };
                clicks.Tick += (sender, e) =>
                {
                    NotifyIcon notify = Get<NotifyIcon>("notify");
                    // The timer's first round sets the tooltip on a thread of its own.
                    if (notify == null || (notify.Text != tooltip && ++waits < 20))
                        return;
                    ToolStripItemCollection items = notify.ContextMenuStrip.Items;
                    // Only the first tick past the wait records the menu and clicks index 1,
                    // Settings; every later tick clicks index 4, Exit, until main returns.
                    if (menu.Count == 0)
                    {
                        menu.AddRange(items.Cast<ToolStripItem>().Select(i => i.Text));
                        menu.Add(notify.Text);
                        items[1].PerformClick();
                    }
                    else
                        items[4].PerformClick();
                };
                clicks.Start();
                // The timer is disposed only after main has returned, so it keeps clicking Exit
                // until the run ends.
                windows.AddRange(Answer(DialogResult.OK, main));
                clicks.Dispose();
            });
            Get<System.Threading.Timer>("_tm").Dispose();
            return (menu, windows);
        }

        [Fact]
        public void StartShowsWelcomeOnFirstRunOnlyThenTheLocalizedTrayMenuAndExitEndsIt()
        {
            // With HideWelcome false the first run shows the welcome window, and the config file
            // is expected to hold true afterwards.
            ConfigurationManager.UserConfig.HideWelcome = false;
            ConfigurationManager.UserConfig.Language = "en-US";

            var (menu, windows) = RunMain(() => Program.Main(new string[0]), "zalvaRel");

            Assert.Equal(new[] { "Public site", "Settings", "Check for updates", "", "Exit", "zalvaRel" }, menu);
            Assert.Equal(new[] { "Welcome to zalvaRel", "zalvaRel - Settings" }, windows);
            Assert.Contains("\"HideWelcome\": true", File.ReadAllText(ConfigFile));
            Assert.Null(Get<NotifyIcon>("notify"));

            // The second run has HideWelcome already true, so no welcome appears; with the site
            // stopped, the Italian tooltip carries the no-connection suffix.
            ConfigurationManager.UserConfig.Language = "it-IT";
            StopSite();
            try
            {
                // Mono keeps the named mutex of the first Main in this process.
                (menu, windows) = RunMain(() => Call("MainInternal"), "zalvaRel - nessuna connessione");
            }
            finally
            {
                // Restarting the site in finally keeps it up for later tests even if the run
                // throws.
                StartSite();
            }

            Assert.Equal(new[] { "Sito pubblico", "Impostazioni", "Verifica aggiornamenti", "", "Esci", "zalvaRel - nessuna connessione" }, menu);
            Assert.Equal(new[] { "zalvaRel - Impostazioni" }, windows);
        }

        [Fact]
        public void SettingsWindowIsLocalizedAndShowsTheVersion()
        {
            ConfigurationManager.UserConfig.Language = "en-US";
            using (var form = new FormSettings())
            {
                form.Show();
                // Empty texts are dropped, and no remaining text may still start with "$", which
                // would be an untranslated key.
                var texts = form.Controls.Cast<Control>().Select(c => c.Text).Where(t => t != "").ToList();

                Assert.Equal("zalvaRel - Settings", form.Text);
                Assert.Contains("Ver. 1.0.0", texts);
                Assert.Contains("Refresh interval (seconds)", texts);
                Assert.DoesNotContain(texts, t => t.StartsWith("$"));
            }
        }

        [Fact]
        public void LocalizeTakesTheUICultureAndLeavesOtherTextsAsTheyAre()
        {
            // A "$" key is looked up in the current UI culture; an unknown key and a text without
            // "$" come back unchanged.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("it-IT");
            Assert.Equal("Esci", "$Exit".Localize());
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
            Assert.Equal("Exit", "$Exit".Localize());
            Assert.Equal("$NoSuchKey", "$NoSuchKey".Localize());
            Assert.Equal("Exit", "Exit".Localize());
        }
    }
}
