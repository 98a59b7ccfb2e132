/*
 * Test helpers that play the host's part. A single background STA thread runs every test body
 * under a Windows Forms synchronization context, so awaits in the plug-in resume on that thread.
 * Tests write a session file under Sessions for the account code with id 1, build the plug-in on
 * it, and read the file back to check. Until pumps messages while it waits, and WhenShown polls
 * the open forms with a timer to answer modal dialogs. Parallel runs are turned off for the
 * assembly, since all tests share this thread and the session folder.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using Obsalin;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // Does the host's part in the tests: a UI thread, saved sessions, local pages and clicks.
    internal static class Ui
    {
        // One UI thread for every test, as Mono's Windows Forms posts to the thread that first made its context.
        private static readonly BlockingCollection<Action> Work = new BlockingCollection<Action>();

        /// <summary>
        /// The static constructor starts the thread once, on first use of Ui; the thread consumes
        /// Work forever, so actions run one at a time in the order they were added.
        /// </summary>
        static Ui()
        {
            var thread = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                foreach (var action in Work.GetConsumingEnumerable()) { action(); }
            }) { IsBackground = true };
            // Apartment state has to be set before Start, since it can't change once the thread
            // runs.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Run(Action body)
        {
            // Run hands body to the UI thread and blocks the caller until it ends. An exception is
            // captured there and rethrown here with its original stack, so the test fails on the
            // calling thread.
            ExceptionDispatchInfo error = null;
            using (var done = new ManualResetEventSlim())
            {
                Work.Add(() =>
                {
                    try { body(); }
                    catch (Exception ex) { error = ExceptionDispatchInfo.Capture(ex); }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            error?.Throw();
        }

        public static void Until(Func<bool> condition)
        {
            // Until fails the test after 20 seconds. DoEvents lets timers, awaits and dialogs on
            // this thread go on while it waits.
            var end = DateTime.Now.AddSeconds(20);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static string Page(string name, string body)
        {
            // Every page sits in one temp folder under its name, so two pages with the same name
            // overwrite each other.
            var path = Path.Combine(Path.GetTempPath(), "obsalin-tests", name + ".html");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, "<html><body>" + body + "</body></html>");
            return new Uri(path).AbsoluteUri;
        }

        public static string LeadPage(string name, string phone)
        {
            // A lead page puts the name in an h1, the phone in a tel: link and Dhaka in an address
            // tag; tests expect these back as Name, Phone and Address.
            return Page(name, "<h1>" + name + "</h1><a href='tel:" + phone + "'>" + phone + "</a><address>Dhaka</address>");
        }

        // A saved run at its detail step, waiting no time between pages.
        public static AppSession Session(AppSettings cfg, params string[] urls)
        {
            // Both intervals are forced to zero, so a caller that wants a wait must set them after
            // this call.
            cfg.IntervalDetailMin = 0;
            cfg.IntervalDetailMax = 0;
            var session = new AppSession("test", "test", cfg) { LastProcess = FrmBangladeshypCom.GetConstant07() };
            session.Targets.AddRange(urls.Select(url => new LeadTarget { Url = url }));
            return session;
        }

        public static string SessionFile(string code)
        {
            // Session files live beside the test binaries as Sessions/code_1.json, matching the id
            // 1 every test account uses.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sessions", code + "_1.json");
        }

        // Saves the session for the account, then loads the plug-in and shows its form, as the host does.
        public static AppPlugin Plugin(string code, AppSession session)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(SessionFile(code)));
            // The file is written before the plug-in is built, so the plug-in finds the session
            // when it loads.
            File.WriteAllText(SessionFile(code), JsonConvert.SerializeObject(session));
            var plugin = new AppPlugin(new Account { Code = code, Id = 1 }, null);
            plugin.PluginForm().Show();
            return plugin;
        }

        public static AppSession Saved(string code)
        {
            return JsonConvert.DeserializeObject<AppSession>(File.ReadAllText(SessionFile(code)));
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            // Single throws when no control below parent has the name, or when more than one does.
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static bool IsReady(AppPlugin plugin)
        {
            var button = Find<Button>(plugin.FrmPlugin, "BtnProses");
            // Ready means the button reads Start and is enabled, the state it is expected to be in
            // once a run ends.
            return button.Text == CT.Current.Start && button.Enabled;
        }

        public static AppSession StartAndWait(AppPlugin plugin, string code)
        {
            // The task from Start is not awaited; Until pumps messages until the run is ready, and
            // then the saved file is read.
            plugin.Start();
            Until(() => IsReady(plugin));
            return Saved(code);
        }

        // Runs the action on the modal dialog of type T once it shows, then closes it.
        public static void WhenShown<T>(Action<T> action) where T : Form
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                // Only a visible modal form of type T counts, so other open forms are skipped.
                var dialog = Application.OpenForms.OfType<Form>().FirstOrDefault(f => f is T && f.Modal && f.Visible);
                if (dialog == null) { return; }
                // The timer is disposed before the action, so a later tick can't handle the same
                // dialog again; the finally closes the dialog even when the action throws, so the
                // modal call that showed it can return.
                timer.Dispose();
                try { action((T)dialog); }
                finally { dialog.Close(); }
            };
            timer.Start();
        }
    }
}
