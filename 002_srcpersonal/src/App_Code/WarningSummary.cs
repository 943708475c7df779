/*
 * Sends ShowWarning through CommandProvider.Send. The control and the whole warning sequence
 * travel as a two-element argument array.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using Extensions.Web.UI;

public class WarningSummary : CommandProvider
{
    public void ShowWarning(Control control, IEnumerable<string> values) { base.Send("ShowWarning", new object[] { control, values }); }
}
