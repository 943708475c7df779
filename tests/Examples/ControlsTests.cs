using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace SyleZo.Tests.Examples
{
    /// <summary>Issue 13, jobs 1-3: ContainerButton, Pagination, HolderSource + RouteManager on the controls example.</summary>
    public class ControlsTests : IClassFixture<ControlsExample>
    {
        private readonly ControlsExample _example;

        public ControlsTests(ControlsExample example)
        {
            _example = example;
        }

        [Fact]
        public void ClickingThePanelRaisesClickAndCommand()
        {
            var browser = _example.Browser();
            string target = Regex.Match(browser.Get(), "id=\"ButtonPanel\"[^>]* onclick=\"__doPostBack\\(&#39;([^&]+)&#39;").Groups[1].Value;
            Assert.Contains("Click, Command Greet panel", browser.PostBack("__EVENTTARGET", target));
        }

        [Fact]
        public void PageThreeShowsItems21To25()
        {
            var browser = _example.Browser();
            string target = Regex.Match(browser.Get(), "__doPostBack\\(&#39;([^&]+)&#39;,&#39;&#39;\\)\">3</a>").Groups[1].Value;
            string html = browser.PostBack("__EVENTTARGET", target);
            Assert.Equal(new[] { "Item 21", "Item 22", "Item 23", "Item 24", "Item 25" }, Regex.Matches(html, "<span class=\"item\">([^<]*)</span>").Cast<Match>().Select(a => a.Groups[1].Value));
            Assert.Contains("SelectedPageChanging: page 3", html);
        }

        [Fact]
        public void RouteValuesSwitchTheHolderSources()
        {
            var browser = _example.Browser();
            Assert.Contains("FirstHolder is loaded", browser.Get());
            Assert.Contains("SecondHolder is loaded", browser.PostBack("FirstHolder$c$RedirectSecond", "Redirect to SecondHolder"));
            string delta = browser.AsyncPostBack("SecondHolder$su", "SecondHolder$c$ReloadFirst", "SecondHolder$c$ReloadFirst", "Reload to FirstHolder");
            Assert.Contains("FirstHolder is loaded", delta);
            Assert.DoesNotContain("SecondHolder is loaded", delta);
        }
    }
}
