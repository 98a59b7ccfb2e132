/*
 * Tests for the Other options dialog, which is modal. Each handler is registered with Ui.WhenShown
 * before the button is clicked, and the session file is read right after the click. The first test
 * edits the fields, checks the saved session, runs with the new URL filter, then resets to the
 * defaults. The second checks that interval text that is not a number leaves the saved value
 * alone.
 */
using System.Linq;
using System.Windows.Forms;
using Obsalin;
using Xunit;

namespace Tests
{
    public class SettingsTests
    {
        [Fact]
        public void OtherOptionsEditsTheSessionAndResetsItsDefaults()
        {
            Ui.Run(() =>
            {
                var blocked = Ui.LeadPage("Blocked Shop", "01711111111");
                var plugin = Ui.Plugin("options", Ui.Session(new AppSettings { Username = "me", FilterPhoneInitial = "" }, blocked));
                var button = Ui.Find<Button>(plugin.FrmPlugin, "BtnOtherOptions");
                // shown and phoneFormat are filled inside the handler, which runs on a timer tick
                // while the dialog is open.
                string shown = null, phoneFormat = null;
                Ui.WhenShown<FrmBangladeshypComSetting>(dialog =>
                {
                    shown = Ui.Find<TextBox>(dialog, "Username").Text;
                    Ui.Find<TextBox>(dialog, "Username").Text = "you";
                    Ui.Find<TextBox>(dialog, "IntervalListMax").Text = "9";
                    Ui.Find<TextBox>(dialog, "FilterUrls").Text = "*Blocked*";
                    Ui.Find<CheckBox>(dialog, "IsSaveOnlyHasPhone").Checked = true;
                    // Index 1 is picked and its shown text kept, because the saved value is
                    // compared by that text.
                    Ui.Find<ComboBox>(dialog, "PhoneFormat").SelectedIndex = 1;
                    phoneFormat = Ui.Find<ComboBox>(dialog, "PhoneFormat").Text;
                });
                button.PerformClick();

                var saved = Ui.Saved("options");
                Assert.Equal("me", shown);
                Assert.Equal("you", saved.Cfg.Username);
                Assert.Equal(9, saved.Cfg.IntervalListMax);
                Assert.Equal("*Blocked*", saved.Cfg.FilterUrls);
                Assert.True(saved.Cfg.IsSaveOnlyHasPhone);
                Assert.NotEmpty(phoneFormat);
                Assert.Equal(phoneFormat, saved.Cfg.PhoneFormat);

                // The Start button starts the run without Start(), so the filter is the one the dialog set.
                Ui.Find<Button>(plugin.FrmPlugin, "BtnProses").PerformClick();
                // The run has a single target that is blocked, so nothing is saved and a single
                // log names its URL.
                Ui.Until(() => Ui.IsReady(plugin));
                saved = Ui.Saved("options");
                Assert.Empty(saved.Results);
                Assert.Contains(blocked, saved.Logs.Single().Message);

                // Only BtnReset is clicked before the dialog closes, yet the saved session must
                // end up holding the defaults.
                Ui.WhenShown<FrmBangladeshypComSetting>(dialog => Ui.Find<Button>(dialog, "BtnReset").PerformClick());
                button.PerformClick();

                // A fresh AppSettings supplies the defaults to compare with, field by field.
                var defaults = new AppSettings();
                saved = Ui.Saved("options");
                Assert.Equal(defaults.Username, saved.Cfg.Username);
                Assert.Equal(defaults.IntervalListMax, saved.Cfg.IntervalListMax);
                Assert.Equal(defaults.IntervalDetailMin, saved.Cfg.IntervalDetailMin);
                Assert.Equal(defaults.FilterUrls, saved.Cfg.FilterUrls);
                Assert.Equal(defaults.IsSaveOnlyHasPhone, saved.Cfg.IsSaveOnlyHasPhone);
                Assert.Equal(defaults.PhoneFormat, saved.Cfg.PhoneFormat);
                plugin.Stop();
            });
        }

        [Fact]
        public void ANonNumberIntervalChangesNothing()
        {
            Ui.Run(() =>
            {
                var plugin = Ui.Plugin("interval", Ui.Session(new AppSettings()));
                Ui.WhenShown<FrmBangladeshypComSetting>(dialog => Ui.Find<TextBox>(dialog, "IntervalDetailMax").Text = "two");
                Ui.Find<Button>(plugin.FrmPlugin, "BtnOtherOptions").PerformClick();

                // 0 is expected because Ui.Session set IntervalDetailMax to 0, so text that can't
                // be parsed must leave it as it was.
                Assert.Equal(0, Ui.Saved("interval").Cfg.IntervalDetailMax);
                plugin.Stop();
            });
        }
    }
}
