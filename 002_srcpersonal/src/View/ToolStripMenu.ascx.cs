/*
 * Code-behind for a user control whose page load handler is empty.
 */
using System;
using Extensions.Web.UI;

public partial class View_ToolStripMenu
    : UserControl
{
    #region Event Handler

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    #endregion
}
