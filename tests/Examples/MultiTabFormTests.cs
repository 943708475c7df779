using Xunit;

namespace SyleZo.Tests.Examples
{
    public class MultiTabFormTests : IClassFixture<ControlsExample>
    {
        private readonly ControlsExample _example;

        public MultiTabFormTests(ControlsExample example)
        {
            _example = example;
        }

        [Fact]
        public void TabsSwitchKeepTheFormAndClose()
        {
            var browser = _example.Browser();
            browser.Get();
            browser.AsyncPostBack("MultiTabFormPanel", "OpenFormA", "OpenFormA", "Open form A");
            string both = browser.AsyncPostBack("MultiTabFormPanel", "OpenFormB", "OpenFormB", "Open form B", "MultiTabForm1$form2$NameBox", "Alice");
            Assert.Contains(">Form A</span>", both);
            Assert.Contains(">Form B</span>", both);
            Assert.Contains("MultiTabForm1_tab2_t_LinkButton2", both);
            Assert.DoesNotContain("MultiTabForm1_selectedTab4_t_LinkButton1", both);

            string first = browser.AsyncPostBack("MultiTabForm1$UpdatePanel2", "MultiTabForm1$tab2$t$LinkButton1", "__EVENTTARGET", "MultiTabForm1$tab2$t$LinkButton1");
            Assert.Contains("value=\"Alice\"", first);
            Assert.DoesNotContain("NoteBox", first);

            string closed = browser.AsyncPostBack("MultiTabForm1$UpdatePanel2", "MultiTabForm1$selectedTab2$t$LinkButton1", "__EVENTTARGET", "MultiTabForm1$selectedTab2$t$LinkButton1");
            Assert.Contains("FormClose: Form A", closed);
            Assert.DoesNotContain(">Form A</span>", closed);
            Assert.Contains("NoteBox", closed);
        }
    }
}
