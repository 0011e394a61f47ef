/*
 * Runs a single-instance tray application that polls a public site for alerts, shows them as
 * Windows toast notifications, and can download and start a newer installer. Main takes a named
 * mutex, and only the first instance continues into MainInternal. MainInternal sets up a file log
 * in a temp folder, the culture, a one-time welcome dialog, and the tray icon with its menu. It
 * then starts a thread-pool timer and a WPF message loop. Each timer round that gets the lock
 * cleans old temp files, checks that the site answers, asks the alert API for alerts after the
 * stored LastID, saves the new maximum ID and raises toasts, whose activation opens the alert's
 * page.
 */
using Newtonsoft.Json;
using Serilog;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using Windows.Data.Xml.Dom;
using Windows.Foundation;
using Windows.UI.Notifications;

namespace zalvaRel
{
    public class Program
    {
        /// <summary>
        /// Caps how many individual alert toasts a single timer round can raise; any further alerts
        /// are folded into one generic toast.
        /// </summary>
        const int MAX_NOTIFICATIONS = 5;
        /// <summary>
        /// Shared by the UI thread (menu handlers, shutdown) and the timer thread (tooltip and icon
        /// swaps). CloseApplication and App_Exit set it to null.
        /// </summary>
        static NotifyIcon notify = null;
        static System.Threading.Timer _tm = null;
        /// <summary>
        /// Holds the log, the downloaded installer and the toast images; EmptyTempFolder prunes it.
        /// </summary>
        static string temporaryPath = null;
        /// <summary>
        /// Serves both as the mutex name that enforces a single instance and as the notifier id
        /// passed to CreateToastNotifier.
        /// </summary>
        static string APP_ID = "zalvaRel";

        [STAThread]
        public static void Main(string[] args)
        {
            bool isNew;
            // The mutex is requested with initial ownership. isNew is false when another process
            // already holds the name, so a second launch returns at once. The using block keeps
            // the mutex held for the whole run of MainInternal.
            using (var m = new Mutex(true, APP_ID, out isNew))
            {
                if (isNew)
                    MainInternal();
            }
        }

        private static void MainInternal()
        {
            //LOGGER
            temporaryPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "zalvaRel");
            // CreateDirectory returns without error when the folder already exists, so this runs
            // on every start.
            Directory.CreateDirectory(temporaryPath);
            Log.Logger = new LoggerConfiguration()
                .WriteTo.File(System.IO.Path.Combine(temporaryPath, "log.txt"), outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}")
                .CreateLogger();

            //APP CULTURE
            System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(ConfigurationManager.UserConfig.Language);
            // Both the UI culture and the formatting culture come from the configured language
            // name; a name CultureInfo does not recognise throws here, before the tray icon
            // exists.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(ConfigurationManager.UserConfig.Language);

            // The flag is saved only after the dialog closes, so the welcome shows on the first
            // run and not afterwards.
            if (!ConfigurationManager.UserConfig.HideWelcome)
            {
                WelcomeForm welcome = new WelcomeForm();
                welcome.ShowDialog();

                ConfigurationManager.UserConfig.HideWelcome = true;
                ConfigurationManager.SaveConfig();
            }

            notify = new NotifyIcon();
            notify.Text = "zalvaRel";
            notify.Visible = true;
            notify.Icon = Properties.Resources.icon_vallaro;

            ContextMenuStrip notifyContextMenu = new System.Windows.Forms.ContextMenuStrip();
            notify.ContextMenuStrip = notifyContextMenu;

            // Menu labels are "$"-prefixed keys resolved by Localize in the culture set above.
            var gotositeItem = new ToolStripMenuItem("$PublicSiteLabel".Localize());
            gotositeItem.Click += GotoSiteItem_Click;
            gotositeItem.Image = Properties.Resources.icona_colore;
            notifyContextMenu.Items.Add(gotositeItem);

            var settingItem = new ToolStripMenuItem("$Settings_Title".Localize());
            settingItem.Click += SettingItem_Click;
            settingItem.Image = Properties.Resources.system_settings;
            notifyContextMenu.Items.Add(settingItem);

            var checkItem = new ToolStripMenuItem("$CheckUpdates".Localize());
            checkItem.Click += CheckItem_Click;
            notifyContextMenu.Items.Add(checkItem);

