/*
 * Pages whose views bind controls to a "ViewModel" child control through PropertyBinding and
 * EventBinding, and FreeDataSource controls fed through ExecuteSelected. The tests request the
 * pages through AspNetSite and read control values out of the HTML with Value, or read the
 * "[View:...]" text that GreeterView writes at PreRender from data source selects. CheckPage adds
 * its check box at Load, after the page's first post-data pass. The last test calls a converter
 * and a private configuration method directly, outside any request.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Web.UI.WebControls;
using Extensions.Web.UI.WebControls;
using Xunit;

namespace SyleZo.Tests.ExtensionsWeb
{
    public class GreeterViewModel : Extensions.Web.UI.UserControl
    {
        public string Name { get; set; }
        public string Greeting { get; set; }
        public Site NoSite { get; set; }
        /// <summary>
        /// Groups[1][0] is Site "d", which the Group label's path reaches through two indexers.
        /// </summary>
        public List<List<Site>> Groups { get; } = new List<List<Site>> { new List<Site>(), new List<Site> { new Site("d", 4) } };

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Name is only set on the first GET; on a postback it comes from the posted text box
            // through the binding.
            if (!IsPostBack)
                Name = "Ann";
        }

        public void Greet(object sender, EventArgs e)
        {
            // Greet reads Name before uppercasing it, so a posted "Bob" gives "Hello Bob" and then
            // "BOB".
            Greeting = "Hello " + Name;
            Name = Name.ToUpper();
        }

        public IEnumerable<object> GetSites()
        {
            // Deliberately unsorted: the grid shows b, a, c, and sorting by Port DESC gives c(3),
            // b(2), a(1).
            return new[] { new Site("b", 2), new Site("a", 1), new Site("c", 3) };
        }
    }

    public class Site
    {
        public Site(string name, int port) { Name = name; Port = port; }
        public string Name { get; set; }
        public int Port { get; set; }
    }

    public class TestDataSource : FreeDataSource
    {
    }

    /// <summary>A view as the generated classes build it: controls bound to the "ViewModel" control by expressions.</summary>
    public class GreeterView : TextControl
    {
        public TestDataSource Source;
        public TestDataSource Table;
        public TestDataSource Empty;

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            var name = new TextBox { ID = "Name" };
            var greeting = new Label { ID = "Greeting" };
            var go = new Button { ID = "Go" };
            Source = new TestDataSource { ID = "Source" };
            var grid = new GridView { ID = "Grid", DataSourceID = "Source" };
            var group = new Label { ID = "Group" };
            Table = new TestDataSource { ID = "Table" };
            // CacheData is on, but no ExecuteSelected handler is attached, so its select gets null
            // data.
            Empty = new TestDataSource { ID = "Empty", CacheData = true };
            var noSite = new Label { ID = "NoSite" };
            // Table's handler returns a DataView of rows b, a, c; sorting by Name DESC gives c, b,
            // a.
            Table.ExecuteSelected += view =>
            {
                var table = new DataTable();
                table.Columns.Add("Name");
                foreach (string row in new[] { "b", "a", "c" })
                    table.Rows.Add(row);
                return table.DefaultView;
            };
            this.PropertyBinding(group, typeof(Label), "Text", "Groups[1][0].Name");
            this.PropertyBinding(name, typeof(TextBox), "Text", "Name");
            this.PropertyBinding(greeting, typeof(Label), "Text", "Greeting");
            // NoSite is never set, so this path meets null and the label must render empty.
            this.PropertyBinding(noSite, typeof(Label), "Text", "NoSite.Name");
            // Event bindings name methods of the ViewModel: the button's Click runs Greet, and
            // Source's ExecuteSelected runs GetSites.
            this.EventBinding(go, typeof(Button), "Click", "Greet");
            this.EventBinding(Source, typeof(TestDataSource), "ExecuteSelected", "GetSites");
            foreach (Control control in new Control[] { new GreeterViewModel { ID = "ViewModel" }, name, greeting, go, Source, grid, group, Table, Empty, noSite })
                Controls.Add(control);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // AutoSort orders the selected data by the sort expression's property
            ((IDataSource)Source).GetView("").Select(new DataSourceSelectArguments("Port DESC"),
                data => Text = "sorted=" + string.Join(",", data.Cast<Site>().Select(a => a.Name)) + ";rows=" + Source.GetTotalRowCount(null));
            // and a table view's rows by the column
            ((IDataSource)Table).GetView("").Select(new DataSourceSelectArguments("Name DESC"),
                data => Text += ";table=" + string.Join(",", data.Cast<DataRowView>().Select(a => a["Name"])));
            // a cached source with no select handler has no data to cache
            ((IDataSource)Empty).GetView("").Select(DataSourceSelectArguments.Empty, data => Text += ";empty=" + (data == null));
        }
    }

    public class ViewModelPage : FormPage
    {
        protected override void Build(Control form)
        {
            var view = new GreeterView { ID = "View" };
            // Attaches the code-built user control to this page before it is added to the form.
            view.InitializeAsUserControl(this);
            form.Controls.Add(view);
        }
    }

    public class CheckViewModel : Extensions.Web.UI.UserControl
    {
        public bool Checked { get; set; } = true;
        public string Saved { get; set; }

        public void Save(object sender, EventArgs e)
        {
            Saved = "saved " + Checked;
        }
    }

    /// <summary>A check box added at Load (as PluralHolder adds a dialog's controls): the page's first post data pass misses it.</summary>
    public class CheckPage : FormPage
    {
        /// <summary>
        /// Created with the page but added only in OnLoad.
        /// </summary>
        private readonly CheckBox _check = new CheckBox { ID = "Check" };

        protected override void Build(Control form)
        {
            var view = new TextControl { ID = "View" };
            view.InitializeAsUserControl(this);
            var save = new Button { ID = "Save" };
            var saved = new Label { ID = "Saved" };
            ((IAttributeAccessor)_check).SetAttribute("Checked", Convert.ToString(view.PropertyBinding<bool>(_check, typeof(CheckBox), "Checked", "Checked"))); // as the generated classes do
            view.PropertyBinding(saved, typeof(Label), "Text", "Saved");
            view.EventBinding(save, typeof(Button), "Click", "Save");
            foreach (Control control in new Control[] { new CheckViewModel { ID = "ViewModel" }, save, saved })
                view.Controls.Add(control);
            form.Controls.Add(view);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Added after the page's first post-data pass; the test expects the unticked state to
            // reach the view model before Save's click handler runs.
            FindControl("View").Controls.Add(_check);
        }
    }

    public class ViewModelTests
    {
        private static string Value(string html, string id)
        {
            // Matches an input or span by id; an input's value attribute wins, otherwise the
            // span's inner text, e.g. an empty Greeting span gives "".
            var input = Regex.Match(html, "<(input|span)[^>]*id=\"" + id + "\"[^>]*>([^<]*)");
            var value = Regex.Match(input.Value, "value=\"([^\"]*)\"");
            return value.Success ? value.Groups[1].Value : input.Groups[2].Value;
        }

        [Fact]
        public void PropertyBindingIsTwoWayAndEventBindingCallsTheViewModel()
        {
            string html = AspNetSite.Get("/ViewModelPage.aspx");
            Assert.Equal("Ann", Value(html, "View_Name"));
            Assert.Equal("", Value(html, "View_Greeting"));
            // a path through two indexers
            Assert.Equal("d", Value(html, "View_Group"));
            // a path through a null property shows nothing
            Assert.Equal("", Value(html, "View_NoSite"));

            // the posted text reaches the view model, the bound Click runs Greet, the changed values come back
            html = AspNetSite.Post("/ViewModelPage.aspx", html, "View$Name", "Bob", "View$Go", "Go");
            Assert.Equal("BOB", Value(html, "View_Name"));
            Assert.Equal("Hello Bob", Value(html, "View_Greeting"));
        }

        [Fact]
        public void UntickedBoxReachesTheViewModelBeforeTheClick()
        {
            string html = AspNetSite.Get("/CheckPage.aspx");
            // Checked defaults to true, so the first render is ticked.
            Assert.Contains("checked=\"checked\"", html);

            // an unticked box posts no value: the box that asked for post data in the last response is read at Load
            html = AspNetSite.Post("/CheckPage.aspx", html, "View$Save", "Save");
            Assert.Equal("saved False", Value(html, "View_Saved"));
            // and it is shown unticked: no Checked="False" left by the binding expression
            Assert.DoesNotContain("checked", Regex.Match(html, "<input[^>]*View_Check[^>]*>").Value, StringComparison.OrdinalIgnoreCase);
        }

        [Fact]
        public void FreeDataSourceSelectsThroughExecuteSelected()
        {
            string html = AspNetSite.Get("/ViewModelPage.aspx");

            // the GridView bound to the data source shows the view model's rows in their order
            var cells = Regex.Matches(html, "<td>([^<]*)</td>").Cast<Match>().Select(m => m.Groups[1].Value);
            // Grid cells run row by row, Name then Port: b/2, a/1, c/3, in GetSites order.
            Assert.Equal(new[] { "b", "2", "a", "1", "c", "3" }, cells);
            Assert.Contains("[View:sorted=c,b,a;rows=3;table=c,b,a;empty=True]", html);
        }

        [Fact]
        public void ValuesConvertToANullableEnumAndNoExtensionsSectionMeansNoPaths()
        {
            bool done;
            // The converter unwraps the nullable type and parses the enum name; done reports that
            // it converted.
            Assert.Equal(DayOfWeek.Friday, new ConvertibleTypeConverter(typeof(DayOfWeek?)).Convert("Friday", out done));
            Assert.True(done);

            // outside a request, without an "extensions" section (as the page compiler meets it)
            var paths = typeof(CachePage.ExtensionsConfigSection).GetMethod("GetCachePageDisabledViewModelMakerPath", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            Assert.Empty((List<string>)paths);
        }
    }
}
