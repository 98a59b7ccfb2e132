// The start: does the host program's part for the plug-in, and no more.
using System;
using System.Windows.Forms;
using Obsalin;

namespace Example
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            var plugin = new AppPlugin(new Account { Code = "example", Id = 1 }, null);
            var form = plugin.PluginForm();
            form.Shown += async (sender, e) => await plugin.Start();
            form.FormClosing += (sender, e) => plugin.Stop();
            Application.Run(form);
        }
    }
}
