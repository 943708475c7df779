/*
 * Gives builders placeholders for a tab and its form, the tab's index and selection state, and a
 * settable update flag.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public interface ITabFormBuildHolder
{
    PlaceHolder TabControl { get; }
    PlaceHolder FormControl { get; }
    int TabIndex { get; }
    bool IsSelected { get; }
    bool Update { get; set; }
}
