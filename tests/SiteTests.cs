/*
 * Checks the program's polling against the site: each TimerCallback call is one polling round, and
 * its toasts are compared in the "tenant | title | image" form that ToastNotifier.Show writes. The
 * tests cover which alerts become toasts and how LastID moves, the removal of old files from Temp,
 * the tray icon while the site is unreachable, login in the settings window, and a click on a
 * toast. Each test sets the config fields it needs first, since UserConfig and the config file are
 * shared with SettingsTests.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static zalvaRel.Tests.AppFixture;

namespace zalvaRel.Tests
{
    [Collection("app")]
    public class SiteTests
    {
        [Fact]
        public void PollingShowsNothingOnTheFirstRoundThenEachNewAlertUpToFive()
        {
            Start();
            UserConfiguration config = ConfigurationManager.UserConfig;
            config.Language = "it-IT";
            config.LoggedIn = false;
            // With LastID 0 the next round is treated as the first one.
            config.LastID = 0;
            int first = AddAlert("it-IT", "");

            // The first round shows no toast, even for an existing alert, and only moves LastID up
            // to the highest id seen.
            Assert.Empty(Toasts(() => Call("TimerCallback", (object)null)));
            Assert.Equal(first, config.LastID);

            // Six Italian alerts for everyone, then one in English and one for another user,
            // neither of which should be shown while logged out.
            int[] ids = Enumerable.Range(0, 6).Select(i => AddAlert("it-IT", "")).ToArray();
            AddAlert("en-US", "");
            int other = AddAlert("it-IT", "someone.else");
            var toasts = Toasts(() => Call("TimerCallback", (object)null));

            // Only five of the six new alerts get their own toast; one more toast carries the
            // NewAlerts text with no title and no image.
            Assert.Equal(ids.Take(5).Select(id => $"Tenant | Alert {id} | {Path.Combine(Temp, "road.png")}").Concat(new[] { "$NewAlerts".Localize() + " |  |" }), toasts);
            // Each alert's icon was downloaded into Temp as road.png before its toast was shown.
            Assert.True(File.Exists(Path.Combine(Temp, "road.png")));
            // LastID moves to the highest id, other, even though that alert was not shown, and is
            // saved in the indented JSON.
            Assert.Contains($"\"LastID\": {other}", File.ReadAllText(ConfigFile));

            // Once logged in as mario.rossi, alerts for that user are shown too, while those for
            // someone else still are not.
            config.LoggedIn = true;
            config.LoginName = "mario.rossi";
            int mine = AddAlert("it-IT", "mario.rossi");
            AddAlert("it-IT", "someone.else");

            Assert.Equal(new[] { $"Tenant | Alert {mine} | {Path.Combine(Temp, "road.png")}" }, Toasts(() => Call("TimerCallback", (object)null)));
        }

        [Fact]
        public void PollingDeletesTempFilesNotAccessedForTwoDays()
        {
            Start();
            string old = Path.Combine(Temp, "old.png");
            string recent = Path.Combine(Temp, "recent.png");
            File.WriteAllText(old, "");
            File.WriteAllText(recent, "");
            // Three days and one day ago lie on either side of the two-day limit.
            File.SetLastAccessTime(old, DateTime.Now.AddDays(-3));
            File.SetLastAccessTime(recent, DateTime.Now.AddDays(-1));

            // A single polling round is enough to delete the old file.
            Call("TimerCallback", (object)null);

            Assert.False(File.Exists(old));
            Assert.True(File.Exists(recent));
        }

        [Fact]
        public void TrayIconTurnsGrayWhileTheSiteIsDown()
        {
            NotifyIcon notify = Start();
            // The icons are compared by the colour of one pixel, at (8, 8).
            Func<Icon, Color> pixel = icon => icon.ToBitmap().GetPixel(8, 8);
            StopSite();
            // The site is down for exactly one round; finally restarts it even if the call throws,
            // so the later tests still reach it.
            try
            {
                Call("TimerCallback", (object)null);
            }
            finally
            {
                StartSite();
            }
            // Unreachable site: the tray shows the no-connection text and the gray icon.
            Assert.Equal("$Title_NoConnection".Localize(), notify.Text);
            Assert.Equal(pixel(Properties.Resources.icona_gray), pixel(notify.Icon));

            // The next round with the site back restores the normal title and icon.
            Call("TimerCallback", (object)null);

            Assert.Equal("zalvaRel", notify.Text);
            Assert.Equal(pixel(Properties.Resources.icon_vallaro), pixel(notify.Icon));
        }

        [Fact]
        public void LoginLocksTheNameOnlyForTheRightPassword()
        {
            // Logged out, so the name box starts editable.
            ConfigurationManager.UserConfig.LoggedIn = false;
            using (var form = new FormSettings())
            {
                form.Show();
                var name = Field<TextBox>(form, "txtSettingLoginName");
                var password = Field<TextBox>(form, "txtSettingsPassword");
                var login = Field<Button>(form, "btnSettingLogin");

                // An empty name is refused with a single NotValidLogin message.
                name.Text = "";
                Assert.Equal(new[] { "$NotValidLogin".Localize() }, Answer(DialogResult.OK, login.PerformClick));
                name.Text = "mario.rossi";
                // A wrong password gets the same message and leaves the name editable.
                password.Text = "wrong";
                Assert.Equal(new[] { "$NotValidLogin".Localize() }, Answer(DialogResult.OK, login.PerformClick));
                Assert.True(name.Enabled);

                // Only the right password shows no message, locks the name, hides the password box
                // and turns the button into Logout.
                password.Text = "demo";
                Assert.Empty(Answer(DialogResult.OK, login.PerformClick));
                Assert.False(name.Enabled);
                Assert.False(password.Visible);
                Assert.Equal("$Settings_Logout".Localize(), login.Text);
            }
        }

        [Fact]
        public void ClickOnAToastReachesToastActivated()
        {
            Start();
            Call("ShowToastXml", new NewAlert { id = 42, tenant = "Tenant", title = "Title" });
            Form toast = null;
            // The toast form opens on its own thread, so this waits up to 50 × 100 ms = 5 s for it
            // to appear.
            for (int i = 0; i < 50 && toast == null; i++)
            {
                Thread.Sleep(100);
                toast = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "ToastForm");
            }
            // OnClick is protected, so it is called through reflection, as a click on the form
            // would call it.
            MethodInfo onClick = typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance);
            // Invoke runs the click on the toast's own thread and rethrows there any exception the
            // click raised, here wrapped by reflection.
            Exception ex = Assert.ThrowsAny<Exception>(() => toast.Invoke(new Action(() => onClick.Invoke(toast, new object[] { EventArgs.Empty }))));
            // Unwraps down to the first exception thrown.
            while (ex.InnerException != null)
                ex = ex.InnerException;

            // Mono can't open the alert's page (README): the click got as far as that.
            Assert.IsType<Win32Exception>(ex);
            // The exception was thrown within Toast_Activated, so the click reached the program
            // through ToastNotification.Activated.
            Assert.Contains("zalvaRel.Program.Toast_Activated", ex.StackTrace);
        }
    }
}
