/*
 * PluralHolderPage places a PluralHolder whose LoadCount is 2 and whose template holds one text
 * box, next to Add and Clear buttons that call Items.AddItem and Items.Clear. The test posts back
 * through AspNetSite.Post and, after each response, reads the item text boxes in page order by
 * their Holder$PIt_n$Value names. It checks that typed values and added items survive postbacks,
 * and that a cleared holder stays empty.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Web.UI.WebControls;
using Extensions.Web.UI.WebControls;
using Xunit;

namespace SyleZo.Tests.ExtensionsWeb
{
    public class TestPluralHolder : PluralHolder
    {
    }

    public class TextBoxTemplate : ITemplate
    {
        public void InstantiateIn(Control container)
        {
            // The ID "Value" gives posted names like "Holder$PIt_1$Value".
            container.Controls.Add(new TextBox { ID = "Value" });
        }
    }

    public class PluralHolderPage : FormPage
    {
        protected override void Build(Control form)
        {
            // LoadCount 2 gives items 1 and 2 on the first GET.
            var holder = new TestPluralHolder { ID = "Holder", LoadCount = 2, HolderTemplate = new TextBoxTemplate() };
            var add = new Button { ID = "Add" };
            add.Click += (s, e) => holder.Items.AddItem();
            var clear = new Button { ID = "Clear" };
            clear.Click += (s, e) => holder.Items.Clear();
            form.Controls.Add(holder);
            form.Controls.Add(add);
            form.Controls.Add(clear);
        }
    }

    public class PluralHolderTests
    {
        private static string[] Items(string html)
        {
            // Each item becomes "n=value", e.g. Holder$PIt_1$Value with value "one" gives "1=one";
            // a box without a value attribute gives "1=".
            return Regex.Matches(html, "<input[^>]*name=\"Holder\\$PIt_\\d+\\$Value\"[^>]*>").Cast<Match>()
                .Select(m => Regex.Match(m.Value, "PIt_(\\d+)").Groups[1].Value + "=" + Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value).ToArray();
        }

        [Fact]
        public void AddKeepsItemsAcrossPostBacksAndClearEmptiesIt()
        {
            string html = AspNetSite.Get("/PluralHolderPage.aspx");
            Assert.Equal(new[] { "1=", "2=" }, Items(html));

            // Typing "one" into item 1 and clicking Add must keep that value and append item 3.
            html = AspNetSite.Post("/PluralHolderPage.aspx", html, "Holder$PIt_1$Value", "one", "Add", "Add");
            Assert.Equal(new[] { "1=one", "2=", "3=" }, Items(html));

            // A postback with no button click keeps the new item and takes the value typed into
            // it.
            html = AspNetSite.Post("/PluralHolderPage.aspx", html, "Holder$PIt_3$Value", "three");
            Assert.Equal(new[] { "1=one", "2=", "3=three" }, Items(html));

            html = AspNetSite.Post("/PluralHolderPage.aspx", html, "Clear", "Clear");
            Assert.Empty(Items(html));
            // A plain postback after Clear must not refill the holder to LoadCount.
            html = AspNetSite.Post("/PluralHolderPage.aspx", html);
            Assert.Empty(Items(html));
        }
    }
}
