/*
 * Carries a single Text string through a public auto-property.
 */
using System.Web;

public class SetupInfo
{
    public string Text
    {
        get;
        set;
    }
}
