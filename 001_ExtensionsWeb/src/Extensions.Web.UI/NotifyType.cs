namespace Extensions.Web.UI
{
    /// <summary>How a <see cref="CommandProvider"/> delivers its commands.</summary>
    public enum NotifyType
    {
        /// <summary>Sent to every UserControl of the page (MessageNotify).</summary>
        Send,
        /// <summary>Raised up the control hierarchy (bubble event).</summary>
        Raise
    }
}
