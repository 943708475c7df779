/*
 * Hooks two points of each request. Once a handler is chosen, a Page handler gets
 * UpdateOuterPanels attached to PreRenderComplete. During an async postback, that method updates
 * every Conditional UpdatePanel enclosing either the panel that posted back or a panel already
 * marked for update. At request start, a delta request from the AJAX client gets its response
 * filter wrapped in RefreshFilter. RefreshFilter buffers the whole output, parses it into records,
 * and on Close trims panelsToRefreshIDs to panels that have their own updatePanel record.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;

/// <summary>
/// 讓 Mono 的 UpdatePanel 部分回應與 ASP.NET 相同 (web.config 的 httpModules 註冊)：
/// 1. Mono 只在外層沒有 UpdatePanel 時才送出更新的 UpdatePanel，外層不更新時內容便遺失：
///    更新的 UpdatePanel 的外層 UpdatePanel 也一併更新；
/// 2. Mono 把已更新的 UpdatePanel 之內的 UpdatePanel 也列入 panelsToRefreshIDs，瀏覽器便去找才剛產生、
///    頁面上還沒有的 UpdatePanel 而中止 (例如第一次開啟的對話方塊)：只保留回應中自己有內容的 UpdatePanel。
/// </summary>
public class UpdatePanelRefreshModule : IHttpModule
{
    /// <summary>
    /// Looked up once; the binding flags let it find the property whether it is public or not.
    /// </summary>
    private static readonly PropertyInfo RequiresUpdate = typeof(UpdatePanel).GetProperty("RequiresUpdate", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

    public void Init(HttpApplication application)
    {
        application.PreRequestHandlerExecute += (sender, e) =>
        {
            var page = ((HttpApplication)sender).Context.Handler as Page;
            if (page != null)
            {
                // PreRenderComplete follows PreRender, so Update calls made by page code by then
                // already show in RequiresUpdate.
                page.PreRenderComplete += UpdateOuterPanels;
            }
        };
        application.BeginRequest += (sender, e) =>
        {
            HttpContext context = ((HttpApplication)sender).Context;
            string ajax = context.Request.Headers["X-MicrosoftAjax"];
            // Only delta responses are filtered; full page loads pass through untouched.
            if (ajax != null && ajax.IndexOf("Delta=true", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                context.Response.Filter = new RefreshFilter(context.Response.Filter, context.Response.ContentEncoding);
            }
        };
    }

    public void Dispose()
    {
    }

    private static void UpdateOuterPanels(object sender, EventArgs e)
    {
        var page = (Page)sender;
        ScriptManager manager = ScriptManager.GetCurrent(page);
        if (manager == null || !manager.IsInAsyncPostBack)
        {
            return;
        }

        // "panelUniqueID|eventTarget": the UpdatePanel around the control that posted back
        string source = page.Request.Form[manager.UniqueID] ?? string.Empty;
        // Example: "Outer$Inner|Outer$Inner$Button1" gives refreshID "Outer$Inner". With no form
        // value, the empty string matches no panel.
        string refreshID = source.Split('|')[0];
        // The tree walk is collected in full before any panel is updated.
        foreach (UpdatePanel panel in FindPanels(page).ToList())
        {
            if (panel.UniqueID == refreshID || (bool)RequiresUpdate.GetValue(panel, null))
            {
                // Every ancestor is walked, not just the nearest, so all nesting levels refresh.
                // Always-mode outer panels are skipped because they already refresh on every async
                // postback.
                for (Control parent = panel.Parent; parent != null; parent = parent.Parent)
                {
                    var outer = parent as UpdatePanel;
                    if (outer != null && outer.UpdateMode == UpdatePanelUpdateMode.Conditional)
                    {
                        outer.Update();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Depth-first: a panel is yielded before the panels nested inside it.
    /// </summary>
    private static IEnumerable<UpdatePanel> FindPanels(Control control)
    {
        foreach (Control child in control.Controls)
        {
            if (child is UpdatePanel)
            {
                yield return (UpdatePanel)child;
            }
            foreach (UpdatePanel panel in FindPanels(child))
            {
                yield return panel;
            }
        }
    }

    /// <summary>
    /// 收集整個部分回應 ("length|type|id|content|" 的連續片段)，關閉時改寫 panelsToRefreshIDs 後送出。
    /// </summary>
    private class RefreshFilter : MemoryStream
    {
        private readonly Stream _output;
        private readonly Encoding _encoding;

        public RefreshFilter(Stream output, Encoding encoding)
        {
            _output = output;
            _encoding = encoding;
        }

        public override void Close()
        {
            // The whole buffered response is decoded with the response encoding, rewritten and
            // re-encoded. The wrapped stream receives nothing until this point.
            byte[] bytes = _encoding.GetBytes(Rewrite(_encoding.GetString(ToArray())));
            if (bytes.Length > 0) // empty when Mono wrote an error response past the filter
            {
                _output.Write(bytes, 0, bytes.Length);
            }
            // Closing the wrapped stream passes the close down the rest of the filter chain.
            _output.Close();
            base.Close();
        }

        /// <summary>
        /// Each record's length counts characters of content, so content may itself contain pipes.
        /// If any record fails to parse (a missing pipe, a non-numeric length, or no character
        /// after the content), the text is returned unchanged. Example: "3|updatePanel|P1|abc|"
        /// gives type updatePanel, id P1 and content abc, and the next record starts after the
        /// trailing pipe.
        /// </summary>
        private static string Rewrite(string text)
        {
            var parts = new List<string[]>();
            for (int i = 0; i < text.Length;)
            {
                int type = text.IndexOf('|', i);
                int id = type < 0 ? -1 : text.IndexOf('|', type + 1);
                int content = id < 0 ? -1 : text.IndexOf('|', id + 1);
                int length;
                if (content < 0 || !int.TryParse(text.Substring(i, type - i), out length) || content + 1 + length >= text.Length)
                {
                    return text;
                }
                parts.Add(new[] { text.Substring(type + 1, id - type - 1), text.Substring(id + 1, content - id - 1), text.Substring(content + 1, length) });
                i = content + 1 + length + 1;
            }

            // Ids of the panels that carry their own updatePanel record in this response.
            var rendered = new HashSet<string>(parts.Where(a => a[0] == "updatePanel").Select(a => a[1]));
            var result = new StringBuilder();
            foreach (string[] part in parts)
            {
                if (part[0] == "panelsToRefreshIDs")
                {
                    // Entries are compared after replacing $ with _. For example, "Outer$Inner" is
                    // kept only if an updatePanel record "Outer_Inner" exists, and an empty list
                    // stays empty.
                    part[2] = string.Join(",", part[2].Split(',').Where(a => rendered.Contains(a.Replace('$', '_'))));
                }
                // The length is recomputed because filtering can shorten the panelsToRefreshIDs
                // content; other records are written back unchanged.
                result.Append(part[2].Length).Append('|').Append(part[0]).Append('|').Append(part[1]).Append('|').Append(part[2]).Append('|');
            }
            return result.ToString();
        }
    }
}
