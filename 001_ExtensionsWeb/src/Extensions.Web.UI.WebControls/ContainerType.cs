namespace Extensions.Web.UI.WebControls
{
    /// <summary>The kind of parent control a <see cref="ContainerButton"/> turns into a button.</summary>
    public enum ContainerType
    {
        Panel,
        Table,
        TableRow,
        TableCell,
        /// <summary>
        /// Matches an HtmlGenericControl, optionally filtered by ContainerButton.TagName.
        /// </summary>
        HtmlGeneric
    }
}
