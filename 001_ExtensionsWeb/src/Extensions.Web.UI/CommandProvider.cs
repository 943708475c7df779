/*
 * Stores a notify type and a command callback passed in through Init, and lets derived classes
 * send named commands with arguments through Send. Until Init has run, the callback is null and
 * Send drops every command without raising an error.
 */
namespace Extensions.Web.UI
{
    public abstract class CommandProvider
    {
        #region Fields (2) 

        private System.Action<string, object[]> _action;
        private NotifyType _notifyType;

        #endregion Fields 

        #region Properties (1) 

        public NotifyType NotifyType
        {
            get { return _notifyType; }
        }

        #endregion Properties 

        #region Methods (2) 

        // Internal Methods (1) 

        internal void Init(NotifyType notifyType, System.Action<string, object[]> action)
        {
            _notifyType = notifyType;
            _action = action;
        }

        // Protected Methods (1) 

        protected void Send(string command, params object[] arguments)
        {
            if (_action != null)
                _action(command, arguments);
        }

        #endregion Methods 
    }
}
