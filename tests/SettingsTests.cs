/*
 * Drives the settings window through its controls and checks what it writes to the config file and
 * to the current user's Run registry key, how Save asks to restart, and how Cancel, Logout and a
 * language switch behave. ConfigurationManager.UserConfig is one static instance shared with the
 * other test class, so each test first sets the fields it relies on, and only then opens a
 * FormSettings, which reads them. The restart test finds processes through /proc, so it needs
 * Linux.
 */
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static zalvaRel.Tests.AppFixture;

namespace zalvaRel.Tests
{
    /// <summary>
    /// Tests in one xUnit collection run one after another, so this class and SiteTests never touch
    /// the shared config and config file at the same time.
    /// </summary>
    [Collection("app")]
    public class SettingsTests
    {
        private const string RunKey = "Software\\Microsoft\\Windows\\CurrentVersion\\Run";

        private static object Autorun()
        {
            // Registry.GetValue gives null when the Run key is missing and the given default, also
            // null, when the zalvaRel value is missing, so null means no autorun either way.
            return Registry.GetValue("HKEY_CURRENT_USER\\" + RunKey, "zalvaRel", null);
        }

        /// <summary>
        /// Opens the window as of the stored config, sets what is given and clicks Save.
        /// </summary>
        private static string[] Save(DialogResult answer, bool autorun, int language = 1)
        {
            using (var form = new FormSettings())
            {
                form.Show();
                Field<CheckBox>(form, "cbSettingAutorun").Checked = autorun;
                // 45 differs from the default of 60, so finding it in the stored file shows that
                // Save wrote the form's values.
                Field<NumericUpDown>(form, "nupSettingsRefreshTimerMs").Value = 45;
                Field<TextBox>(form, "txtSettingLoginName").Text = "anna";
                // Index 1 is en-US in Helper.SupportedCultures_Code; -1 leaves the combo box with
                // no selection.
                Field<ComboBox>(form, "cmbSettingsLanguage").SelectedIndex = language;
                var boxes = Answer(answer, Field<Button>(form, "btnSettingSave").PerformClick);
                // An OK answer, used here only for the missing-language warning, leaves the window
                // open; No or Yes to the restart question closes and disposes it.
                Assert.Equal(answer != DialogResult.OK, form.IsDisposed);
                return boxes.ToArray();
            }
        }

        [Fact]
        public void SaveStoresTheSettingsAndAutorunThenAsksToRestart()
        {
            // Set so the stored file can be shown to keep false.
            ConfigurationManager.UserConfig.LoggedIn = false;
            // Mono's registry on a fresh profile has no Run key.
            Registry.CurrentUser.DeleteSubKeyTree(RunKey, false);

            // The single message is the restart question; No keeps this process running so the
            // file and registry can be checked.
            Assert.Equal(new[] { "The settings are saved. Restart zalvaRel now to apply them?" }, Save(DialogResult.No, false));
            JObject stored = JObject.Parse(File.ReadAllText(ConfigFile));
            Assert.Equal(45, (int)stored["RefreshTimerMs"]);
            Assert.Equal("anna", (string)stored["LoginName"]);
            Assert.Equal("en-US", (string)stored["Language"]);
            Assert.False((bool)stored["LoggedIn"]);
            Assert.Null(Autorun());

            // Ticking autorun stores the program's own path under the Run key, and unticking it
            // removes the value again.
            Save(DialogResult.No, true);
            Assert.Equal(typeof(Program).Assembly.Location, Autorun());
            Save(DialogResult.No, false);
            Assert.Null(Autorun());
        }

        [Fact]
        public void SaveWithNoLanguageWarnsAndStoresNothing()
        {
            // Stores a known config first, so the file can be compared as text before and after
            // the refused save.
            ConfigurationManager.UserConfig.Language = "en-US";
            ConfigurationManager.SaveConfig();
            string stored = File.ReadAllText(ConfigFile);

            // No language selected: the warning is the only message, and Save's own assertion
            // shows the window stays open.
            Assert.Equal(new[] { "Select a language." }, Save(DialogResult.OK, false, -1));
            Assert.Equal(stored, File.ReadAllText(ConfigFile));
        }

