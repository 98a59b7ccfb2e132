// Stand-in for the SunnyUI control library (namespace Sunny.UI), which no registry here serves:
// thin subclasses of the Windows Forms controls with the members the plug-in calls.
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UIButton : Button { }

    public class UISymbolButton : UIButton { }

    public class UITextBox : TextBox { }

    public class UILabel : Label { }

    public class UICheckBox : CheckBox { }

    public class UIComboBox : ComboBox { }

    public class UIComboTreeView : ComboBox { }

    public class UIProcessBar : ProgressBar { }

    public class UITabControl : TabControl { }

    public class UIProgressIndicator : ProgressBar
    {
        public UIProgressIndicator()
        {
            Style = ProgressBarStyle.Marquee;
        }
    }

    // A dialog that its OK button closes.
    public class UIEditForm : Form
    {
        public UIEditForm()
        {
            var btnOK = new Button { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(btnOK);
            AcceptButton = btnOK;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
