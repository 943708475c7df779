using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace SyleZo.Tests.App
{
    /// <summary>
    /// A browser's requests to the UI site: the page, then UpdatePanel postbacks carrying its hidden fields.
    /// </summary>
    public sealed class UiClient
    {
        private readonly string _url;
        /// <summary>
        /// One WebClient keeps its headers between calls, so Get and PostBack remove the
        /// X-MicrosoftAjax header left by AsyncPostBack.
        /// </summary>
        private readonly WebClient _client = new WebClient { Encoding = Encoding.UTF8 };
        private readonly string _userAgent;
        /// <summary>
        /// This is null until the first Get and replaced on every full page.
        /// </summary>
        private Dictionary<string, string> _fields;

        /// <summary>userAgent: sent with every request (Mono's WebClient sends a set User-Agent once).</summary>
        public UiClient(string url, string userAgent = null)
        {
            _url = url;
            _userAgent = userAgent;
        }

        /// <summary>Copies build/site (or another built site under build/) to folder.</summary>
        public static void CopySite(string folder, string builtSite = "site")
        {
            string build = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "build", builtSite));
            foreach (string file in Directory.GetFiles(build, "*", SearchOption.AllDirectories))
            {
                string target = folder + file.Substring(build.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                // Copy does not overwrite, so the folder must not already hold these files.
                File.Copy(file, target);
                File.SetLastWriteTimeUtc(target, File.GetLastWriteTimeUtc(file));
            }
        }

        public string Get()
        {
            _client.Headers.Remove("X-MicrosoftAjax");
            _client.Headers[HttpRequestHeader.UserAgent] = _userAgent;
            return ReadFields(_client.DownloadString(_url));
        }

        /// <summary>A full postback of the page's form as the browser sends it; returns the new page.</summary>
        public string PostBack(params string[] values)
        {
            _client.Headers.Remove("X-MicrosoftAjax");
            return ReadFields(Upload(new NameValueCollection(), values));
        }

        private string ReadFields(string html)
        {
            // Only hidden inputs written with the attributes in the order type, name, id, value
            // are read.
            _fields = Regex.Matches(html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\"").Cast<Match>()
                .ToDictionary(a => a.Groups[1].Value, a => WebUtility.HtmlDecode(a.Groups[2].Value));
            return html;
        }

        /// <summary>An UpdatePanel postback as the browser sends it; returns the partial response.</summary>
        public string AsyncPostBack(string panel, string target, params string[] values)
        {
            _client.Headers["X-MicrosoftAjax"] = "Delta=true";
            // The "panel|target" value and __ASYNCPOST mark the request as an UpdatePanel postback
            // for that panel.
            string delta = Upload(new NameValueCollection { { "ToolkitScriptManager1", panel + "|" + target }, { "__ASYNCPOST", "true" } }, values);
            // The text boxes of the refreshed panels, as the browser posts them next time.
            foreach (Match text in Regex.Matches(delta, "<input type=\"text\" value=\"([^\"]*)\" name=\"([^\"]+)\""))
            {
                _fields[text.Groups[2].Value] = WebUtility.HtmlDecode(text.Groups[1].Value);
            }
            // Delta entries like "|hiddenField|__VIEWSTATE|value|" replace the page's fields and
            // are taken without HTML-decoding.
            foreach (Match hidden in Regex.Matches(delta, @"\|hiddenField\|([^|]+)\|([^|]*)\|"))
            {
                _fields[hidden.Groups[1].Value] = hidden.Groups[2].Value;
            }
            return delta;
        }

        // The page's hidden fields (but __EVENTTARGET) and the values, added to form and posted to the page.
        private string Upload(NameValueCollection form, string[] values)
        {
            // __EVENTTARGET is left out so an old target is not raised again; callers pass it in
            // values.
            foreach (var field in _fields.Where(a => a.Key != "__EVENTTARGET"))
            {
                form[field.Key] = field.Value;
            }
            // Values are name/value pairs set after the page fields, so they override them; an odd
            // count throws on the last name.
            for (int i = 0; i < values.Length; i += 2)
            {
                form[values[i]] = values[i + 1];
            }
            _client.Headers[HttpRequestHeader.UserAgent] = _userAgent;
            // The URL must end with '/' for "Default.aspx" to join onto it.
            return Encoding.UTF8.GetString(_client.UploadValues(_url + "Default.aspx", form));
        }
    }
}
