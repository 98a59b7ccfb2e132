using System;
using System.Drawing;
using System.Windows.Forms;
using Sunny.UI;

namespace Obsalin
{
    partial class FrmBangladeshypCom
    {
        private void InitializeComponent()
        {
            this.Category = new UIComboBox();
            this.LimitResults = new UITextBox();
            this.SaveToList = new UIComboTreeView();
            this.BtnAddList = new UISymbolButton();
            this.BtnRefreshList = new UISymbolButton();
            this.BtnProses = new UIButton();
            this.BtnContinue = new UIButton();
            this.BtnOtherOptions = new UIButton();
            this.BtnActions = new UIButton();
            this.Progres = new UIProcessBar();
            this.Waiting = new UIProgressIndicator();
            this.BtnExportToExcel = new UIButton();
            this.Result = new AxScrape();
            this.Browser = new AxBrowser();
            this.TimerWaiting = new Timer();
            this.SuspendLayout();
            this.Category.Location = new Point(10, 10);
            this.Category.Name = "Category";
            this.Category.Size = new Size(160, 25);
            this.LimitResults.Location = new Point(180, 10);
            this.LimitResults.Name = "LimitResults";
            this.LimitResults.Size = new Size(60, 25);
            this.SaveToList.Location = new Point(250, 10);
            this.SaveToList.Name = "SaveToList";
            this.SaveToList.Size = new Size(160, 25);
            this.BtnAddList.Location = new Point(415, 10);
            this.BtnAddList.Name = "BtnAddList";
            this.BtnAddList.Size = new Size(60, 25);
            this.BtnAddList.Text = "Add";
            this.BtnRefreshList.Location = new Point(480, 10);
            this.BtnRefreshList.Name = "BtnRefreshList";
            this.BtnRefreshList.Size = new Size(80, 25);
            this.BtnRefreshList.Text = "Refresh";
            this.BtnProses.Location = new Point(570, 10);
            this.BtnProses.Name = "BtnProses";
            this.BtnProses.Size = new Size(90, 25);
            this.BtnProses.Text = "Start";
            this.BtnProses.Click += new EventHandler(this.BtnProses_Click);
            this.BtnContinue.Location = new Point(670, 10);
            this.BtnContinue.Name = "BtnContinue";
            this.BtnContinue.Size = new Size(90, 25);
            this.BtnContinue.Text = "Continue";
            this.BtnContinue.Visible = false;
            this.BtnOtherOptions.Location = new Point(770, 10);
            this.BtnOtherOptions.Name = "BtnOtherOptions";
            this.BtnOtherOptions.Size = new Size(110, 25);
            this.BtnOtherOptions.Text = "Other options";
            this.BtnOtherOptions.Click += new EventHandler(this.BtnOtherOptions_Click);
            this.BtnActions.Location = new Point(890, 10);
            this.BtnActions.Name = "BtnActions";
            this.BtnActions.Size = new Size(80, 25);
            this.BtnActions.Text = "Actions";
            this.Progres.Location = new Point(10, 45);
            this.Progres.Name = "Progres";
            this.Progres.Size = new Size(400, 25);
            this.Progres.Visible = false;
            this.Waiting.Location = new Point(420, 45);
            this.Waiting.Name = "Waiting";
            this.Waiting.Size = new Size(100, 25);
            this.Waiting.Visible = false;
            this.BtnExportToExcel.Location = new Point(830, 45);
            this.BtnExportToExcel.Name = "BtnExportToExcel";
            this.BtnExportToExcel.Size = new Size(140, 25);
            this.BtnExportToExcel.Text = "Export to Excel";
            this.BtnExportToExcel.Visible = false;
            this.BtnExportToExcel.Click += new EventHandler(this.BtnExportToExcel_Click);
            this.Result.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.Result.Location = new Point(10, 80);
            this.Result.Name = "Result";
            this.Result.Size = new Size(960, 330);
            this.Browser.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.Browser.Location = new Point(10, 420);
            this.Browser.Name = "Browser";
            this.Browser.Size = new Size(960, 200);
            this.ClientSize = new Size(980, 630);
            this.Controls.Add(this.Category);
            this.Controls.Add(this.LimitResults);
            this.Controls.Add(this.SaveToList);
            this.Controls.Add(this.BtnAddList);
            this.Controls.Add(this.BtnRefreshList);
            this.Controls.Add(this.BtnProses);
            this.Controls.Add(this.BtnContinue);
            this.Controls.Add(this.BtnOtherOptions);
            this.Controls.Add(this.BtnActions);
            this.Controls.Add(this.Progres);
            this.Controls.Add(this.Waiting);
            this.Controls.Add(this.BtnExportToExcel);
            this.Controls.Add(this.Result);
            this.Controls.Add(this.Browser);
            this.Name = "FrmBangladeshypCom";
            this.Text = "Bangladeshyp.com";
            this.ResumeLayout(false);
        }
    }
}
