/*
 * FlashPage, served by AspNetSite, calls FlashService.ListenEvent directly, as a Flash client
 * does, for four cases. It collects one text per case and renders them joined by "|" inside
 * brackets, and FlashTests checks that whole string in one assertion. The control classes here
 * each set up one case, and because the service creates their instances, they report through
 * static fields and form state. Every later call passes back the Pair returned by the previous
 * call: its Second string and its First dictionary.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using Xunit;

namespace SyleZo.Tests.ExtensionsWeb
{
    public class NotAControl
    {
        /// <summary>
        /// Static so that the page can see whether the service ran the constructor; the test
        /// expects False, meaning the type was refused before any instance was made.
        /// </summary>
        public static bool Constructed;

        public NotAControl()
        {
            Constructed = true;
        }
    }

    /// <summary>A Flash control that uses, on "Add", a value name its Create did not set.</summary>
    public class UnsetNameFlashControl : Flash.Web.UI.UserControl
    {
        public UnsetNameFlashControl()
        {
            // Count is the only form state name set while the control is created.
            Create += (s, e) => FormState["Count"] = 1;
        }

        protected override void OnRender(FlashEventArgs e)
        {
            // "Other" is written at "Add" although Create never set it, which the service must
            // reject with a FlashValueException.
            if (e.Name == "Add")
                FormState["Other"] = true;
            base.OnRender(e);
        }
    }

    /// <summary>A Flash control holding one that, on its first "Add", adds a control beside itself.</summary>
    public class WalkFlashControl : Flash.Web.UI.UserControl
    {
        public WalkFlashControl()
        {
            // The child is present from construction, so its Create handler registers the "Add"
            // listener.
            Controls.Add(new CountingFlashControl { ID = "Counting" });
        }
    }

    public class CountingFlashControl : Flash.Web.UI.UserControl
    {
        public CountingFlashControl()
        {
            Create += (s, e) =>
            {
                // The counter starts at 0 and the "Add" listener is registered during Create, as
                // the service needs.
                FormState["Runs"] = 0;
                Listen["Add"].Listen += Counting_Add;
            };
        }

        protected void Counting_Add(FlashEventArgs e)
        {
            // Counts each run of the listener; the test expects "runs 1" even though the first run
            // changes the parent's control tree while the event is being dispatched.
            FormState["Runs"] = (int)FormState["Runs"] + 1;
            if ((int)FormState["Runs"] == 1)
                Parent.Controls.Add(new LiteralControl());
        }
    }

    /// <summary>A Flash control that, on "Add", adds one that keeps the name of the event it renders for.</summary>
    public class AddingFlashControl : Flash.Web.UI.UserControl
    {
        public AddingFlashControl()
        {
            // The "Add" listener is registered at Create, like the other controls here.
            Create += (s, e) => Listen["Add"].Listen += Adding_Add;
        }

        protected void Adding_Add(FlashEventArgs e)
        {
            // This control is added during the "Add" event; the static Rendered field must then
            // read "Add".
            Controls.Add(new RenderNameFlashControl());
        }
    }

    public class RenderNameFlashControl : Flash.Web.UI.UserControl
    {
        /// <summary>
        /// Holds the event name of the last OnRender of any instance.
        /// </summary>
        public static string Rendered;

        protected override void OnRender(FlashEventArgs e)
        {
            Rendered = e.Name;
            base.OnRender(e);
        }
    }

    /// <summary>Calls Flash.Web.UI.FlashService as a Flash client does.</summary>
    public class FlashPage : FormPage
    {
        protected override void Build(Control form)
        {
            var service = new Flash.Web.UI.FlashService();
            var text = new List<string>();
            try
            {
                // A type that is not a Flash control must be refused with InvalidCastException;
                // any other exception fails the request and so the test.
                service.ListenEvent(typeof(NotAControl).AssemblyQualifiedName, null, "$Create", new Dictionary<string, object>());
            }
            catch (InvalidCastException)
            {
                text.Add("refused, constructed " + NotAControl.Constructed);
            }
            string control = typeof(UnsetNameFlashControl).AssemblyQualifiedName;
            // $Create starts with no key and an empty value dictionary; the returned Pair carries
            // the state and the key for the next call.
            Pair created = service.ListenEvent(control, null, "$Create", new Dictionary<string, object>());
            try
            {
                service.ListenEvent(control, (string)created.Second, "Add", (Dictionary<string, object>)created.First);
            }
            catch (Flash.Web.UI.FlashValueException ex)
            {
                text.Add(ex.Message);
            }
            // a listener that adds a control runs once
            control = typeof(WalkFlashControl).AssemblyQualifiedName;
            created = service.ListenEvent(control, null, "$Create", new Dictionary<string, object>());
            // The First of the result is the returned form state, from which the counter is read.
            var added = (Dictionary<string, object>)service.ListenEvent(control, (string)created.Second, "Add", (Dictionary<string, object>)created.First).First;
            text.Add("runs " + added["Runs"]);
            // a control added on "Add" renders with the "Add" event
            control = typeof(AddingFlashControl).AssemblyQualifiedName;
            created = service.ListenEvent(control, null, "$Create", new Dictionary<string, object>());
            service.ListenEvent(control, (string)created.Second, "Add", (Dictionary<string, object>)created.First);
            text.Add("rendered " + RenderNameFlashControl.Rendered);
            // Text entries are added in case order, e.g. "[refused, constructed False|...|rendered
            // Add]".
            form.Controls.Add(new LiteralControl("[" + string.Join("|", text) + "]"));
        }
    }

    public class FlashTests
    {
        [Fact]
        public void OnlyFlashControlsAreMadeOnlyNamesSetAtCreateAreUsedAndListenersRunOnce()
        {
            Assert.Contains("[refused, constructed False|FlashValue 'Other' not from control creating.|runs 1|rendered Add]", AspNetSite.Get("/FlashPage.aspx"));
        }
    }
}