            var separator = new ToolStripSeparator();
            notifyContextMenu.Items.Add(separator);

            var exitItem = new ToolStripMenuItem("$Exit".Localize());
            exitItem.Click += ExitItem_Click;
            exitItem.Image = Properties.Resources.window_close_2;
            notifyContextMenu.Items.Add(exitItem);

            // A due time of 0 fires the first round immediately on a thread-pool thread. The
            // period is the configured value times 1000, with a floor of 30000 ms. For example, 60
            // gives 60000 ms, while 10 gives 10000 and is raised to 30000.
            _tm = new System.Threading.Timer(TimerCallback, null, 0, Math.Max(ConfigurationManager.UserConfig.RefreshTimerMs * 1000, 30000));//min 30 sec

            // The WPF Application supplies the message loop on this STA thread, which the tray
            // icon and its menu rely on; Run returns only after Shutdown.
            System.Windows.Application app = new System.Windows.Application();
            
            app.Startup += App_Startup;
            app.Exit += App_Exit;
            app.Run();
        }

        /// <summary>
        /// CloseApplication may already have disposed and nulled the icon, so the null check
        /// prevents a second dispose.
        /// </summary>
        private static void App_Exit(object sender, ExitEventArgs e)
        {
            if (notify == null) return;

            notify.Visible = false;
            notify.Dispose();
            notify = null;
        }

        /// <summary>
        /// Unsubscribes first so the handler runs once. It then checks silently: with fromStartup
        /// set, no box is shown for a failed download or an up-to-date version, but the yes/no
        /// prompt for a newer version still appears.
        /// </summary>
        private static void App_Startup(object sender, StartupEventArgs e)
        {
            (sender as System.Windows.Application).Startup -= App_Startup;

            CheckForUpdates(true);
        }

        private static void CheckItem_Click(object sender, EventArgs e)
        {
            CheckForUpdates();
        }

