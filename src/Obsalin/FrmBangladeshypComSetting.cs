/*
 * A settings dialog that edits the AppSettings held by an AppSession. SetCfg fills the controls
 * from a settings object, and each control's change handler writes its value straight back into
 * Session.Cfg, so there is no separate save step. Load fills the controls first and only then sets
 * SdhInit, so the phone-initial preview is not rebuilt while SetCfg is filling the controls during
 * startup. After that, changes to the phone format or the initials call SetFilterPhoneInitial,
 * which saves the initials and redraws the preview label.
 */
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Obsalin
{
    public partial class FrmBangladeshypComSetting : UIEditForm
    {
        private AppSession Session;
        /// <summary>
        /// Stays false until Load has run SetCfg, which keeps the two phone handlers from calling
        /// SetFilterPhoneInitial while the controls are first being filled.
        /// </summary>
        private bool SdhInit = false;

        private System.ComponentModel.IContainer components = null;
        private UITabControl Tab1;
        private TabPage TabOptions;
        private TabPage TabFilters;
        private UITextBox FilterUrls;
        private UILabel LblFilterUrls;
        private UILabel LblSecond1;
        private UITextBox IntervalListMin;
        private UILabel LblIntervalList;
        private UILabel uiLabel11;
        private UITextBox IntervalListMax;
        private UILabel uiLabel7;
        private UITextBox IntervalNextPageMax;
        private UILabel LblSecond2;
        private UITextBox IntervalNextPageMin;
        private UILabel LblIntervalNextPage;
        private UILabel uiLabel1;
        private UITextBox IntervalDetailMax;
        private UILabel LblSecond3;
        private UITextBox IntervalDetailMin;
        private UILabel LblIntervalDetail;
        private UISymbolButton BtnReset;
        private UITextBox Password;
        private UILabel LblPassword;
        private UITextBox Username;
        private UILabel LblUsername;
        private UILabel LblLogin;
        private UILabel LblInterval;
        private UILabel LblOptions;
        private UICheckBox IsSaveOnlyHasPhone;
        private UILabel FilterPhoneInitialInfo;
        private UITextBox FilterPhoneInitial;
        private UILabel LblPhoneFormat;
        private UILabel LblFilterPhoneInitial;
        private UIComboBox PhoneFormat;

        public FrmBangladeshypComSetting(AppSession session)
        {
            InitializeComponent();

            Session = session;

            // Gives the tab pages the form's own background colour.
            TabOptions.BackColor = BackColor;
            TabFilters.BackColor = BackColor;

            //翻译
            App.TranslateForms.Add(this);
            TranslateForm();
        }

        private void PhoneFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This is stored even while SdhInit is false, so the format that SetCfg selects during
            // Load is written back to Session.Cfg.
            Session.Cfg.PhoneFormat = PhoneFormat.Text;

            if (SdhInit) { SetFilterPhoneInitial(); }
        }

        private void FrmBangladeshypComSetting_Load(object sender, EventArgs e)
        {
            SetCfg(Session.Cfg);
            SdhInit = true;
            // This builds the preview once by hand, because the change events raised inside SetCfg
            // skipped it.
            SetFilterPhoneInitial();
        }

        private void BtnReset_Click(object sender, EventArgs e)
        {
            // A new AppSettings holds the default values. Only the controls are filled here, so
            // the defaults reach Session.Cfg only through the controls' change handlers.
            AppSettings cfg = new AppSettings();
            SetCfg(cfg);
        }

        private void IsSaveOnlyHasPhone_CheckedChanged(object sender, EventArgs e)
        {
            Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
        }

        private void Username_TextChanged(object sender, EventArgs e)
        {
            Session.Cfg.Username = Username.Text;
        }

        // A box that does not hold a whole number leaves its setting as it was.
        private void Interval_TextChanged(object sender, EventArgs e)
        {
            // All six boxes are parsed whichever one raised the event, so one handler can serve
            // every interval box. Any change copies every box that holds a valid number back into
            // Session.Cfg.
            int value;
            if (int.TryParse(IntervalListMin.Text, out value)) { Session.Cfg.IntervalListMin = value; }
            if (int.TryParse(IntervalListMax.Text, out value)) { Session.Cfg.IntervalListMax = value; }
            if (int.TryParse(IntervalNextPageMin.Text, out value)) { Session.Cfg.IntervalNextPageMin = value; }
            if (int.TryParse(IntervalNextPageMax.Text, out value)) { Session.Cfg.IntervalNextPageMax = value; }
            if (int.TryParse(IntervalDetailMin.Text, out value)) { Session.Cfg.IntervalDetailMin = value; }
            if (int.TryParse(IntervalDetailMax.Text, out value)) { Session.Cfg.IntervalDetailMax = value; }
        }

        private void FilterUrls_TextChanged(object sender, EventArgs e)
        {
            Session.Cfg.FilterUrls = FilterUrls.Text;
        }

        private void FilterPhoneInitial_TextChanged(object sender, EventArgs e)
        {
            if (SdhInit) { SetFilterPhoneInitial(); }
        }

        public void SetCfg(AppSettings cfg)
        {
            Username.Text = cfg.Username;
            // The password box is cleared first, so an empty stored password does not leave the
            // previous text behind.
            Password.Text = "";
            FilterPhoneInitial.Text = cfg.FilterPhoneInitial;
            // The stored format is matched against the list items by exact text.
            PhoneFormat.SelectedIndex = PhoneFormat.FindStringExact(cfg.PhoneFormat);
            // The stored password is kept encrypted and is decrypted only for display.
            if (!string.IsNullOrEmpty(cfg.Password)) { Password.Text = cfg.Password.DecryptRSA(""); }
            IsSaveOnlyHasPhone.Checked = cfg.IsSaveOnlyHasPhone;
            IntervalListMin.Text = cfg.IntervalListMin.ToString();
            IntervalListMax.Text = cfg.IntervalListMax.ToString();
            IntervalNextPageMin.Text = cfg.IntervalNextPageMin.ToString();
            IntervalNextPageMax.Text = cfg.IntervalNextPageMax.ToString();
            IntervalDetailMin.Text = cfg.IntervalDetailMin.ToString();
            IntervalDetailMax.Text = cfg.IntervalDetailMax.ToString();
            FilterUrls.Text = cfg.FilterUrls;
        }

        ///<summary>
        ///翻译窗口上的文本
        ///</summary>
        public void TranslateForm()
        {
            // Several captions, including the window title, come from the translation object
            // returned by CT.Current.
            var cu = CT.Current; this.Text = cu.Options;

            TabOptions.Text = cu.Options;
            TabFilters.Text = cu.Filters;
            LblLogin.Text = cu.Login;
            LblUsername.Text = cu.Username;
            LblPassword.Text = cu.Password;
            LblOptions.Text = cu.Options;
            IsSaveOnlyHasPhone.Text = cu.IsSaveOnlyHasPhone;
            LblInterval.Text = cu.Interval;
            LblIntervalList.Text = cu.GetList;
            LblIntervalNextPage.Text = cu.NextPage;
            LblIntervalDetail.Text = cu.GetDetail;
            LblSecond1.Text = cu.Seconds;
            LblSecond2.Text = cu.Seconds;
            LblSecond3.Text = cu.Seconds;
            LblFilterUrls.Text = cu.FilterBlockedUrls;
            BtnReset.Text = cu.ResetDefault;
        }

        public void SetFilterPhoneInitial()
        {
            // Stays empty unless both the phone format and the initials are non-empty, or if an
            // exception is thrown. The label then shows only the explanatory text.
            string text = "";
            try
            {

                // Assigning the cleaned text back updates the box itself before the value is
                // saved.
                FilterPhoneInitial.Text = FilterPhoneInitial.Text.Replace("솶", "");

                Session.Cfg.FilterPhoneInitial = FilterPhoneInitial.Text;

                string format;
                if (!string.IsNullOrEmpty(PhoneFormat.Text) &&
                    !string.IsNullOrEmpty(FilterPhoneInitial.Text))
                {
                    // The part of the selected format between the two marker strings becomes the
                    // prefix for every initial.
                    format = StringHelper.GetBetween(PhoneFormat.Text, "í", "퓼");
                    if (!string.IsNullOrEmpty(FilterPhoneInitial.Text))
                    {
                        var initials = FilterPhoneInitial.Text.Split(new string[] { "솶" }, StringSplitOptions.None);

                        var formattedInitials = new List<string>();
                        foreach (var initial in initials)
                        {
                            // Each piece of the initials becomes prefix, initial and a fixed
                            // suffix, and the pieces are then joined with a fixed separator.
                            formattedInitials.Add(format + initial + "식식");
                        }
                        text = string.Join("㸰㸴", formattedInitials);
                    }
                }

            }
            catch (Exception ex)
            {
                // Any failure is only logged. The method then goes on to set the label with
                // whatever text holds.
                App.Debug("" + ex.Message, "嘶嘁嘁嘜嘁");
            }

            // The label is updated on every call, success or failure, with the preview followed by
            // the translated phone-initial help text.
            FilterPhoneInitialInfo.Text = text + Environment.NewLine + CT.Current.PhoneInitial;
        }

        protected override void Dispose(bool disposing)
        {
            // Frees the designer's component container, if one was created, and then lets the base
            // form clean up.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
