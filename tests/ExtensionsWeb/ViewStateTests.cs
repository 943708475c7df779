/*
 * Checks that properties marked ViewStateProperty keep their values across a postback, including a
 * private property declared on a base class of the control actually placed on the page.
 * ViewStatePage adds one GeneratedCounterControl. The test fetches the page, posts the returned
 * HTML back, and expects the load count and label from the first request to come back.
 */
using System;
using System.Web.UI;
using Xunit;

namespace SyleZo.Tests.ExtensionsWeb
{
    public class CounterControl : TextControl
    {
        [ViewStateProperty]
        private int Loads { get; set; }

        [ViewStateProperty("first")]
        public string Label { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Loads starts at 0 on the first request, so the first output shows 1. Once the
            // postback restores that 1, the output shows 2.
            Loads++;
            Text = "loads=" + Loads + ";label=" + Label + ";postback=" + IsPostBack;
            // Set after Text is built, so "kept" only shows in the next request's output, and only
            // if it went into view state and came back.
            Label = "kept";
        }
    }

    // As an ASP.*_ascx class derives from its code-behind: the base's private property still round-trips.
    public class GeneratedCounterControl : CounterControl
    {
    }

    public class ViewStatePage : FormPage
    {
        protected override void Build(Control form)
        {
            form.Controls.Add(new GeneratedCounterControl { ID = "Counter" });
        }
    }

    public class ViewStateTests
    {
        [Fact]
        public void ViewStatePropertiesComeBackOnPostBack()
        {
            string html = AspNetSite.Get("/ViewStatePage.aspx");
            Assert.Contains("[Counter:loads=1;label=first;postback=False]", html);

            // Posting the whole first response sends the view state it carries back to the server.
            html = AspNetSite.Post("/ViewStatePage.aspx", html);
            Assert.Contains("[Counter:loads=2;label=kept;postback=True]", html);
        }
    }
}
