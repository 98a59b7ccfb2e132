// Stand-in for the host's WebView2 page loader, which does not run here: it reads a page's HTML
// itself (file: and http://localhost URLs) and refuses a URL that matches a blocked pattern.
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

public class AxBrowser : UserControl
{
    private readonly Label address = new Label { Dock = DockStyle.Top };
    private Regex[] filters = new Regex[0];

    public AxBrowser()
    {
        Controls.Add(address);
    }

    // Blocks the URLs that match a pattern, '*' standing for any run of characters.
    public void InitFilterUrl(string[] filterUrls, CoreWebView2WebResourceContext context)
    {
        filters = filterUrls.Select(f => new Regex("^" + Regex.Escape(f).Replace(@"\*", ".*") + "$", RegexOptions.IgnoreCase)).ToArray();
    }

    // Loads a page and returns its HTML.
    public async Task<string> LoadUrl(string url)
    {
        address.Text = url;
        if (filters.Any(f => f.IsMatch(url)))
        {
            throw new WebException("Blocked: " + url);
        }
        using (var client = new WebClient { Encoding = Encoding.UTF8 })
        {
            return await client.DownloadStringTaskAsync(url);
        }
    }
}
