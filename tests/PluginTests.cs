/*
 * xUnit tests that drive the plug-in through IPlugin2 on the shared UI thread. Each test saves a
 * session under an account code with Ui.Plugin, then starts or calls the plug-in. It waits until
 * the Start button is back and reads the session file again to check results, targets, logs and
 * counters. Every body runs inside Ui.Run, so controls are made and touched on one thread, and
 * each test ends with Stop.
 */
using System.Linq;
using System.Windows.Forms;
using Obsalin;
using Xunit;

namespace Tests
{
    public class PluginTests
    {
        [Fact]
        public void PluginLoadsAndNamesItsForm()
        {
            Ui.Run(() =>
            {
                var plugin = Ui.Plugin("named", new AppSession("named", "1", new AppSettings()));
                IPlugin2 host = plugin;

                // The name is checked only by its ends and its length: it must start with the
                // account code, end with the account id, and have something between them.
                Assert.StartsWith("named", host.Name());
                Assert.EndsWith("1", host.Name());
                Assert.True(host.Name().Length > "named1".Length);
                // PluginForm must return the same frame each time, and that frame must hold the
                // inner form among its direct controls.
                Assert.Same(plugin.FrmTemplate, host.PluginForm());
                Assert.Contains(plugin.FrmPlugin, host.PluginForm().Controls.Cast<Control>());
                host.Stop();
            });
        }

        [Fact]
        public void SavedRunResumesAndCollectsLeads()
        {
            Ui.Run(() =>
            {
                var session = Ui.Session(new AppSettings { FilterPhoneInitial = "" },
                    Ui.LeadPage("Done Before", "01700000000"), Ui.LeadPage("Dhaka Traders", "01711111111"), Ui.LeadPage("Sylhet Tea", "01822222222"));
                // Marking the first target done makes it the one a resumed run has to skip, so
                // only the other two leads are expected.
                session.Targets[0].IsDone = true;
                var plugin = Ui.Plugin("resume", session);

                var saved = Ui.StartAndWait(plugin, "resume");

                Assert.Equal(new[] { "Dhaka Traders", "Sylhet Tea" }, saved.Results.Select(l => l.Name));
                Assert.Equal("01711111111", saved.Results[0].Phone);
                Assert.Equal("Dhaka", saved.Results[0].Address);
                Assert.Equal(session.Targets[1].Url, saved.Results[0].Url);
                Assert.All(saved.Targets, t => Assert.True(t.IsDone));
                // After the run, LastProcess still holds the value GetConstant07 returns, the same
                // value Ui.Session started the session with.
                Assert.Equal(FrmBangladeshypCom.GetConstant07(), saved.LastProcess);
                // Two grid rows means one row for each saved lead and none for the skipped target.
                Assert.Equal(2, Ui.Find<DataGridView>(plugin.FrmPlugin, "Grid").Rows.Count);
                Assert.True(Ui.Find<Button>(plugin.FrmPlugin, "BtnExportToExcel").Visible);
                plugin.Stop();
            });
        }

        /// <summary>
        /// In the first case the only-phone rule drops the page without a phone and keeps all three
        /// phone leads. In the second case the initials keep the 017 and 018 numbers and drop the
        /// 019 one, and the page without a phone is not kept either.
        /// </summary>
        [Theory]
        [InlineData(true, "", "Dhaka Traders,Sylhet Tea,Khulna Jute")]
        [InlineData(false, "017솶018", "Dhaka Traders,Sylhet Tea")]
        public void PhoneRulesDecideWhichLeadsAreKept(bool onlyHasPhone, string initials, string kept)
        {
            Ui.Run(() =>
            {
                var cfg = new AppSettings { IsSaveOnlyHasPhone = onlyHasPhone, FilterPhoneInitial = initials };
                var session = Ui.Session(cfg, Ui.LeadPage("Dhaka Traders", "01711111111"), Ui.Page("No Phone", "<h1>No Phone</h1>"),
                    Ui.LeadPage("Sylhet Tea", "01822222222"), Ui.LeadPage("Khulna Jute", "01933333333"));
                var plugin = Ui.Plugin("phones", session);

                var saved = Ui.StartAndWait(plugin, "phones");

                // kept is split on commas, so each case's names are compared in order against the
                // saved results.
                Assert.Equal(kept.Split(','), saved.Results.Select(l => l.Name));
                plugin.Stop();
            });
        }

        [Fact]
        public void BlockedBrokenAndEmptyPagesAreLoggedAndSkipped()
        {
            Ui.Run(() =>
            {
                var blocked = Ui.LeadPage("Blocked Shop", "01711111111");
                // FilterUrls joins two patterns with the separator GetConstant09 returns; the
                // second pattern matches the Blocked Shop page.
                var cfg = new AppSettings { FilterPhoneInitial = "", FilterUrls = "*nothing*" + FrmBangladeshypCom.GetConstant09() + "*Blocked*" };
                // The targets are, in order, a blocked page, a file that does not exist, a page
                // with no lead, and one real lead.
                var session = Ui.Session(cfg, blocked, "file:///nonexistent/gone.html", Ui.Page("Empty", "<p>no lead</p>"),
                    Ui.LeadPage("Dhaka Traders", "01711111111"));
                var plugin = Ui.Plugin("broken", session);

                var saved = Ui.StartAndWait(plugin, "broken");

                Assert.Equal(new[] { "Dhaka Traders" }, saved.Results.Select(l => l.Name));
                // Three logs are expected, one for each target that yields no lead, with the
                // blocked page first; every target is still marked done.
                Assert.Equal(3, saved.Logs.Count);
                Assert.Contains(blocked, saved.Logs[0].Message);
                Assert.All(saved.Targets, t => Assert.True(t.IsDone));
                plugin.Stop();
            });
        }

        [Fact]
        public void ResetCountClearsTheCounters()
        {
            Ui.Run(() =>
            {
                // The counters start above zero, so ResetCount has something to clear and the
                // saved file shows that it did.
                var session = new AppSession("counts", "1", new AppSettings()) { JmlInsert = 3, JmlUpdate = 2, JmlIgnored = 1 };
                var plugin = Ui.Plugin("counts", session);

                plugin.ResetCount();

                // Nothing else runs between ResetCount and this read, so ResetCount must itself
                // write the session file.
                var saved = Ui.Saved("counts");
                Assert.Equal(new[] { 0, 0, 0 }, new[] { saved.JmlInsert, saved.JmlUpdate, saved.JmlIgnored });
                plugin.Stop();
            });
        }
    }
}
