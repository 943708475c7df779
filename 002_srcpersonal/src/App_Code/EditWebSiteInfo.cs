/*
 * Carries a single integer WebID through a public auto-property.
 */
using System.Web;

public class EditWebSiteInfo
{
    public int WebID
    {
        get;
        set;
    }
}
