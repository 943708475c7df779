/*
 * MessagesPage builds the tree form > A (sender), Outer > B (receiver) > C (raiser), and D
 * (receiver). Each control renders "[ID:Text]" before its children, so the test reads every
 * control's result from the page HTML. At Load, A sends Notice.Hello and asks for "Title", and
 * every receiver other than A answers. C raises Notice.Closed, which bubbles from C's parent
 * upward until a handler returns other than false. Notice is a CommandProvider whose methods give
 * the message name and its argument to Send.
 */
using System;
using System.Web.UI;
using Extensions.Web.UI;
using Xunit;

namespace SyleZo.Tests.ExtensionsWeb
{
    public class Notice : CommandProvider
    {
        /// <summary>
        /// The name passed to Send is what handlers are matched on: Hello reaches
        /// ReceiverControl.Hello, and Closed reaches OnClosed through its attribute name.
        /// </summary>
        public void Hello(string name) { Send("Hello", name); }
        public void Closed(string who) { Send("Closed", who); }
    }

    /// <summary>A UserControl that renders "[ID:Text]" before its children.</summary>
    public class TextControl : Extensions.Web.UI.UserControl
    {
        public string Text = "";

        protected override void Render(HtmlTextWriter writer)
        {
            // Writing before base.Render puts a parent's bracket ahead of its children's, e.g.
            // "[Outer:...]" before "[B:...]".
            writer.Write("[" + ID + ":" + Text + "]");
            base.Render(writer);
        }
    }

    public class SenderControl : TextControl
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // A's Load sends Hello, and the test expects both B and D to get "hello world".
            Send<Notice>(a => a.Hello("world"));
            // The one-argument form yields one answer (B-title); the generic form yields all
            // answers in tree order (B-title,D-title).
            Text = "title=" + DataBoundControlHelperGetMessageArgument(this, "Title") + ";answers=" + string.Join(",", DataBoundControlHelperGetMessageArgument<string>(this, "Title"));
        }

        /// <summary>
        /// A is C's sibling's branch, not C's ancestor, so this handler must not run; A's text has
        /// no "sibling closed".
        /// </summary>
        [BubbleEventMethod]
        protected void Closed(string who) { Text += ";sibling closed by " + who; }
    }

    public class ReceiverControl : TextControl
    {
        [MessageNotifyMethod]
        protected void Hello(string name) { Text += "hello " + name; }

        [MessageNotifyMethod("Title")]
        protected string GetTitle() { return ID + "-title"; }

        /// <summary>
        /// Returning false lets the bubble continue past B to Outer.
        /// </summary>
        [BubbleEventMethod("Closed")]
        protected bool OnClosed(string who) { Text += ";closed by " + who; return false; }
    }

    public class RaiserControl : TextControl
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // C raises Closed with its own ID, hence "closed by C".
            Raise<Notice>(a => a.Closed(ID));
        }
    }

    public class OuterControl : TextControl
    {
        [BubbleEventMethod]
        protected void Closed(string who) { Text += "closed by " + who; }
    }

    public class MessagesPage : FormPage
    {
        protected override void Build(Control form)
        {
            var inner = new ReceiverControl { ID = "B" };
            inner.Controls.Add(new RaiserControl { ID = "C" });
            var outer = new OuterControl { ID = "Outer" };
            outer.Controls.Add(inner);
            form.Controls.Add(new SenderControl { ID = "A" });
            form.Controls.Add(outer);
            form.Controls.Add(new ReceiverControl { ID = "D" });
        }
    }

    public class MessageTests
    {
        [Fact]
        public void SendReachesOtherControlsAndRaiseBubblesToAncestors()
        {
            string html = AspNetSite.Get("/MessagesPage.aspx");

            // Send: every other UserControl's [MessageNotifyMethod] gets it; an answer goes back to the asker only
            Assert.Contains("[A:title=B-title;answers=B-title,D-title]", html);
            Assert.Contains("[D:hello world]", html);
            // Raise: B's handler returns false so the bubble goes on to Outer; sibling A does not get it
            Assert.Contains("[B:hello world;closed by C]", html);
            Assert.Contains("[Outer:closed by C]", html);
        }
    }
}
