/*
 * Builds the desktop window for the given URL. A fill-docked WebBrowser navigates to it. If
 * creating or navigating the browser throws, a fill-docked label showing the URL text takes its
 * place.
 */
using System;
using System.Windows.Forms;

namespace SyleZo
{
    /// <summary>
    /// SyleZo 主視窗：以 WebBrowser 顯示介面 (Mono 下保持空白，請以瀏覽器開啟印出的網址)。
    /// </summary>
    public class MainForm : Form
    {
        public MainForm(string url)
        {
            this.Text = "IIS SyleZo";
            this.Width = 900;
            this.Height = 640;

            try
            {
                var browser = new WebBrowser { Dock = DockStyle.Fill, ScriptErrorsSuppressed = true };
                this.Controls.Add(browser);
                browser.Navigate(url);
            }
            catch (Exception)
            {
                this.Controls.Add(new Label { Dock = DockStyle.Fill, Text = url });
            }
        }
    }
}
