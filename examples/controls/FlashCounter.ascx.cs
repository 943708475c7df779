using System;

/// <summary>A Flash control counting up: Create sets Count, Listen["Add"] adds one.</summary>
public partial class FlashCounter : Flash.Web.UI.UserControl
{
	public FlashCounter()
	{
		// Subscribed at construction, so Create is handled before any other event of the control.
		Create += FlashCounter_Create;
	}

	// "$Create": Count from the client's Start, else 1; only the names set here may be used after it
	private void FlashCounter_Create(object sender, EventArgs e)
	{
		FormState["Count"] = FormState["Start"] ?? 1;
		FormState["Big"] = false;
		Listen["Add"].Listen += FlashCounter_Add;
	}

	// protected: the Listen state keeps the method's name, found again on the ASP.flashcounter_ascx type
	protected void FlashCounter_Add(FlashEventArgs e)
	{
		FormState["Count"] = (int)FormState["Count"] + 1;
	}

	// after each event: a Count from 10 on is also flagged Big
	protected override void OnRender(FlashEventArgs e)
	{
		// Nothing here sets Big back to false, so it stays true once Count reaches 10.
		if ((int)FormState["Count"] >= 10)
			FormState["Big"] = true;
		base.OnRender(e);
	}
}
