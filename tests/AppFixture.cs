/*
 * Builds one shared environment for the "app" test collection: a fresh temporary root holding a
 * copy of the test data, a temp folder, and a config folder chosen through XDG_CONFIG_HOME. The
 * settings' PublicUrl points at a local listener started on that copy. A single background STA
 * thread drains the work queue, so OnUiThread actions run one at a time on the same thread, which
 * the constructor makes the first to create a control. Tests reach Program's non-public static
 * members by name through reflection. They can also wrap actions in Answer to close modal windows,
 * or in Toasts to capture console lines.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace zalvaRel.Tests
{
    /// <summary>
    /// Every test class marked with this collection shares one AppFixture, built once before the
    /// first of them runs.
    /// </summary>
    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<AppFixture>
    {
    }

    /// <summary>
    /// A config folder of its own, the site's stand-in on a copy of its data, and the helpers
    /// that reach the program's private parts and answer its dialogs.
    /// </summary>
    public class AppFixture
    {
        public const string Url = "http://localhost:8097/";
        /// <summary>
        /// A new GUID per run keeps separate runs from sharing or colliding on folders.
        /// </summary>
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "zalvaRel.Tests-" + Guid.NewGuid().ToString("N"));
        public static readonly string Data = Path.Combine(Root, "data");
        public static readonly string Temp = Path.Combine(Root, "temp");
        public static readonly string ConfigFile = Path.Combine(Root, "config", "zalvaRel", "config.json");
        private static HttpListener site;
        private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        public AppFixture()
        {
            // Set before anything reads the config location, so a location taken from this
            // variable falls under Root.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
            string source = Path.Combine(Path.GetDirectoryName(typeof(AppFixture).Assembly.Location), "data");
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                // Keeps each file's path relative to source, so data/x/a.json is copied to
                // Root/data/x/a.json.
                string copy = Data + file.Substring(source.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            Directory.CreateDirectory(Temp);
            // Changes the setting in memory for this process, before the listener starts on the
            // same Url.
            Properties.Settings.Default["PublicUrl"] = Url;
            StartSite();
            var thread = new Thread(() =>
            {
                foreach (Action action in work.GetConsumingEnumerable())
                    action();
            });
            thread.IsBackground = true;
            // Windows Forms expects its UI thread to be in a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Creating a control here makes the worker the first thread to use Windows Forms,
            // which OnUiThread relies on.
            OnUiThread(() => new Control().CreateControl());
        }

        public static void StartSite()
        {
            site = Site.Program.Start(Url, Data);
        }

        public static void StopSite()
        {
            // Until StartSite runs again, site keeps referring to the closed listener.
            site.Close();
        }

        /// <summary>
        /// Adds an alert to the site's file and gives its id.
        /// </summary>
        public static int AddAlert(string language, string user)
        {
            string file = Path.Combine(Data, "alerts.json");
            JArray alerts = JArray.Parse(File.ReadAllText(file));
            // Max throws on an empty array, so alerts.json must hold at least one alert; with ids
            // 3 and 7 the new id is 8.
            int id = alerts.Max(a => (int)a["id"]) + 1;
            alerts.Add(new JObject { ["id"] = id, ["language"] = language, ["user"] = user, ["tenant"] = "Tenant", ["title"] = "Alert " + id, ["icon"] = "icons/road.png" });
            File.WriteAllText(file, alerts.ToString());
            return id;
        }

        /// <summary>
        /// Sets the program's tray icon and temp folder as MainInternal does.
        /// </summary>
        public static NotifyIcon Start()
        {
            var notify = new NotifyIcon();
            Set("notify", notify);
            Set("temporaryPath", Temp);
            return notify;
        }

        /// <summary>
        /// An unknown name gives null and then a NullReferenceException, and an exception thrown
        /// inside the method arrives wrapped in TargetInvocationException.
        /// </summary>
        public static object Call(string name, params object[] args)
        {
            return typeof(Program).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
        }

        public static T Get<T>(string name)
        {
            return (T)typeof(Program).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        public static void Set(string name, object value)
        {
            typeof(Program).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
        }

        public static T Field<T>(object owner, string name)
        {
            // Searches only the owner's runtime type, so private fields declared in a base class
            // are not found.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Runs the action, closing with the answer each modal window it opens; gives their texts.
        /// </summary>
        public static List<string> Answer(DialogResult answer, Action action)
        {
            var seen = new List<string>();
            // A Windows Forms timer ticks through the message loop of the thread that created it,
            // so it still fires while action sits in a modal loop there.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                // ToList copies the matches first, because answering a form can close it and
                // change OpenForms during the loop.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.DialogResult == DialogResult.None).ToList())
                {
                    // When a form has msgbox_text, its message is recorded instead of its title.
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    seen.Add(text == null ? form.Text : (string)text.GetValue(form));
                    form.DialogResult = answer;
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // Once disposed, the timer stops, and dialogs opened after action returns are left
                // open.
                timer.Dispose();
            }
            return seen;
        }

        /// <summary>
        /// Runs the action on the thread that first used Windows Forms: under Mono, that thread's
        /// message loop is the one that Application.Exit ends, as on the program's own thread.
        /// </summary>
        public static void OnUiThread(Action action)
        {
            Exception error = null;
            var done = new ManualResetEventSlim();
            work.Add(() =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                done.Set();
            });
            // Blocks the caller until the worker finishes the action; calling this from inside an
            // action already on the worker would wait forever.
            done.Wait();
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// Runs the action and gives the toasts it showed, as the toasts' stand-in writes them.
        /// </summary>
        public static List<string> Toasts(Action action)
        {
            // Console.Out is swapped for the whole process, so lines written by other threads
            // during action are captured too.
            TextWriter output = Console.Out;
            var writer = new StringWriter();
            Console.SetOut(writer);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(output);
            }
            // For output "toast: Alert 8\r\n", splitting on '\n' and then Substring(7).Trim()
            // gives "Alert 8"; lines without the prefix are dropped.
            return writer.ToString().Split('\n').Where(l => l.StartsWith("toast: ")).Select(l => l.Substring(7).Trim()).ToList();
        }
    }
}
