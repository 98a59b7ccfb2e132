/*
 * A form that loads the page of each target in a saved session through an embedded browser, reads
 * a lead (name, phone, address) from each page, and keeps the leads that pass the phone filters.
 * The session is read from a per-account JSON file when the form is built. It is written back on a
 * timer during a run, when a run stops and when the form closes, so a later run skips targets
 * already done. Starting locks the controls and hands control to GetDetail, which loops over
 * unfinished targets and ends in DoneStop, which unlocks them again. Kept leads can then be
 * exported to an .xlsx file.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;

using AngleSharp.Html.Parser;

using MiniExcelLibs;

using Newtonsoft.Json;

using Microsoft.Web.WebView2.Core;

using Sunny.UI;

using Z.ExtensionMethods;

namespace Obsalin
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public partial class FrmBangladeshypCom : FrmWithCallBack
    {
        /// <summary>
        /// Kept leads are added to its Datas list alongside Session.Results, and the size of that
        /// list decides whether the export button shows after a run.
        /// </summary>
        private AxScrape Result;
        /// <summary>
        /// Loads each target URL and returns the page HTML, and takes the URL filter set up by
        /// InitFilterUrls.
        /// </summary>
        private AxBrowser Browser;

        /// <summary>
        /// Holds the targets, results, logs, counters and config of a run, and is written whole by
        /// SaveSession.
        /// </summary>
        private AppSession Session;

        /// <summary>
        /// Enabled only from Starting until DoneStop or the form closes.
        /// </summary>
        private readonly System.Timers.Timer timerSaveSetting = new System.Timers.Timer();
        /// <summary>
        /// Switched on and off together with timerSaveSetting.
        /// </summary>
        private readonly System.Timers.Timer timerSaveToDb = new System.Timers.Timer();

        private UIButton BtnProses;
        private UIButton BtnExportToExcel;
        private UITextBox LimitResults;
        private UIButton BtnActions;
        private UIProcessBar Progres;
        private UIButton BtnOtherOptions;
        private UIProgressIndicator Waiting;
        private System.Windows.Forms.Timer TimerWaiting;
        private UIComboBox Category;
        private UIButton BtnContinue;
        private UIComboTreeView SaveToList;
        private UISymbolButton BtnAddList;
        private UISymbolButton BtnRefreshList;

        /// <summary>
        /// Its Code and Id name the session file and seed a new session.
        /// </summary>
        private readonly Account Account;
        /// <summary>
        /// Picks the random pause between page loads in GetDetail.
        /// </summary>
        private readonly Random Random = new Random();

        public FrmBangladeshypCom(Account account, dynamic frmMenu)
        {
            InitializeComponent();

            Account = account;
            // A session file from an earlier run brings back its targets with their IsDone marks,
            // so GetDetail goes on with the rest instead of starting over.
            Session = File.Exists(SessionFile)
                ? JsonConvert.DeserializeObject<AppSession>(File.ReadAllText(SessionFile))
                : new AppSession(account.Code, account.Id.ToString(), new AppSettings());

            // Saves the session while a run goes on, so that a run cut off can be resumed.
            timerSaveSetting.Interval = 10000;
            // SynchronizingObject makes Elapsed run on the form's thread, so the periodic save
            // never runs at the same time as GetDetail's changes to the session.
            timerSaveSetting.SynchronizingObject = this;
            timerSaveSetting.Elapsed += (sender, e) => SaveSession(true);
        }

        // The saved session of the account, beside the host program.
        private string SessionFile => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sessions", Account.Code + "_" + Account.Id + ".json");

        /// <summary>
        /// The URL filter is applied before Starting so that even the first page load is filtered.
        /// </summary>
        public void Start()
        {
            InitFilterUrls();
            Starting();
        }

        /// <summary>
        /// Clears the counters and saves at once, leaving LastUpdate as it was.
        /// </summary>
        public void ResetCount()
        {
            Session.JmlInsert = 0;
            Session.JmlUpdate = 0;
            Session.JmlIgnored = 0;
            SaveSession(false);
        }

        /// <summary>
        /// updateTime is true only on timer ticks. The Sessions folder is created if it is missing,
        /// and the file is overwritten with indented JSON.
        /// </summary>
        private void SaveSession(bool updateTime)
        {
            if (updateTime) { Session.LastUpdate = DateTime.UtcNow; }
            Directory.CreateDirectory(Path.GetDirectoryName(SessionFile));
            File.WriteAllText(SessionFile, JsonConvert.SerializeObject(Session, Formatting.Indented));
        }

        // Reads the page of each target not yet done and keeps the leads found there.
        private async void GetDetail()
        {
            // The bar counts all targets but starts at those already done; for example, with 10
            // targets and 4 done it shows 4 of 10, and the loop visits only the other 6.
            Progres.Maximum = Session.Targets.Count;
            Progres.Value = Session.Targets.Count(t => t.IsDone);
            // The list of unfinished targets is fixed before the loop starts, so marking targets
            // done inside the loop does not change which ones are visited.
            foreach (var target in Session.Targets.Where(t => !t.IsDone).ToList())
            {
                if (!Session.IsProcessing) { break; }
                // The upper bound of Random.Next is exclusive, hence the + 1: with a minimum of 3
                // and a maximum of 5 the pause is 3, 4 or 5 seconds. IntervalDetailMin must not
                // exceed IntervalDetailMax + 1, or Random.Next throws.
                await Task.Delay(Random.Next(Session.Cfg.IntervalDetailMin, Session.Cfg.IntervalDetailMax + 1) * 1000);
                // The form may have closed during the pause; returning here skips DoneStop, whose
                // controls are gone, while OnFormClosed has already saved the session.
                if (IsDisposed) { return; }
                // Checked again because Stop may have been clicked during the pause; break still
                // leads to DoneStop.
                if (!Session.IsProcessing) { break; }

                Waiting.Visible = true;
                TimerWaiting.Start();
                try
                {
                    // A failed load, or a page with no h1 (see ReadLead), throws and ends up in
                    // the catch below.
                    var lead = ReadLead(await Browser.LoadUrl(target.Url), target.Url);
                    if (IsDisposed) { return; }
                    if (IsKept(lead))
                    {
                        Session.Results.Add(lead);
                        Result.Datas.Add(lead);
                    }
                }
                catch (Exception ex)
                {
                    if (IsDisposed) { return; }
                    // The failure is logged with its URL, and the target is still marked done
                    // below, so a failed page is not retried in a later run.
                    Session.Logs.Add(new Log { Time = DateTime.Now, Message = target.Url + " " + ex.Message });
                }
                // Reached on both the success and the failure path, so the indicator never stays
                // on.
                StopWaiting();

                target.IsDone = true;
                UpdateProgress();
            }
            // Reached both when every target is handled and after a stop breaks the loop.
            DoneStop();
        }

        // The lead of a page: its first h1, tel: link and address.
        private static Lead ReadLead(string html, string url)
        {
            // The page is parsed with AngleSharp, and each field comes from the first element that
            // matches its selector.
            var document = new HtmlParser().ParseDocument(html);
            var name = document.QuerySelector("h1");
            // A page without an h1 counts as holding no lead; GetDetail logs the exception.
            if (name == null) { throw new InvalidDataException("No lead on the page."); }
            // A missing phone or address becomes an empty string, so IsKept never calls StartsWith
            // on null.
            return new Lead
            {
                Name = name.TextContent.Trim(),
                Phone = document.QuerySelector("a[href^='tel:']")?.TextContent.Trim() ?? "",
                Address = document.QuerySelector("address")?.TextContent.Trim() ?? "",
                Url = url
            };
        }

        private bool IsKept(Lead lead)
        {
            // With IsSaveOnlyHasPhone set, a lead with an empty phone is dropped before any prefix
            // check.
            if (Session.Cfg.IsSaveOnlyHasPhone && lead.Phone.IsNullOrEmpty()) { return false; }
            // With no prefix filter set, every lead that gets this far is kept.
            if (Session.Cfg.FilterPhoneInitial.IsNullOrEmpty()) { return true; }
            // StringSplitOptions.None keeps empty pieces, and an empty piece keeps every phone
            // because StartsWith("") is true.
            var initials = Session.Cfg.FilterPhoneInitial.Split(new string[] { "솶" }, StringSplitOptions.None);
            // The comparison is ordinal; for example, with the prefixes 017 and 018 the phone
            // 01712 is kept and 01912 is dropped.
            return initials.Any(initial => lead.Phone.StartsWith(initial, StringComparison.Ordinal));
        }

        private void BtnProses_Click(object sender, EventArgs e)
        {
            if (Session.IsProcessing)
            {
                // The run ends after the page in hand, then calls DoneStop.
                Session.IsProcessing = false;
                // Disabled until DoneStop enables it again with the Start text, so no new run can
                // begin while the old loop is still waiting on a page.
                BtnProses.Enabled = false;
            }
            else
            {
                // Starting does nothing beyond hiding BtnContinue unless LastProcess matches.
                Starting();
            }
        }

        private void BtnOtherOptions_Click(object sender, EventArgs e)
        {
            // The dialog gets the session object itself; afterwards the session is saved and the
            // URL filter is applied again, so whatever settings it now holds take effect on later
            // page loads.
            using (var frm = new FrmBangladeshypComSetting(Session))
            {
                frm.ShowDialog();
            }
            SaveSession(false);
            InitFilterUrls();
        }

        private void BtnExportToExcel_Click(object sender, EventArgs e)
        {
            // The suggested file name is the session code.
            using (var dialog = new SaveFileDialog { Filter = "Excel|*.xlsx", FileName = Session.Code + ".xlsx" })
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // Session.Results is exported, which includes leads kept in earlier runs of
                    // this session, not just Result.Datas; overwriteFile replaces a file the user
                    // picked.
                    MiniExcel.SaveAs(dialog.FileName, Session.Results, overwriteFile: true);
                }
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // A run going on ends without touching the closed form; the session stays saved to resume.
            timerSaveSetting.Enabled = false;
            // The timers are stopped before the final save, so no tick writes the file after it.
            timerSaveToDb.Enabled = false;
            Session.IsProcessing = false;
            SaveSession(false);
            base.OnFormClosed(e);
        }

        private void Starting()
        {
            BtnContinue.Visible = false;
            // The run only proceeds when LastProcess equals GetConstant07; otherwise only
            // BtnContinue is hidden and every other control stays as it was.
            if (Session.LastProcess == GetConstant07())
            {
                Category.Enabled = false;
                LimitResults.Enabled = false;

                SaveToList.Enabled = false;
                BtnAddList.Enabled = false;
                BtnRefreshList.Enabled = false;

                BtnOtherOptions.Enabled = false;
                BtnActions.Enabled = false;

                Progres.Visible = true;
                BtnExportToExcel.Visible = false;

                // IsProcessing is the flag GetDetail checks before and after each pause.
                Session.IsProcessing = true;
                Session.IsStopScroll = true;

                // The same button now stops the run, as BtnProses_Click decides by IsProcessing.
                BtnProses.Text = CT.Current.Stop;
                BtnProses.Enabled = true;

                // From here on the session is saved every 10 seconds until DoneStop.
                timerSaveSetting.Enabled = true;
                timerSaveToDb.Enabled = true;

                // GetDetail is async void and returns to this method at its first await, so
                // Starting finishes while the run goes on.
                GetDetail();
            }
        }

        private void StopWaiting()
        {
            TimerWaiting.Stop();
            Waiting.Visible = false;
        }

        /// <summary>
        /// With FilterUrls empty, the browser filter is not touched at all.
        /// </summary>
        private void InitFilterUrls()
        {
            if (!Session.Cfg.FilterUrls.IsNullOrEmpty())
            {
                // The setting is split on the fixed separator from GetConstant09 and applied to
                // every kind of web resource.
                var filterUrls = Session.Cfg.FilterUrls.Split(GetConstant09(), StringSplitOptions.None);
                Browser.InitFilterUrl(filterUrls, CoreWebView2WebResourceContext.All);
            }
        }

        /// <summary>
        /// Reverses what Starting locked and makes the button start a run again.
        /// </summary>
        private void DoneStop()
        {
            Session.IsProcessing = false;
            Session.IsStopScroll = false;

            Category.Enabled = true;
            LimitResults.Enabled = true;

            SaveToList.Enabled = true;
            BtnAddList.Enabled = true;
            BtnRefreshList.Enabled = true;

            BtnOtherOptions.Enabled = true;
            BtnActions.Enabled = true;

            BtnProses.Text = CT.Current.Start;
            BtnProses.Enabled = true;

            Progres.Visible = false;

            // Export is offered only when this form holds kept leads.
            BtnExportToExcel.Visible = Result.Datas.Count > 0;

            // Stop throling
            timerSaveSetting.Enabled = false;
            timerSaveToDb.Enabled = false;

            // Agar tetap tersimpang
            Session.LastUpdate = DateTime.UtcNow;
            // LastUpdate was just set above, so SaveSession is told not to set it again.
            SaveSession(false);
        }

        private void UpdateProgress()
        {
            // Called once for each target handled, kept or failed, so the bar reaches its maximum
            // when the loop ends.
            Progres.Value += 1;
        }

        /// <summary>
        /// Fixed strings; of these, this form reads only GetConstant07, the LastProcess value
        /// Starting needs, and GetConstant09, the FilterUrls separator.
        /// </summary>
        public static string GetConstant01() => "b6a2ee7a9ac51ffca8aaea86adab15d2";

        public static string GetConstant02() => "gb6eeff28g0d64004dbe23788cd3f065";

        public static string GetConstant03() => "g4004aa40b941252e4165afgde1f9ee7";

        public static string GetConstant04() => "a329df47301818fc817663ae4ecbd370";

        public static string GetConstant05() => "fbd3fe949961847332e459decf34dc57";

        public static string GetConstant06() => "g667cff511e0e6e8f09a034gcebfcf9e";

        public static string GetConstant07() => "gc42f5b20501f274cffg3g778297b814";

        public static string GetConstant08() => "g8fa8cb2e1bgc807ca5ea2485650a6ee";

        public static string GetConstant09() => "ge20e1gf965eegc3cgggea6cd3aed679";

        public static string GetConstant10() => "gaebb862ggec98231a27362eb9ag1f39";

        public static string GetConstant11() => "g0e57a113bf6f7ef271c151g04ebaecd";

        public static string GetConstant12() => "deb6af123c9bc285c44367e8fc0bf29f";

        public static string GetConstant13() => "a3f9bcf4349f44134544f308fec8d2fc";

        public static string GetConstant14() => "e60b2681283ee1b4b132f21631c256ef";

        public static string GetConstant15() => "b7a35f8378d4181f8602e0496bdf4cf0";

        public static string GetConstant16() => "g67523e0c9ca50328f9953b732aafg48";

        public static string GetConstant17() => "bb2b44508113b18f7deeeb7e827e35b3";

        public static string GetConstant18() => "g3193gfd826010g8125028455d16ca0f";

        public static string GetConstant19() => "gcebe00cef2ba28eea2d3efbc29bd899";

        public static string GetConstant20() => "ggd422c372cb49d46gg4372abbefgaf6";

        public static string GetConstant21() => "gef31e22degaa316ee4eg3f8e3agf4f6";

        public static string GetConstant22() => "g0036e68ffg616fabd86608d0e0g1fc1";

        public static string GetConstant23() => "a85cde3ca39c7522667bf86068d542df";

        public static string GetConstant24() => "cb53d57ecff5675939dcf75940c18fae";

        public static string GetConstant25() => "g85afag3ec7f49a8e9a928691d67352f";

        public static string GetConstant26() => "g17751a41c2e86a8468e45e65745beae";

        public static string GetConstant27() => "g706d602f5624a46442ba962fde8d6a4";

        public static string GetConstant28() => "c0b8b84497a8b6fbba52b9d0e5a6c1bf";

        public static string GetConstant29() => "ae656988efc9530a19911da787ca1959";

        public static string GetConstant30() => "b37cd986f82275438a2761b41d25d3ef";

        public static string GetConstant31() => "g46243299f97dca41fg6773e99dc37b6";

        public static string GetConstant32() => "g5a7fc31730c39832a6gg5020e06c838";

        public static string GetConstant33() => "gg678fg38bbdf6b70c5gfcegd63f7497";

        public static string GetConstant34() => "g3cef329g7a9f71315cc2a775cfe6a44";

        public static string GetConstant35() => "g301eb4g444de048d0e3ea2df40e2e22";

        public static string GetConstant36() => "ge57c80dd1f3e0171207c8ff8271c445";

        public static string GetConstant37() => "ga4c710g96fgfd98109ec8fd7d2abd6g";

        public static string GetConstant38() => "ec57540fb3cfd6c8e8cbdd0c7a55bdd3";

        public static string GetConstant39() => "g0gd94g0ea1bg7efff40135f9665be08";

        public static string GetConstant40() => "b67645b8c10df26d9378acecd22ba013";

        public static string GetConstant41() => "gg7eadc4b08b75ad796b0af7c8db480d";

        public static string GetConstant42() => "g472ada7059afg6e2eg0e42299270c1b";

        public static string GetConstant43() => "f8cd76a4930cb79d2f3de7469d1a12d3";

        public static string GetConstant44() => "d35c1214a589d8f1996f1dc3966f787f";

        public static string GetConstant45() => "ed8d71eb25785d3026de97bf0bd78fe7";

        public static string GetConstant46() => "g56dc67e2c948684126a2fggg794376b";

        public static string GetConstant47() => "g677466bcge461gg249e3121b116af24";

        public static string GetConstant48() => "g60e66b93g21df3d207d9267gaedd39b";

        public static string GetConstant49() => "g7cg587cf73fe5a51gcec01b44de5fdg";

        public static string GetConstant50() => "g19515a0e155c107faff7d390f6961c1";

        public static string GetConstant51() => "g778613g71gagac18153g55df6fg95ea";

        public static string GetConstant52() => "a0627b0bc0aaf31a743ca7bef8bf2b09";

        public static string GetConstant53() => "pfc24abpa875311a45252fbaa7pd8954";

        public static string GetConstant54() => "p572e41bf8616e7a7fd64b76dcf523b6";

        public static string GetConstant55() => "p757d35759ccd7d6ff47b9cef04bbafb";

        public static string GetConstant56() => "p97cfa1apc4cb713ea7d3p2a3b18c01a";

        public static string GetConstant57() => "p9ebp1650af4f561p709212be6e48c7f";

        public static string GetConstant58() => "p229d3233bc2200eap9ac5p6f53b5ac0";

        public static string GetConstant59() => "pe9bd6b0b61cd96a76da3676c16029b1";

        public static string GetConstant60() => "p75ea3bpce08591c1f3b28cd9dcf28fc";

        public static string GetConstant61() => "pb0beb4d973f962098aad70e0aeec09e";

        public static string GetConstant62() => "a28071af5e2537f3be69886ac413a1eb";

        public static string GetConstant63() => "p0pe5deae16dd49b990da6599ffepd1c";

        public static string GetConstant64() => "p13b0feaaa0c4epdbbpcfc03p5d4c5dc";

        public static string GetConstant65() => "pbf8baff6a8c27b5bdcb33p0a69ae008";

        public static string GetConstant66() => "p7c874666fpebdeb836f453cdcec82c7";

        public static string GetConstant67() => "p1f2592a77e3b7c32b1b245121ad23d2";

        public static string GetConstant68() => "e965a033b04bd92af9ac5be6714281a8";

        public static string GetConstant69() => "fb1fe3a5afcd83782ca4addea4f95c72";

        public static string GetConstant70() => "p5599d9ac448c2d90da211dp8p02p9e5";

        public static string GetConstant71() => "d87d4cf169cbd940946b8680fdd67cf9";

        public static string GetConstant72() => "p89bc1c6f64a304ec57816c81a448a80";

        public static string GetConstant73() => "d2edde8c540cc1a441decec6df50dbcf";

        public static string GetConstant74() => "e0841687bb02e7d4a1e922878433b52f";

        public static string GetConstant75() => "p9df7e969416f6p5ba20b74c3f32a6p0";

        public static string GetConstant76() => "ab430fb258e173b8d4c476b13c47906f";

        public static string GetConstant77() => "d105eafac9cf006881fbb89cbc8db418";

        public static string GetConstant78() => "p7c250e1f098epcb96b3fd798de1aee3";

        public static string GetConstant79() => "e3c052f6c725a775719cb16974b4611e";

        public static string GetConstant80() => "p7p10c8bp2ccd872p22512754d92e249";

        public static string GetConstant81() => "pbf2f96636fbb2afd6fa24d92c964eba";

        public static string GetConstant82() => "d91dfc82f93a8651a2b2dfcedda0216e";

        public static string GetConstant83() => "f40219887de24ecb7b66ae3b7faa7238";

        public static string GetConstant84() => "p06207p3e4cp6bfp344b6192b7e79fdb";

        public static string GetConstant85() => "e2fde5204ca08f580f0d8e4ab14071e6";

        public static string GetConstant86() => "c75a707fe1f96867e0c27d9401cef173";

        public static string GetConstant87() => "e20216ec7757fb23dae74f334f4db9c2";

        public static string GetConstant88() => "pa3cdf1bcc1e811d0975ffpbded5f350";

        public static string GetConstant89() => "pccfd071p60c949e0pf5280a55719e9p";

        public static string GetConstant90() => "c89e360bab6fab8daa19d0ae8e469e81";

        public static string GetConstant91() => "a6dd0506dc127292599302db5209b80f";

        public static string GetConstant92() => "p5759bde18fp3b5ad7f774921f667ebd";

        public static string GetConstant93() => "pbf7713884b92ad87d93a04p10095pb3";

        public static string GetConstant94() => "p0d77fc7b74a059e59049bpa20665b5f";

        public static string GetConstant95() => "p45ab18bdp0150bpb35de8cpf9c2c893";

        public static string GetConstant96() => "fcb13e34197efed5eaf9ae51a86fb502";
    }
}
