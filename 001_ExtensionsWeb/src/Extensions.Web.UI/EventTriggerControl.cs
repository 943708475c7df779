/*
 * Holds the settings of one event trigger: the event name and the source control's ID or type
 * name, kept in view state.
 */
namespace Extensions.Web.UI
{
 public abstract class EventTriggerControl : UserControl
 {
  public string EventName
  {
   get
   {
    // Each getter returns an empty string rather than null when unset, which the behavior
    // control's finder treats as not given.
    return this.ViewState["EventName"] != null ? this.ViewState["EventName"].ToString() : "";
   }
   set
   {
    this.ViewState["EventName"] = value;
   }
  }

  public string SourceControlID
  {
   get
   {
    return this.ViewState["SourceControlID"] != null ? this.ViewState["SourceControlID"].ToString() : "";
   }
   set
   {
    this.ViewState["SourceControlID"] = value;
   }
  }

  public string SourceControlType
  {
   get
   {
    return this.ViewState["SourceControlType"] != null ? this.ViewState["SourceControlType"].ToString() : "";
   }
   set
   {
    this.ViewState["SourceControlType"] = value;
   }
  }
 }
}
