/*
 * Each test takes a new browser from the shared ControlsExample fixture, so the whole class runs
 * against one served copy of the example page. A test loads the page, posts back or async-posts
 * back to one control, and checks the returned HTML or delta for the text that control writes.
 * Where the postback target is a generated name, the test reads it out of the rendered HTML with a
 * regex instead of hard-coding it.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace SyleZo.Tests.Examples
{
    /// <summary>Each control of the controls example as the page joins it, on one served copy of the example.</summary>
    public sealed class ControlsTests : IClassFixture<ControlsExample>
    {
        /// <summary>
        /// The fixture is created once for the class and disposed after its last test.
        /// </summary>
        private readonly ControlsExample _example;

        public ControlsTests(ControlsExample example)
        {
            _example = example;
        }

        [Fact]
        public void ClickingThePanelRaisesClickAndCommand()
        {
            var browser = _example.Browser();
            // Captures the first __doPostBack argument in ButtonPanel's onclick, whose quotes are
            // rendered as &#39;; [^&]+ stops at the closing quote. With no match the target is "",
            // and the Contains below fails.
            string target = Regex.Match(browser.Get(), "id=\"ButtonPanel\"[^>]* onclick=\"__doPostBack\\(&#39;([^&]+)&#39;").Groups[1].Value;
            Assert.Contains("Click, Command Greet panel", browser.PostBack("__EVENTTARGET", target));
        }

        [Fact]
        public void PageThreeShowsItems21To25()
        {
            var browser = _example.Browser();
            // Finds the pager link whose text is 3 and whose second __doPostBack argument is
            // empty.
            string target = Regex.Match(browser.Get(), "__doPostBack\\(&#39;([^&]+)&#39;,&#39;&#39;\\)\">3</a>").Groups[1].Value;
            string html = browser.PostBack("__EVENTTARGET", target);
            // Compared as a sequence, so the page must hold exactly these five item spans in this
            // order; one extra or missing item fails.
            Assert.Equal(new[] { "Item 21", "Item 22", "Item 23", "Item 24", "Item 25" }, Regex.Matches(html, "<span class=\"item\">([^<]*)</span>").Cast<Match>().Select(a => a.Groups[1].Value));
            Assert.Contains("SelectedPageChanging: page 3", html);
        }

        [Fact]
        public void RouteValuesSwitchTheHolderSources()
        {
            var browser = _example.Browser();
            Assert.Contains("FirstHolder is loaded", browser.Get());
            // A full postback of the FirstHolder button that redirects must load SecondHolder.
            Assert.Contains("SecondHolder is loaded", browser.PostBack("FirstHolder$c$RedirectSecond", "Redirect to SecondHolder"));
            // The async postback targets SecondHolder's update panel, and the returned delta must
            // hold FirstHolder's content and none of SecondHolder's.
            string delta = browser.AsyncPostBack("SecondHolder$su", "SecondHolder$c$ReloadFirst", "SecondHolder$c$ReloadFirst", "Reload to FirstHolder");
            Assert.Contains("FirstHolder is loaded", delta);
            Assert.DoesNotContain("SecondHolder is loaded", delta);
        }

        [Fact]
        public void ButtonClickCallsTheTargetsMethod()
        {
            var ui = _example.Browser();
            ui.Get();

            // A full postback with the button's name and caption as its value, as a browser
            // submits a clicked button.
            string page = ui.PostBack("CallButton", "Call DataBind");

            Assert.Contains("<span id=\"CallTarget\">DataBind called</span>", page);
        }

        [Fact]
        public void MenuItemRaisesCommandWithTheElementsValueThenHidesTheMenu()
        {
            var ui = _example.Browser();
            // The first page registers the menu for the hidden field and update panel with 'Fruit'
            // as its argument.
            Assert.Contains("contextMenu_load('ContextMenu1_HiddenField1','ContextMenu1_UpdatePanel1','Fruit','');", ui.Get());

            // Posts "Pear" in the menu's hidden field, as the client script would set it, so the
            // Eat command can read the element's value from that field.
            string delta = ui.AsyncPostBack("ContextMenu1$UpdatePanel1", "ContextMenu1$m$EatButton",
                "__EVENTTARGET", "ContextMenu1$m$EatButton", "ContextMenu1$HiddenField1", "Pear");

            Assert.Contains("<span id=\"ContextMenuLabel\">Eat Pear</span>", delta);
            Assert.Contains("contextMenu_hide();", delta);
        }

        [Fact]
        public void ViewStateStaysInTheServerCacheOverPostBacks()
        {
            var ui = _example.Browser();
            ui.Get();
            // Sets the text once; the next postback does not post the text box, so the label can
            // only show "kept" from saved state.
            ui.PostBack("CacheText", "kept", "CacheSetButton", "Set");

            string page = ui.PostBack("CachePostBackButton", "Post back");

            Assert.Contains("<span id=\"CacheLabel\">kept</span>", page);
            // An empty __VIEWSTATE together with a __VIEWSTATEGUID of 36 hex and hyphen characters
            // (a hyphenated GUID) shows that the state is held on the server under that key.
            Assert.Contains("name=\"__VIEWSTATE\" id=\"__VIEWSTATE\" value=\"\"", page);
            Assert.Matches("name=\"__VIEWSTATEGUID\" id=\"__VIEWSTATEGUID\" value=\"[0-9a-f-]{36}\"", page);
        }

        [Fact]
        public void TabsSwitchKeepTheFormAndClose()
        {
            var browser = _example.Browser();
            browser.Get();
            browser.AsyncPostBack("MultiTabFormPanel", "OpenFormA", "OpenFormA", "Open form A");
            // Opening form B while posting "Alice" into the name box of the form already open:
            // both tabs must then be listed, tab2 must have its link, and no selectedTab4 link may
            // appear.
            string both = browser.AsyncPostBack("MultiTabFormPanel", "OpenFormB", "OpenFormB", "Open form B", "MultiTabForm1$form2$NameBox", "Alice");
            Assert.Contains(">Form A</span>", both);
            Assert.Contains(">Form B</span>", both);
            Assert.Contains("MultiTabForm1_tab2_t_LinkButton2", both);
            Assert.DoesNotContain("MultiTabForm1_selectedTab4_t_LinkButton1", both);

            // Switching back to the first tab must show the name typed earlier and not the other
            // form's NoteBox.
            string first = browser.AsyncPostBack("MultiTabForm1$UpdatePanel2", "MultiTabForm1$tab2$t$LinkButton1", "__EVENTTARGET", "MultiTabForm1$tab2$t$LinkButton1");
            Assert.Contains("value=\"Alice\"", first);
            Assert.DoesNotContain("NoteBox", first);

            // The close link of the selected tab must raise FormClose for Form A, remove its tab,
            // and show the remaining form, which has the NoteBox.
            string closed = browser.AsyncPostBack("MultiTabForm1$UpdatePanel2", "MultiTabForm1$selectedTab2$t$LinkButton1", "__EVENTTARGET", "MultiTabForm1$selectedTab2$t$LinkButton1");
            Assert.Contains("FormClose: Form A", closed);
            Assert.DoesNotContain(">Form A</span>", closed);
            Assert.Contains("NoteBox", closed);
        }

        [Fact]
        public void CreateThenAddTwiceChangesTheValueAndASetNameIsUsedLater()
        {
            var browser = _example.Browser();
            browser.Get();
            // One postback runs the whole Flash client: a $Create followed by two Adds counts 1,
            // 2, 3, and an Add starting from Count 9 gives 10 with Big True.
            string page = browser.PostBack("FlashRun", "Run the Flash client");
            Assert.Contains("$Create: Count 1, Add: Count 2, Add: Count 3", page);
            Assert.Contains("Add from Count 9: Count 10, Big True", page);
        }
    }
}