        [Fact]
        public void SaveThenYesStartsANewInstanceAndShutsThisOneDown()
        {
            // Each numeric folder under /proc is a process; one whose command line contains
            // zalvaRel.exe counts as an instance.
            Func<string[]> instances = () => Directory.GetDirectories("/proc").Select(Path.GetFileName).Where(p => p.All(char.IsDigit))
                .Where(p => File.Exists($"/proc/{p}/cmdline") && File.ReadAllText($"/proc/{p}/cmdline").Contains("zalvaRel.exe")).ToArray();
            // Taken first, so instances already running are not mistaken for the one the restart
            // starts.
            string[] before = instances();
            // The Application class in stubs defaults to the entry assembly, which under a test
            // runner is not the program's.
            System.Windows.Application.ResourceAssembly = typeof(Program).Assembly;
            // The constructor makes this instance Application.Current; Exit is raised only by its
            // Shutdown, so exited shows that Shutdown ran.
            var app = new System.Windows.Application();
            bool exited = false;
            app.Exit += (sender, e) => exited = true;

            // Settings opens from the tray menu, within the program's message loop.
            OnUiThread(() =>
            {
                // The timer lets Save run only once Application.Run below has started the message
                // loop.
                var timer = new Timer { Interval = 100 };
                timer.Tick += (sender, e) =>
                {
                    // Disposed at once, so the tick fires only once.
                    timer.Dispose();
                    Save(DialogResult.Yes, false);
                };
                timer.Start();
                // Blocks until Forms.Application.Exit, which Shutdown calls; without the shutdown
                // the test would not return.
                Application.Run();
            });

            // Exactly one new zalvaRel process must exist; it is killed so it does not outlive the
            // test.
            Assert.True(exited);
            string[] started = instances().Except(before).ToArray();
            Assert.Single(started);
            System.Diagnostics.Process.GetProcessById(int.Parse(started[0])).Kill();
        }

        [Fact]
        public void CancelClosesTheWindowAndStoresNothing()
        {
            // Saves first, so the file exists and gives the text to compare against after Cancel.
            ConfigurationManager.SaveConfig();
            string stored = File.ReadAllText(ConfigFile);
            using (var form = new FormSettings())
            {
                form.Show();
                Field<TextBox>(form, "txtSettingLoginName").Text = "anna";
                Field<Button>(form, "btnSettingCancel").PerformClick();

                // Cancel disposes the form, and the edited login name never reaches the file.
                Assert.True(form.IsDisposed);
            }
            Assert.Equal(stored, File.ReadAllText(ConfigFile));
        }

        [Fact]
        public void LogoutClearsAndUnlocksTheLoginUntilSave()
        {
            // Logged in, so the form opens with the login name locked and the button acting as
            // Logout.
            ConfigurationManager.UserConfig.LoggedIn = true;
            ConfigurationManager.UserConfig.LoginName = "mario.rossi";
            using (var form = new FormSettings())
            {
                form.Show();
                var name = Field<TextBox>(form, "txtSettingLoginName");
                Assert.False(name.Enabled);

                Field<Button>(form, "btnSettingLogin").PerformClick();

                Assert.Equal("", name.Text);
                Assert.True(name.Enabled);
                Assert.True(Field<TextBox>(form, "txtSettingsPassword").Visible);
                Assert.Equal("$Settings_Login".Localize(), Field<Button>(form, "btnSettingLogin").Text);
                // Logout changes only the form; UserConfig keeps LoggedIn until a Save.
                Assert.True(ConfigurationManager.UserConfig.LoggedIn);
            }
        }

        [Fact]
        public void LanguageSwitchLocalizesAtOnceAndKeepsEditsAndLogin()
        {
            // Starts in Italian and logged out, so the switch to English and the login made in the
            // form are both visible afterwards.
            ConfigurationManager.UserConfig.Language = "it-IT";
            ConfigurationManager.UserConfig.LoggedIn = false;
            using (var form = new FormSettings())
            {
                form.Show();
                var name = Field<TextBox>(form, "txtSettingLoginName");
                var login = Field<Button>(form, "btnSettingLogin");
                name.Text = "mario.rossi";
                Field<TextBox>(form, "txtSettingsPassword").Text = "demo";
                // mario.rossi with demo is the pair that SiteTests accepts as the right password,
                // so this click logs in.
                login.PerformClick();
                Field<NumericUpDown>(form, "nupSettingsRefreshTimerMs").Value = 45;

                // Switching to index 1 (en-US) relocalizes the open window at once, without a
                // Save.
                Field<ComboBox>(form, "cmbSettingsLanguage").SelectedIndex = 1;

                Assert.Equal("zalvaRel - Settings", form.Text);
                Assert.Equal("Language", Field<Label>(form, "lblSettingsLanguage").Text);
                Assert.Equal("Logout", login.Text);
                // The typed name, the locked login and the refresh value of 45 all survive the
                // relocalization.
                Assert.Equal("mario.rossi", name.Text);
                Assert.False(name.Enabled);
                Assert.Equal(45, Field<NumericUpDown>(form, "nupSettingsRefreshTimerMs").Value);
            }
        }
    }
}
