/*
 * Tests for stopping, resuming and exporting a run. SlowRun builds a three-lead session with a
 * one-second wait before each page, so a test can act after the first row appears and before the
 * run ends. A run is stopped either with the Start button or with Stop followed by a new plug-in
 * on the same account code. The session file is read between the steps, and the export test clicks
 * its button and answers the save dialog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MiniExcelLibs;
using Obsalin;
using Xunit;

namespace Tests
{
    public class RunControlTests
    {
        // Three leads, a second's wait before each page.
        private static AppSession SlowRun()
        {
            var session = Ui.Session(new AppSettings { FilterPhoneInitial = "" },
                Ui.LeadPage("Dhaka Traders", "01711111111"), Ui.LeadPage("Sylhet Tea", "01822222222"), Ui.LeadPage("Khulna Jute", "01933333333"));
            // Min and max are both 1, so the wait is exactly one second; this overrides the zeros
            // Ui.Session set.
            session.Cfg.IntervalDetailMin = 1;
            session.Cfg.IntervalDetailMax = 1;
            return session;
        }

        private static int Rows(AppPlugin plugin)
        {
            return Ui.Find<DataGridView>(plugin.FrmPlugin, "Grid").Rows.Count;
        }

        [Fact]
        public void TheButtonStopsARunAndResumesIt()
        {
            Ui.Run(() =>
            {
                var plugin = Ui.Plugin("stop", SlowRun());
                var button = Ui.Find<Button>(plugin.FrmPlugin, "BtnProses");
                // Start is not awaited, so the test keeps the UI thread and pumps messages in
                // Until.
                plugin.Start();
                Ui.Until(() => Rows(plugin) == 1);

                // A click during a run stops it; the test then waits for the button to read Start
                // and be enabled again.
                button.PerformClick();
                Ui.Until(() => Ui.IsReady(plugin));
                var stopped = Ui.Saved("stop");

                // A second click resumes from the saved session, skipping the target that is
                // already done.
                button.PerformClick();
                Ui.Until(() => Ui.IsReady(plugin));
                var saved = Ui.Saved("stop");

                Assert.Single(stopped.Results);
                Assert.Equal(FrmBangladeshypCom.GetConstant07(), stopped.LastProcess);
                // After resuming, every target URL appears once among the results and in the same
                // order, so no lead was read twice or lost.
                Assert.Equal(saved.Targets.Select(t => t.Url), saved.Results.Select(l => l.Url));
                plugin.Stop();
            });
        }

        [Fact]
        public void ClosingDuringARunLeavesASessionTheNextStartResumes()
        {
            Ui.Run(() =>
            {
                var plugin = Ui.Plugin("close", SlowRun());
                plugin.Start();
                Ui.Until(() => Rows(plugin) == 1);

                plugin.Stop();
                // Pumping messages for 2.5 seconds lets a page already inside its one-second wait
                // finish, so the file read next holds what the stopped run left.
                var end = DateTime.Now.AddSeconds(2.5);
                Ui.Until(() => DateTime.Now > end);
                var closed = Ui.Saved("close");

                // A new plug-in on the same code picks up the session file the stopped one left.
                var next = new AppPlugin(new Account { Code = "close", Id = 1 }, null);
                next.PluginForm().Show();
                var saved = Ui.StartAndWait(next, "close");

                Assert.Single(closed.Results);
                Assert.Single(closed.Targets, t => t.IsDone);
                Assert.Equal(saved.Targets.Select(t => t.Url), saved.Results.Select(l => l.Url));
                next.Stop();
            });
        }

        [Fact]
        public void ExportWritesOneRowPerLead()
        {
            Ui.Run(() =>
            {
                var session = Ui.Session(new AppSettings { FilterPhoneInitial = "" }, Ui.LeadPage("Dhaka Traders", "01711111111"), Ui.LeadPage("Sylhet Tea", "01822222222"));
                var plugin = Ui.Plugin("export", session);
                Ui.StartAndWait(plugin, "export");
                // A GUID file name keeps this run from reading an older export.
                var path = Path.Combine(Path.GetTempPath(), "obsalin-tests", Guid.NewGuid() + ".xlsx");

                // The save question is Mono's file dialog: type the path and press Save.
                Ui.WhenShown<Form>(dialog =>
                {
                    // Only a control whose type is exactly ComboBox with the editable DropDown
                    // style is taken, so subclassed or list-only combo boxes in the dialog are
                    // passed over.
                    All(dialog).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                    ((Button)dialog.AcceptButton).PerformClick();
                });
                Ui.Find<Button>(plugin.FrmPlugin, "BtnExportToExcel").PerformClick();

                // Query reads the first sheet back into Lead objects, matching its header row to
                // the property names.
                var rows = MiniExcel.Query<Lead>(path).ToList();
                Assert.Equal(new[] { "Dhaka Traders", "Sylhet Tea" }, rows.Select(l => l.Name));
                Assert.Equal("01822222222", rows[1].Phone);
                plugin.Stop();
            });
        }

        private static IEnumerable<Control> All(Control parent)
        {
            // The control tree is walked depth-first, each control before its children, so
            // controls nested in panels of the dialog are found too.
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }
    }
}
