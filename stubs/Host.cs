// Stand-ins for the host program that loads the plug-in (not rebuilt here): the plug-in interface,
// the account, the window frames, the UI texts and the helpers the plug-in calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

public interface IPlugin2
{
    string Name();

    FrmTemplate PluginForm();

    Task Start();

    void Stop();

    void ResetCount();
}

public class Account
{
    public string Code { get; set; }

    public int Id { get; set; }
}

// A plain window that holds a plug-in's form.
public class FrmTemplate : Form
{
    public FrmTemplate(Account account, dynamic frmMenu, Form plugin)
    {
        Text = account.Code;
        Size = new Size(1000, 700);
        plugin.TopLevel = false;
        plugin.FormBorderStyle = FormBorderStyle.None;
        plugin.Dock = DockStyle.Fill;
        Controls.Add(plugin);
        plugin.Show();
    }
}

public class FrmWithCallBack : Form { }

public static class App
{
    public static List<Form> TranslateForms { get; } = new List<Form>();

    public static void Debug(string message, string tag)
    {
        Console.Error.WriteLine(tag + ": " + message);
    }
}

// The host's UI texts, in English.
public class CT
{
    public static CT Current { get; } = new CT();

    public string Start => "Start";
    public string Stop => "Stop";
    public string Options => "Options";
    public string Filters => "Filters";
    public string Login => "Login";
    public string Username => "Username";
    public string Password => "Password";
    public string IsSaveOnlyHasPhone => "Save only leads with a phone";
    public string Interval => "Interval";
    public string GetList => "Get list";
    public string NextPage => "Next page";
    public string GetDetail => "Get detail";
    public string Seconds => "seconds";
    public string FilterBlockedUrls => "Blocked URLs";
    public string ResetDefault => "Reset default";
    public string PhoneInitial => "Phone initials";
}

public static class StringHelper
{
    // The text between the first start marker and the end marker after it, else "".
    public static string GetBetween(string text, string start, string end)
    {
        int from = text.IndexOf(start, StringComparison.Ordinal);
        if (from < 0) { return ""; }
        from += start.Length;
        int to = text.IndexOf(end, from, StringComparison.Ordinal);
        return to < 0 ? "" : text.Substring(from, to - from);
    }
}

public static class RsaExtensions
{
    // Decrypts base64 text with the RSA private key given as XML.
    public static string DecryptRSA(this string text, string key)
    {
        using (var rsa = new RSACryptoServiceProvider())
        {
            rsa.FromXmlString(key);
            return Encoding.UTF8.GetString(rsa.Decrypt(Convert.FromBase64String(text), false));
        }
    }
}
