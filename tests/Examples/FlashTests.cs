using Xunit;

namespace SyleZo.Tests.Examples
{
    /// <summary>
    /// The example's Flash section: its button plays the Flash client of FlashCounter.ascx through Flash.Web.UI.FlashService.
    /// </summary>
    public sealed class FlashTests : IClassFixture<ControlsExample>
    {
        private readonly ControlsExample _example;

        public FlashTests(ControlsExample example)
        {
            _example = example;
        }

        [Fact]
        public void CreateThenAddTwiceChangesTheValueAndAnUnsetNameIsRefused()
        {
            var browser = _example.Browser();
            browser.Get();
            string page = browser.PostBack("FlashRun", "Run the Flash client");
            Assert.Contains("$Create: Count 1, Add: Count 2, Add: Count 3", page);
            Assert.Contains("Add from Count 9: FlashValueException: FlashValue 'Big' not from control creating.", page);
        }
    }
}