        private static void CheckForUpdates(bool fromStartup = false)
        {
            try
            {
                string msiUrl = Properties.Settings.Default.PublicUrl + "installer/zalvaRel.msi";
                string pathToMsi = System.IO.Path.Combine(temporaryPath, "zalvaRel.msi");
                Version remoteVer;

                try
                {
                    using (WebClient wc = new WebClient())
                    {
                        wc.DownloadFile(msiUrl, pathToMsi);
                    }
                }
                catch (Exception)
                {
                    Log.Logger.Error($"CheckForUpdates: no connection");
                    if(!fromStartup) System.Windows.Forms.MessageBox.Show("$NoConnection".Localize(), "zalvaRel", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                var msiShell = Microsoft.WindowsAPICodePack.Shell.ShellFile.FromFilePath(pathToMsi);
                // An empty keyword list or text that Version cannot parse throws here, and the
                // outer catch only logs it.
                remoteVer = new Version(msiShell.Properties.System.Keywords.Value[0]);
                Version assemblyVer = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;

                if (remoteVer <= assemblyVer)
                {
                    if (!fromStartup) System.Windows.Forms.MessageBox.Show("$IsUpdated".Localize(), "zalvaRel", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                if (System.Windows.Forms.MessageBox.Show(String.Format("$NewVersionAvailable".Localize(), assemblyVer, remoteVer), "zalvaRel", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == System.Windows.Forms.DialogResult.No)
                {
                    //if you don't want update the version root file it's deleted!
                    System.IO.File.Delete(pathToMsi);
                    return;
                }
                Process.Start(pathToMsi);

                CloseApplication();
            }
            catch (Exception ex)
            {
                Log.Logger.Error($"CheckForUpdates: exception {ex}");
            }
        }

        /// <summary>
        /// Set while the modal settings dialog is open, so a repeated menu click during its message
        /// loop does not open a second one.
        /// </summary>
        static bool settingRunning = false;
        private static void SettingItem_Click(object sender, EventArgs e)
        {
            if (settingRunning) return;

            settingRunning = true;

            FormSettings fs = new FormSettings();
            fs.ShowDialog();

            settingRunning = false;
        }

        private static void GotoSiteItem_Click(object sender, EventArgs e)
        {
            Process.Start(Properties.Settings.Default.PublicUrl);
        }

        private static void ExitItem_Click(object sender, EventArgs e)
        {
            CloseApplication();
        }
        /// <summary>
        /// The icon is hidden and disposed before Shutdown and set to null, so App_Exit's null
        /// check skips it.
        /// </summary>
        private static void CloseApplication()
        {
            notify.Visible = false;
            notify.Dispose();
            notify = null;
            System.Windows.Application.Current.Shutdown();
        }

        /// <summary>
        /// Held for one whole timer round, including the blocking HTTP calls. The finally block
        /// releases it.
        /// </summary>
        static readonly object timerLock = new object();
        private static void TimerCallback(object state)
        {
            // A round still waiting on the site makes the next one skip, so no two read the same LastID.
            if (!Monitor.TryEnter(timerLock)) return;
            try
            {
                // EmptyTempFolder contains no await, so this call runs the cleanup to completion
                // on the timer thread before the round continues.
                EmptyTempFolderAsync();

                // When the site does not answer, the tooltip and the gray icon show the offline
                // state and the round ends; the next reachable round restores them.
                if (!CheckForInternetConnection())
                {
                    notify.Text = "$Title_NoConnection".Localize();
                    notify.Icon = Properties.Resources.icona_gray;
                    return;
                }
                notify.Text = "zalvaRel";
                notify.Icon = Properties.Resources.icon_vallaro;

                //IF USER IS NOT LOGGED -> SENDS USERID AS EMPTY, USERS WHO'RE NOT LOGGED CAN USE THIS SECTION TOO!
                string userID = "";
                if (ConfigurationManager.UserConfig.LoggedIn)
                    userID = ConfigurationManager.UserConfig.LoginName;

                string language = ConfigurationManager.UserConfig.Language;

                int lastID = ConfigurationManager.UserConfig.LastID;

                // For example, lastID 42, login "a b" and language "it-IT" give
                // afterAlertID=42&userID=a%20b&language=it-IT; only userID is escaped.
                string address = $"{Properties.Settings.Default.PublicUrl}api/applaunchquery?afterAlertID={lastID}&userID={Uri.EscapeDataString(userID)}&language={language}";

                string remoteResult = null;
                try
                {
                    using (var httpClient = new HttpClient())
                    {
                        // Result blocks the timer thread, which is acceptable here because the
                        // round already holds the lock. A non-200 reply ends the round with LastID
                        // unchanged, so the next round asks from the same ID.
                        var response = httpClient.GetAsync(address).Result;
                        if (response.StatusCode != HttpStatusCode.OK)
                        {
                            return;
                        }
                        remoteResult = response.Content.ReadAsStringAsync().Result;
                    }
                }
                catch(Exception ex)
                {
                    Log.Logger.Error($"Call {address}: exception {ex}");
                    return;
                }

                if (string.IsNullOrWhiteSpace(remoteResult))
                    return; //nessun avviso
                Allerte allerte = JsonConvert.DeserializeObject<Allerte>(remoteResult);

                if (allerte == null)
                    return;

                // LastID is saved before any toast is shown, so a failed toast does not bring the
                // alert back on a later round.
                ConfigurationManager.UserConfig.LastID = allerte.maxAlertID;
                ConfigurationManager.SaveConfig();

                if (allerte.newAlertsCount <= 0)
                    return; //nessun avviso

                // With a stored LastID of 0, the maxAlertID just saved becomes the baseline, and
                // only alerts after it are toasted on later rounds.
                if (lastID == 0) //il primo giro non notifico
                    return;

                int notifiedCount = 0;
                //per ogni messaggio nuovo chiamo lo showalert
                foreach (var item in allerte.newAlerts)
                {
                    // With 8 alerts, 5 individual toasts appear, then one generic "$NewAlerts"
                    // toast, and the loop stops. With exactly 5 alerts, no generic toast is shown.
                    if (notifiedCount == MAX_NOTIFICATIONS) //se il numero di messaggi è troppo alto non notifico tutti gli avvisi
                    {
                        ShowToastXml(null);
                        break;
                    }

                    notifiedCount++;

                    ShowToastXml(item);
                }
            }
            catch (Exception ex)
            {
                Log.Logger.Error($"TimerCallback: exception {ex}");
            }
            finally
            {
                Monitor.Exit(timerLock);
            }
        }

        /// <summary>
        /// Fills the ToastImageAndText02 template. A null item gets only the generic first line and
        /// no tag. A real alert gets tenant and title, plus its icon downloaded into the temp
        /// folder. The tag carries the alert id for Toast_Activated. Any failure is logged, and no
        /// toast appears.
        /// </summary>
        private static void ShowToastXml(NewAlert item)
        {
            try
            {
                // Get a toast XML template
                XmlDocument toastXml = ToastNotificationManager.GetTemplateContent(ToastTemplateType.ToastImageAndText02);

                // Fill in the text elements
                XmlNodeList stringElements = toastXml.GetElementsByTagName("text");
                if (item == null)
                {
                    stringElements[0].AppendChild(toastXml.CreateTextNode("$NewAlerts".Localize()));
                }
                else
                {
                    stringElements[0].AppendChild(toastXml.CreateTextNode(item.tenant));
                    stringElements[1].AppendChild(toastXml.CreateTextNode(item.title));

                    string pathImage = "";
                    string icon = item.icon;
                    if (!string.IsNullOrWhiteSpace(icon))
                    {
                        // The file is named after the last URL segment, for example logo.png, so
                        // alerts sharing an icon name reuse and overwrite one temp file.
                        string fileName = System.IO.Path.GetFileName(icon);
                        pathImage = System.IO.Path.Combine(temporaryPath, fileName);
                        using (var wc = new WebClient())
                        {
                            try
                            {
                                // A failed download is only logged; the toast still points at the
                                // expected path.
                                wc.DownloadFile(icon, pathImage);
                            }
                            catch (Exception ex)
                            {
                                Log.Logger.Error($"Download Image {icon}: exception {ex}");
                            }
                        }

                        // Converts the local path to a file URI, which is the form the toast image
                        // src takes.
                        var logo = new Uri(pathImage).AbsoluteUri;
                        toastXml.GetElementsByTagName("image").Item(0).Attributes.GetNamedItem("src").NodeValue = logo;
                    }
                }

                // Create a toast

                ToastNotification toast = new ToastNotification(toastXml);
                if (item != null) toast.Tag = item.id.ToString();
                toast.Activated += Toast_Activated;

                ToastNotificationManager.CreateToastNotifier(APP_ID).Show(toast);
            }
            catch (Exception ex)
            {
                Log.Logger.Error($"ShowToastXml: exception {ex}");
            }
        }

        /// <summary>
        /// A tagged toast, for example id 17, opens PublicUrl + "Alert/Details/17". The untagged
        /// generic toast opens the "Alert/" list.
        /// </summary>
        private static void Toast_Activated(ToastNotification sender, object args)
        {
            string url = Properties.Settings.Default.PublicUrl + "Alert/";

            string s = sender.Tag;
            if (!string.IsNullOrWhiteSpace(s))
                url += $"Details/{s}";
            Process.Start(url);
        }

        private static async void EmptyTempFolderAsync()
        {
            await EmptyTempFolder();
        }
        /// <summary>
        /// Deletes every file in the temp folder whose last access time is more than two days old.
        /// For example, a file read three days ago is deleted, while one read yesterday is kept.
        /// Each file's failure is logged and the loop moves on.
        /// </summary>
        private static async Task EmptyTempFolder()
        {
            DateTime limit = DateTime.Now.AddDays(-2);
            try
            {
                string[] fs = Directory.GetFiles(temporaryPath, "*");
                if (fs == null || fs.Length == 0) return;

                foreach (var f in fs)
                {
                    try
                    {
                        FileInfo fi = new FileInfo(f);

                        if (fi.LastAccessTime > limit) continue;
                        System.IO.File.Delete(f);
                    }
                    catch (Exception ex)
                    {
                        Log.Logger.Error($"Delete File {f}: exception {ex}");
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Logger.Error($"EmptyTempFolder: exception {ex}");
            }
        }

        // 'true' if the Internet is connected
        static bool CheckForInternetConnection()
        {
            try
            {
                // Success means the public site itself answered: opening the response stream and
                // disposing it at once is the whole probe. Each failing round writes a log entry.
                using (WebClient client = new WebClient())
                {
                    using (client.OpenRead(Properties.Settings.Default.PublicUrl))
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Logger.Error($"CheckForInternetConnection: exception {ex}");
                return false;
            }
        }
    }
}
