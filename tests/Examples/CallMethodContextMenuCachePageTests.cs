using Xunit;

namespace SyleZo.Tests.Examples
{
    /// <summary>
    /// CallMethodAction + EventTrigger, ContextMenu and the CachePage adapters, as the controls example joins them.
    /// </summary>
    public sealed class CallMethodContextMenuCachePageTests : IClassFixture<ControlsExample>
    {
        private readonly ControlsExample _example;

        public CallMethodContextMenuCachePageTests(ControlsExample example)
        {
            _example = example;
        }

        [Fact]
        public void ButtonClickCallsTheTargetsMethod()
        {
            var ui = _example.Browser();
            ui.Get();

            string page = ui.PostBack("CallButton", "Call DataBind");

            Assert.Contains("<span id=\"CallTarget\">DataBind called</span>", page);
        }

        [Fact]
        public void MenuItemRaisesCommandWithTheElementsValueThenHidesTheMenu()
        {
            var ui = _example.Browser();
            Assert.Contains("contextMenu_load('ContextMenu1_HiddenField1','ContextMenu1_UpdatePanel1','Fruit','');", ui.Get());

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
            ui.PostBack("CacheText", "kept", "CacheSetButton", "Set");

            string page = ui.PostBack("CachePostBackButton", "Post back");

            Assert.Contains("<span id=\"CacheLabel\">kept</span>", page);
            Assert.Contains("name=\"__VIEWSTATE\" id=\"__VIEWSTATE\" value=\"\"", page);
            Assert.Matches("name=\"__VIEWSTATEGUID\" id=\"__VIEWSTATEGUID\" value=\"[0-9a-f-]{36}\"", page);
        }
    }
}
