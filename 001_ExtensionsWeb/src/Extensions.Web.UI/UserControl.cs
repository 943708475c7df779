/*
 * Extends the ASP.NET user control with page-wide command messaging, reflection-wired command
 * handlers, view-state-backed properties and helpers that search the control tree. Controls of
 * this class on one page share a message center kept in Page.Items, and a non-void handler's
 * return value is sent back under the same command so that it reaches only the control that
 * started the exchange. OnInit wires attribute-marked methods and copies the request's route model
 * into properties. OnLoad selects the DataSourceID source and registers kept SqlDataSources, and
 * OnUnload completes that transaction. Session entries and background threads are keyed by a page
 * GUID key.
 */
namespace Extensions.Web.UI
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// Inside this class the bare name UserControl means this class, so lookups such as
    /// DataBoundControlHelperFindControl(x, typeof(UserControl)) and InheritStateBag pass over
    /// plain System.Web.UI.UserControl ancestors; code meant for any user control names
    /// System.Web.UI.UserControl in full.
    /// </summary>
    public class UserControl : System.Web.UI.UserControl
    {
        /// <summary>用於傳遞訊息的類別</summary>
        private class MessageCenter
        {
            /// <summary>取得或設定事件發生時引發的事件</summary>
            internal event Action<UserControl, string, object> Notify;

            /// <summary>傳送通知訊息</summary>
            /// <param name="sender">傳出訊息的控制項</param>
            /// <param name="command">通知訊息類別名稱</param>
            /// <param name="argument">通知訊息的參數</param>
            internal void Send(UserControl sender, string command, object argument)
            {
                // Only the first sender of a command is recorded. A nested Send of the same
                // command made while handlers run, such as a reply from a non-void notify method,
                // finds the entry present and leaves it, so the original sender stays recorded for
                // the whole exchange.
                if (!_senderDictionary.ContainsKey(command))
                    _senderDictionary.Add(command, sender);
                // Handlers run synchronously on the calling thread in subscription order; if one
                // throws, the rest and the removal below do not run.
                if (Notify != null)
                    Notify(sender, command, argument);
                // Only the control that created the entry removes it, so the entry lasts as long
                // as the outermost Send of that command. Example: A sends "Total" and B replies
                // inside A's call; B's Send leaves the entry, and A's Send removes it on return.
                if (_senderDictionary[command] == sender)
                    _senderDictionary.Remove(command);
            }

            /// <summary>回傳通知訊息目標是否為其他後續控制項</summary>
            /// <param name="sender">通知訊息的傳送端</param>
            /// <param name="to">欲判斷的通知控制項</param>
            /// <param name="command">通知訊息</param>
            internal bool IsResultOther(UserControl sender, UserControl to, string command)
            {
                UserControl firstSender;
                // True only while an exchange is open for the command and neither the current
                // sender nor the candidate receiver started it. Example: A starts "Total" and B
                // replies; for receiver A the result is false, so A gets the reply, and for
                // receiver C it is true, so C is skipped.
                if (_senderDictionary.TryGetValue(command, out firstSender))
                    if ((sender != firstSender) && (to != firstSender))
                        return true;
                return false;
            }

            /// <summary>
            /// Maps a command name to the control that started the exchange still in progress for
            /// it.
            /// </summary>
            private Dictionary<string, UserControl> _senderDictionary = new Dictionary<string, UserControl>();
        }

        /// <summary>表示訊息處理程序的屬性。這個類別不能被繼承。</summary>
        [AttributeUsage(AttributeTargets.Method)]
        public class MessageNotifyMethodAttribute : Attribute
        {
            /// <summary>指定 Notify 事件的命令名稱。</summary>
            public string CommandName { get; set; }

            /// <summary>初始化 <see cref="MessageNotifyMethodAttribute"/> 類別的新執行個體。</summary>
            public MessageNotifyMethodAttribute() { }

            /// <summary>初始化 <see cref="MessageNotifyMethodAttribute"/> 類別的新執行個體。</summary>
            /// <param name="command">Notify 事件的命令名稱。</param>
            public MessageNotifyMethodAttribute(string command)
            {
                // With CommandName null or empty, InitMessageMethods binds the method under its
                // own name with any get_, set_, add_ or remove_ prefix removed.
                CommandName = command;
            }
        }

        /// <summary>表示接收泡沫事件的屬性。這個類別不能被繼承。</summary>
        [AttributeUsage(AttributeTargets.Method)]
        public class BubbleEventMethodAttribute : Attribute
        {
            /// <summary>指定泡沫事件的命令名稱。</summary>
            public string CommandName { get; set; }

            /// <summary>初始化 <see cref="BubbleEventMethodAttribute"/> 類別的新執行個體。</summary>
            public BubbleEventMethodAttribute() { }

            /// <summary>初始化 <see cref="BubbleEventMethodAttribute"/> 類別的新執行個體。</summary>
            /// <param name="command">泡沫事件的命令名稱。</param>
            public BubbleEventMethodAttribute(string command)
            {
                // The same naming rule applies here. The marked method must return void or bool,
                // otherwise AddBubbleEventMethod ignores it.
                CommandName = command;
            }
        }

        /// <summary>送出通知訊息。</summary>
        protected void Send<T>(Action<T> action) where T : CommandProvider, new()
        {
            // A null action does nothing. Otherwise each call makes a fresh provider of type T,
            // initialises it for Send with SendMessage as the method to call, and hands it to the
            // action.
            if (action != null)
            {
                T provider = new T();
                provider.Init(NotifyType.Send, SendMessage);
                action(provider);
            }
        }

        /// <summary>使控制項上的事件沿着 UI 階層向上移動。</summary>
        protected void Raise<T>(Action<T> action) where T : CommandProvider, new()
        {
            // Works like Send, but the provider is initialised for Raise with RaiseBubbleEvent, so
            // its commands travel up the control tree to OnBubbleEvent instead of across the
            // page's message center.
            if (action != null)
            {
                T provider = new T();
                provider.Init(NotifyType.Raise, RaiseBubbleEvent);
                action(provider);
            }
        }

        /// <summary>收訊通知事件。</summary>
        protected event EventHandler<CommandEventArgs> MessageNotify
        {
            // Each handler is wrapped once and the wrapper is cached, so remove can pass the very
            // same delegate to Center.Notify; a newly built wrapper would not match and could not
            // be unsubscribed. Adding the same handler twice subscribes the cached wrapper twice.
            // Reading Center requires Page to be set.
            add
            {
                Action<UserControl, string, object> notifyAction;
                if (!NotifyDictionary.TryGetValue(value, out notifyAction))
                {
                    notifyAction = GetNotifyAction(value);
                    NotifyDictionary.Add(value, notifyAction);
                }
                Center.Notify += notifyAction;
            }
            remove
            {
                Action<UserControl, string, object> notifyAction;
                // An unknown handler is ignored. A known one is removed from Center.Notify once
                // per call, and its wrapper stays cached for reuse.
                if (NotifyDictionary.TryGetValue(value, out notifyAction))
                {
                    Center.Notify -= notifyAction;
                }
            }
        }


        private Dictionary<EventHandler<CommandEventArgs>, Action<UserControl, string, object>> _notifyDictionary;
        /// <summary>
        /// Created on first use. Keys are the handlers given to MessageNotify, and values are the
        /// wrappers registered on Center.
        /// </summary>
        private Dictionary<EventHandler<CommandEventArgs>, Action<UserControl, string, object>> NotifyDictionary
        {
            get
            {
                if (_notifyDictionary == null)
                {
                    _notifyDictionary = new Dictionary<EventHandler<CommandEventArgs>, Action<UserControl, string, object>>();
                }
                return _notifyDictionary;
            }
        }
        private MessageCenter _center;
        /// <summary>
        /// There is one MessageCenter per Page, stored in Page.Items under the MessageCenter type,
        /// so every control of this class on the page shares one sender table and one Notify event.
        /// The first control to ask creates it, and each instance keeps the reference after its
        /// first lookup.
        /// </summary>
        private MessageCenter Center
        {
            get
            {
                if (_center == null)
                {
                    if (!Page.Items.Contains(typeof(MessageCenter)))
                    {
                        _center = new MessageCenter();
                        Page.Items.Add(typeof(MessageCenter), _center);
                    }
                    else
                        _center = (MessageCenter)Page.Items[typeof(MessageCenter)];
                }
                return _center;
            }
        }

        private Action<UserControl, string, object> GetNotifyAction(EventHandler<CommandEventArgs> notify)
        {
            // The wrapper skips messages this control sent itself and messages belonging to
            // another control's open exchange. It then raises the handler, passing the sending
            // control and a CommandEventArgs that holds the command and argument.
            return (sender, command, argument) =>
            {
                if ((sender != this) && (notify != null))
                    if (!Center.IsResultOther(sender, this, command))
                        notify(sender, new CommandEventArgs(command, argument));
            };
        }

        /// <summary>傳送通知訊息</summary>
        /// <param name="command">通知訊息類別名稱</param>
        /// <param name="arguments">通知訊息清單</param>
        protected void SendMessage(string command, params object[] arguments)
        {
            // With no arguments the CommandArgument is null; otherwise it is the params array
            // itself. Example: SendMessage("Save", 1, "a") carries object[]{1, "a"}, which
            // GetParameters passes to a handler taking (int, string).
            Center.Send(this, command, arguments.Length > 0 ? arguments : null);
        }

        /// <summary>傳送泡沫事件</summary>
        /// <param name="command">泡沫事件類別名稱</param>
        /// <param name="arguments">泡沫事件清單</param>
        protected void RaiseBubbleEvent(string command, params object[] arguments)
        {
            // Calls Control.RaiseBubbleEvent, which passes the CommandEventArgs up to each
            // parent's OnBubbleEvent; arguments are packed the same way as in SendMessage.
            RaiseBubbleEvent(this, new CommandEventArgs(command, arguments.Length > 0 ? arguments : null));
        }

        /// <summary>
        /// Maps a command name to its bubble handler. It stays null when the class has no
        /// BubbleEventMethodAttribute methods, and OnBubbleEvent checks for that.
        /// </summary>
        private Dictionary<string, MethodInfo> _bubbleDictionary;
        private void InitMessageMethods()
        {
            // With NonPublic, GetMethods returns private methods declared on the runtime type but
            // not private methods of base classes, so a handler in a base class must be protected
            // or wider to be found.
            foreach (MethodInfo method in GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance))
            {
                // Only the first attribute of each kind is used. A method carrying both kinds is
                // wired both as a notify handler and as a bubble handler.
                object[] attributes = method.GetCustomAttributes(typeof(MessageNotifyMethodAttribute), true);
                if (attributes.Length > 0)
                {
                    MessageNotifyMethodAttribute attribute = (MessageNotifyMethodAttribute)attributes[0];
                    if (string.IsNullOrEmpty(attribute.CommandName))
                        AddMessageNotifyMethod(method, GetMethodName(method));
                    else
                        AddMessageNotifyMethod(method, attribute.CommandName);
                }
                attributes = method.GetCustomAttributes(typeof(BubbleEventMethodAttribute), true);
                if (attributes.Length > 0)
                {
                    BubbleEventMethodAttribute attribute = (BubbleEventMethodAttribute)attributes[0];
                    if (string.IsNullOrEmpty(attribute.CommandName))
                        AddBubbleEventMethod(method, GetMethodName(method));
                    else
                        AddBubbleEventMethod(method, attribute.CommandName);
                }
            }
        }

        private static string GetMethodName(MethodInfo method)
        {
            string name = method.Name;
            // Accessor names map to the member name: "get_Total" becomes "Total" and
            // "remove_Changed" becomes "Changed"; other names are kept unchanged.
            if (name.StartsWith("get_") || name.StartsWith("set_") || name.StartsWith("add_"))
            {
                name = name.Substring(4);
            }
            else if (name.StartsWith("remove_"))
            {
                name = name.Substring(7);
            }
            return name;
        }

        private void AddMessageNotifyMethod(MethodInfo method, string command)
        {
            // Each method gets its own subscription, filtered by command name. A void method is
            // simply invoked. A method with a result has that result sent back under the same
            // command, and through the message center it reaches only the control that started the
            // exchange.
            MessageNotify += ((object sender, CommandEventArgs e) =>
            {
                if (e.CommandName == command)
                    try
                    {
                        // Invoke errors for argument count or type mismatches are swallowed by the
                        // catches below. An exception thrown inside the handler arrives as
                        // TargetInvocationException, which is not caught and propagates to the
                        // sender.
                        if (method.ReturnType == typeof(void))
                            method.Invoke(this, GetParameters(e));
                        else
                            SendMessage(command, method.Invoke(this, GetParameters(e)));
                    }
                    catch (TargetException) { }
                    catch (ArgumentException) { }
                    catch (TargetParameterCountException) { }
                    catch (MethodAccessException) { }
                    catch (InvalidOperationException) { }
                    catch (NotSupportedException) { }
            });
        }

        private void AddBubbleEventMethod(MethodInfo method, string command)
        {
            // Methods with any other return type are skipped silently. If a command is already
            // registered, the first method found keeps it.
            if ((method.ReturnType == typeof(void)) || (method.ReturnType == typeof(bool)))
            {
                if (_bubbleDictionary == null)
                    _bubbleDictionary = new Dictionary<string, MethodInfo>();
                if (!_bubbleDictionary.ContainsKey(command))
                    _bubbleDictionary.Add(command, method);
            }
        }

        /// <summary>
        /// A matching void handler marks the event handled and stops it bubbling further, while a
        /// bool handler decides through its return value. No handler, an event that is not a
        /// CommandEventArgs, or a swallowed reflection error falls through to the base
        /// implementation.
        /// </summary>
        protected override bool OnBubbleEvent(object source, EventArgs args)
        {
            if ((_bubbleDictionary != null) && (args is CommandEventArgs))
            {
                CommandEventArgs commandArgs = (CommandEventArgs)args;
                MethodInfo method;
                if (_bubbleDictionary.TryGetValue(commandArgs.CommandName, out method))
                    try
                    {
                        if (method.ReturnType == typeof(void))
                        {
                            method.Invoke(this, GetParameters(commandArgs));
                            return true;
                        }
                        else if (method.ReturnType == typeof(bool))
                            return (bool)method.Invoke(this, GetParameters(commandArgs));
                    }
                    catch (TargetException) { }
                    catch (ArgumentException) { }
                    catch (TargetParameterCountException) { }
                    catch (MethodAccessException) { }
                    catch (InvalidOperationException) { }
                    catch (NotSupportedException) { }
            }
            return base.OnBubbleEvent(source, args);
        }

        /// <summary>
        /// Builds the Invoke parameters: an object[] is used as it is, any other non-null value
        /// becomes a one-element array (5 gives {5}), and null stays null, which suits a
        /// parameterless method.
        /// </summary>
        private static object[] GetParameters(CommandEventArgs e)
        {
            object[] parameters;

            if (e.CommandArgument is object[])
                parameters = (object[])e.CommandArgument;
            else if (e.CommandArgument != null)
                parameters = new[] { e.CommandArgument };
            else
                parameters = null;
            return parameters;
        }

        /// <summary>
        /// Holds the route model for the current request only; it lives in HttpContext.Items under
        /// its own type.
        /// </summary>
        private class RouteModelMessenger
        {
            private IDictionary<string, object> _model;
            internal IDictionary<string, object> Model
            {
                get { return _model; }
                set { _model = value; }
            }
        }

        /// <summary>
        /// Created on first access in a request and reused for the rest of that request. It relies
        /// on HttpContext.Current, so it works only on the request thread.
        /// </summary>
        private static RouteModelMessenger Messenger
        {
            get
            {
                RouteModelMessenger messenger;
                if (!HttpContext.Current.Items.Contains(typeof(RouteModelMessenger)))
                {
                    messenger = new RouteModelMessenger();
                    HttpContext.Current.Items.Add(typeof(RouteModelMessenger), messenger);
                }
                else
                    messenger = (RouteModelMessenger)HttpContext.Current.Items[typeof(RouteModelMessenger)];
                return messenger;
            }
        }

        /// <summary>
        /// Must run before the receiving control's OnInit, which is where
        /// InitPropertiesFromRouteModel reads the model.
        /// </summary>
        internal static void SetRouteModel(IDictionary<string, object> model)
        {
            Messenger.Model = model;
        }

        private void InitPropertiesFromRouteModel()
        {
            IDictionary<string, object> model = Messenger.Model;
            if (model != null)
            {
                Type type = this.GetType();
                PropertyInfo info;
                // Each key is matched case-sensitively to a public or non-public writable instance
                // property of the runtime type. Keys without such a property are skipped, and a
                // failed set, such as a type mismatch, is swallowed so the remaining keys still
                // apply.
                foreach (string name in model.Keys)
                {
                    try
                    {
                        info = type.GetProperty(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                        if ((info != null) && (info.CanWrite))
                            info.SetValue(this, model[name], null);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Searches outward. Starting at the control's naming container, each container's
        /// FindControl is tried until one finds the ID or the walk reaches the page, and a null
        /// container ends the search with null. This lets a DataSourceID name a control declared in
        /// an enclosing container. When the control is the page itself, only the page is searched.
        /// </summary>
        public static Control DataBoundControlHelperFindControl(Control control, string controlID)
        {
            Control child = control;
            Control parent = null;
            if (control != control.Page)
            {
                while ((parent == null) && (child != control.Page))
                {
                    child = child.GetNamingContainer();
                    if (child == null)
                        return null;
                    parent = child.FindControl(controlID);
                }
                return parent;
            }
            else
                return control.FindControl(controlID);
        }

        /// <summary>
        /// Returns the nearest ancestor on the GetParent chain that is an instance of
        /// containerType, or null. The walk stops at an ancestor with no parent unless that
        /// ancestor is the page, so a detached top ancestor is never tested.
        /// </summary>
        public static Control DataBoundControlHelperFindControl(Control control, Type containerType)
        {
            if (control.GetParent() != null)
            {
                for (Control parent = control.GetParent(); (parent != null) && ((parent.GetParent() != null) || (parent == control.Page)); parent = parent.GetParent())
                    if (containerType.IsInstanceOfType(parent))
                        return parent;
            }
            return null;
        }

        /// <summary>
        /// Returns the first non-null service from an ancestor implementing IServiceProvider, using
        /// the same walk and stop rule as the type search above.
        /// </summary>
        public static object DataBoundControlHelperGetService(Control control, Type serviceType)
        {
            if (control.GetParent() != null)
            {
                for (Control parent = control.GetParent(); (parent != null) && ((parent.GetParent() != null) || (parent == control.Page)); parent = parent.GetParent())
                    if (parent is IServiceProvider)
                    {
                        object service = ((IServiceProvider)parent).GetService(serviceType);
                        if (service != null)
                            return service;
                    }
            }
            return null;
        }

        /// <summary>
        /// Returns the first reply to the command, or null when there is none.
        /// </summary>
        public static object DataBoundControlHelperGetMessageArgument(Control control, string command)
        {
            return DataBoundControlHelperGetMessageArgument(control, command, false);
        }

        /// <summary>
        /// The replies are cast to T. Cast is lazy, so a reply of another type throws
        /// InvalidCastException only when the sequence is enumerated.
        /// </summary>
        public static IEnumerable<T> DataBoundControlHelperGetMessageArgument<T>(Control control, string command)
        {
            List<object> values = (List<object>)DataBoundControlHelperGetMessageArgument(control, command, true);
            if (values != null)
                return values.Cast<T>();
            else

                return Enumerable.Empty<T>();
        }

        /// <summary>
        /// Sends the command with no argument from the nearest control of this class, either this
        /// control or an ancestor, and collects the replies that non-void notify methods send back
        /// during the synchronous Send. Because that control started the exchange, the replies
        /// reach it and no other control. The temporary handler is attached only for the duration
        /// of that call.
        /// </summary>
        private static object DataBoundControlHelperGetMessageArgument(Control control, string command, bool list)
        {
            UserControl uc;
            if (control is UserControl)
                uc = (UserControl)control;
            else
                uc = (UserControl)DataBoundControlHelperFindControl(control, typeof(UserControl));
            if (uc != null)
            {
                List<object> values = new List<object>();
                // A reply's single value is unwrapped, so a handler returning null adds null to
                // the list. A message with no argument at all is skipped.
                EventHandler<CommandEventArgs> notify = (sender, e) => { if ((e.CommandName == command) && (e.CommandArgument != null)) { object[] parameters = GetParameters(e); values.Add(parameters.Length == 1 ? parameters[0] : e.CommandArgument); } }; // an answer comes as SendMessage's params array
                uc.MessageNotify += notify;
                uc.SendMessage(command);
                uc.MessageNotify -= notify;
                // When list is true, the whole list is returned even if empty; otherwise the first
                // reply or null.
                if (list)
                    return values;
                else if (values.Count > 0)
                    return values[0];
            }
            return null;
        }

        /// <summary>
        /// Compares the ancestor's type name after its last dot, so "Ns.Grid" compares as "Grid". A
        /// nested type's '+' is not split, so "Ns.Outer+Inner" compares as "Outer+Inner".
        /// </summary>
        internal static Control DataBoundControlHelperFindControlByTypeName(Control control, string containerTypeName)
        {
            if (control.GetParent() != null)
            {
                for (Control parent = control.GetParent(); (parent != null) && ((parent.GetParent() != null) || (parent == control.Page)); parent = parent.GetParent())
                {
                    string currentType = parent.GetType().ToString();
                    if (currentType.Contains("."))
                        currentType = currentType.Substring(currentType.LastIndexOf(".") + 1);
                    if (currentType == containerTypeName)
                        return parent;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the nearest ancestor that is a Page or any System.Web.UI.UserControl, or null.
        /// When list is not null, the short type names of the ancestors passed on the way are
        /// appended nearest first; the container found is not added.
        /// </summary>
        internal static TemplateControl DataBoundControlHelperFindTemplateContainer(Control control, ref List<string> list)
        {
            if (control.GetParent() != null)
            {
                for (Control parent = control.GetParent(); (parent != null) && ((parent.GetParent() != null) || (parent == control.Page)); parent = parent.GetParent())
                {
                    if ((parent is Page) || (parent is System.Web.UI.UserControl))
                        return (TemplateControl)parent;

                    if (list != null)
                    {
                        string currentType = parent.GetType().ToString();
                        if (currentType.Contains("."))
                            currentType = currentType.Substring(currentType.LastIndexOf(".") + 1);
                        list.Add(currentType);
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// Dynamic view over this control's ViewState, created on first access.
        /// </summary>
        protected virtual dynamic ViewBag
        {
            get
            {
                if (_dynamicStateBag == null)
                    _dynamicStateBag = new DynamicStateBag(base.ViewState);
                return _dynamicStateBag;
            }
        }

        private DynamicStateBag _dynamicStateBag;


        InheritStateBag inheritStateBag = null;
        protected virtual InheritStateBag InheritViewState
        {
            get
            {
                if (inheritStateBag == null)
                    inheritStateBag = new InheritStateBag(this);
                return inheritStateBag;
            }
        }

        private TransactionExtensions _transaction = null;
        private TransactionExtensions Transaction
        {
            get
            {
                if (_transaction == null)
                    _transaction = new TransactionExtensions();
                return _transaction;
            }
        }


        /// <summary>取得或設定控制項是否為唯讀模式</summary>
        public bool ReadOnly
        {
            // Reads through InheritViewState, so an unset value takes the nearest ancestor's
            // setting, while the setter writes only this control's own ViewState. Example: if the
            // parent is set to true and the child is never set, the child reads true; setting the
            // child to false stores a non-null false that wins from then on.
            get { return (InheritViewState["ReadOnly"] != null ? (bool)InheritViewState["ReadOnly"] : false); }
            set { ViewState["ReadOnly"] = value; }
        }

        // DataBinding extension, if DataSourceID is not empty it will be query the data source for databind
        public string DataSourceID
        {
            // Empty when unset, and an empty value skips the lookup in ExtensionsLoad.
            get { return (ViewState["DataSourceID"] != null ? ViewState["DataSourceID"].ToString() : ""); }
            set { ViewState["DataSourceID"] = value; }
        }
        // DataBinding extension, if DataSourceID is not empty it will be query the data source for databind
        public string DataMember
        {
            get { return (ViewState["DataMember"] != null ? ViewState["DataMember"].ToString() : ""); }
            set { ViewState["DataMember"] = value; }
        }
        // Transaction for DataSource Keep
        private bool IsTransaction
        {
            // Kept in ViewState so the flag set in TransactionLoad is still present at OnUnload,
            // where it decides whether Transaction.Complete runs.
            get { return (ViewState["IsTransaction"] != null ? (bool)ViewState["IsTransaction"] : false); }
            set { ViewState["IsTransaction"] = value; }
        }

        GuidSession stateGuidSession = null;
        /// <summary>The GUID session key for Stateful page session.</summary>
        public GuidSession StateSession
        {
            get
            {
                if (stateGuidSession == null)
                    stateGuidSession = new GuidSession(this);
                return stateGuidSession;
            }
        }

        /// <summary>ComponentModel Operator</summary>
        Linq.ComponentOperator componentOperator = null;
        public Linq.ComponentOperator ComponentOperator
        {
            get
            {
                if (componentOperator == null)
                    componentOperator = new Linq.ComponentOperator();
                return componentOperator;
            }
        }

        #region Suppress Extender Control Script

        /// <summary>Gets a value indicating whether the control's target control extender control script descriptors are generated.</summary>
        public virtual bool SuppressExtenderControlScript { get { return false; } }

        internal bool SuppressExtenderControlScriptDescriptors(ExtenderControl targetControl)
        {
            return OnSuppressExtenderControlScriptDescriptors(targetControl);
        }
        /// <summary>Determines whether the script descriptors of a target control extender control are suppressed.</summary>
        /// <param name="targetControl">The target control of the current extender control.</param>
        protected virtual bool OnSuppressExtenderControlScriptDescriptors(ExtenderControl targetControl)
        {
            // By default the target control's extender script descriptors are generated; a derived
            // class returns true to suppress them.
            return false;
        }

        #endregion

        protected override void OnInit(EventArgs e)
        {
            // Attribute handlers are wired before base.OnInit raises Init, so Init handlers can
            // already send commands that these handlers answer. Subscribing touches Page.Items, so
            // the control must be on a page by now.
            InitMessageMethods();
            // Route model values are copied only into a control whose ID is "ViewModel" in any
            // case, or that implements IViewModel. The copy happens before Init handlers run, so
            // they see the values.
            if (string.Equals(ID, "ViewModel", StringComparison.OrdinalIgnoreCase) || this is System.Web.UI.IViewModel)
                InitPropertiesFromRouteModel();

            base.OnInit(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            // Load handlers run first, followed by the data source selection and the transaction
            // registration.
            base.OnLoad(e);

            this.ExtensionsLoad();
            this.TransactionLoad();
        }

        protected override void OnUnload(EventArgs e)
        {
            // Completes the transaction before the base raises Unload.
            ExtensionsTransactionComplete();

            base.OnUnload(e);
        }

        public void ExtensionsTransactionComplete()
        {
            if (IsTransaction)
                Transaction.Complete();
        }

        /// <summary>
        /// TargetInvocationException and HttpException from the standard binding are swallowed so
        /// that the DataSourceID step below still runs. That step therefore repeats on every
        /// DataBind call as well as once in OnLoad.
        /// </summary>
        public override void DataBind()
        {
            try
            {
                base.DataBind();
            }
            catch (System.Reflection.TargetInvocationException)
            { // DataBinder.Eval 無法取得
            }
            catch (System.Web.HttpException)
            {
            }

            ExtensionsLoad();
        }
        // Perform DataBind before Page Load for Extensions DataSourceID
        protected virtual void ExtensionsLoad()
        {
            // Nothing happens when DataSourceID is empty or names no IDataSource. Otherwise the
            // view named by DataMember is selected, and its result is passed to PerformDataBinding
            // through the select callback.
            if (DataSourceID != "")
            {
                Control sourceControl = DataBoundControlHelperFindControl(this, DataSourceID);
                if ((sourceControl != null) && (sourceControl is IDataSource))
                {
                    IDataSource dataSource = (IDataSource)sourceControl;
                    dataSource.GetView(DataMember).Select(System.Web.UI.DataSourceSelectArguments.Empty, PerformDataBinding);
                }
            }
        }
        protected virtual void PerformDataBinding(IEnumerable data)
        {
            if (data != null)
            {
                // Only a DataView result is bound; any other enumerable is ignored. The whole
                // underlying DataTable is passed, so a RowFilter or Sort on the view does not
                // reach ExtensionsDataBind.
                if (data is DataView)
                {
                    DataTable table = ((DataView)data).Table;
                    ExtensionsDataBind(table);
                }
            }
        }
        protected virtual void ExtensionsDataBind(DataTable table) { }

        /// <summary>
        /// Collects the SqlDataSources a derived class lists in ExtensionsTransaction and registers
        /// each one to be kept by Transaction. IsTransaction is set only when at least one was
        /// listed.
        /// </summary>
        private void TransactionLoad()
        {
            List<SqlDataSource> SqlDataSourceCollection = new List<SqlDataSource>();
            ExtensionsTransaction(SqlDataSourceCollection);
            if (SqlDataSourceCollection.Count > 0)
            {
                for (int i = 0; i < SqlDataSourceCollection.Count; i++)
                {
                    Transaction.AddKeep(SqlDataSourceCollection[i]);
                }
                IsTransaction = true;
            }
        }
        protected virtual void ExtensionsTransaction(List<SqlDataSource> SqlDataSourceCollection) { }


        /// <summary>
        /// Keys are looked up in this order: the posted __VIEWSTATEGUID field, then the
        /// CachePage.PageStateAdapter's DefaultGuidKey, which is made from a new GUID on first use
        /// so later calls in the request get the same key. Failing both, InvalidOperationException
        /// is thrown. StateSession and page threads depend on this key.
        /// </summary>
        public string GetPageGuidKey()
        {
            string key = Page.Request.Form["__VIEWSTATEGUID"];
            if (!string.IsNullOrEmpty(key))
                return key;
            else
                if (Page.PageAdapter is CachePage.PageStateAdapter)
                {
                    CachePage.PageStateAdapter pageApapter = (CachePage.PageStateAdapter)Page.PageAdapter;
                    if (string.IsNullOrEmpty(pageApapter.DefaultGuidKey))
                        pageApapter.DefaultGuidKey = Guid.NewGuid().ToString();
                    return pageApapter.DefaultGuidKey;
                }
                else
                    throw new InvalidOperationException("GuidKey/StateSession needed for GuidCachePageStatePersister (ViewState Saved).");
        }

        #region IsPostBack Checked For Ajax

        /// <summary>
        /// Hides the base property. A first request gives false. On a postback the value is the
        /// "__isLoad" flag that SaveViewState writes as true, so it reads true only after that flag
        /// has been restored from view state; before that, as in OnInit, it reads false.
        /// </summary>
        public new bool IsPostBack
        {
            get
            {
                if (base.IsPostBack) //check not first time 
                    return this.ViewState["__isLoad"] != null ? (bool)this.ViewState["__isLoad"] : false;
                else
                    return base.IsPostBack;
            }
            private set { this.ViewState["__isLoad"] = value; }
        }

        #endregion

        #region PageThreadParameter

        public delegate void PageThread();

        /// <summary>
        /// The thread is stored in Application state under the page GUID key and the given name
        /// before it starts, so PageThreadIsAlive can find it on later requests for the same page.
        /// The parameter reads the key and Application state when it is built, so this must be
        /// called on the request thread.
        /// </summary>
        public void PageMultiThreadStart(PageThread target, string IsAliveStateSessionName)
        {
            PageThreadParameter parameter = new PageThreadParameter(this);
            parameter.IsAliveStateSessionName = IsAliveStateSessionName;
            parameter.Target = target;
            parameter.Thread = new Thread(new ParameterizedThreadStart(PageThread_Process));
            parameter.Thread.Start(parameter);
        }

        /// <summary>
        /// Returns false when no thread is stored under the name, otherwise the stored thread's
        /// IsAlive. A finished thread removes its own entry, which also gives false.
        /// </summary>
        public bool PageThreadIsAlive(string IsAliveStateSessionName)
        {
            return PageThreadParameter.PageThreadIsAlive(this, IsAliveStateSessionName);
        }

        /// <summary>
        /// Runs on the worker thread. Exceptions from the target are swallowed so that Dispose
        /// still runs and clears the Application entry.
        /// </summary>
        private void PageThread_Process(object parameter)
        {
            PageThreadParameter p = (PageThreadParameter)parameter;
            PageThread target = p.Target;
            if (target != null)
            {
                try
                {
                    target();
                }
                catch { }
            }
            p.Dispose();
        }

        /// <summary>
        /// HttpContext.Current is not available on a manually started thread, so the GUID key and,
        /// for a control without Application, the Application state are captured in the constructor
        /// on the request thread.
        /// </summary>
        private class PageThreadParameter
        {
            private readonly UserControl _uc;
            private readonly string _guidKey;
            private readonly HttpApplicationState _Application;

            public PageThread Target;

            private HttpApplicationState Application
            {
                get
                {
                    if (_uc.Application != null) // Page Control
                        return _uc.Application;
                    else
                        return _Application;
                }
            }

            private string _IsAliveStateSessionName;
            public string IsAliveStateSessionName
            {
                get
                {
                    return _IsAliveStateSessionName;
                }
                set
                {
                    _IsAliveStateSessionName = value;
                }
            }


            /// <summary>
            /// Backed by Application state rather than a field, under a key built from
            /// IsAliveStateSessionName, so the name must be set before this property is set or
            /// read. Setting it replaces any thread already stored under that key.
            /// </summary>
            public Thread Thread
            {
                get
                {
                    return (Thread)Application[GetThreadKey(_guidKey, IsAliveStateSessionName)];
                }
                set
                {
                    Application[GetThreadKey(_guidKey, IsAliveStateSessionName)] = value;
                }
            }

            public PageThreadParameter(UserControl uc)
            {
                _uc = uc;
                if (_uc.Application == null) // UserControl
                    _Application = HttpContext.Current.Application;
                _guidKey = _uc.GetPageGuidKey();
            }

            /// <summary>
            /// Called on the worker thread at the end of PageThread_Process. It compares the stored
            /// thread with the current one before removing the entry.
            /// </summary>
            public void Dispose()
            {
                // a second start of the same name keeps its own entry
                if (Thread == System.Threading.Thread.CurrentThread)
                    Application.Remove(GetThreadKey(_guidKey, IsAliveStateSessionName));
            }

            public static bool PageThreadIsAlive(UserControl uc, string IsAliveStateSessionName)
            {
                string guid = uc.GetPageGuidKey();

                HttpApplicationState app;
                if (uc.Application != null) // Page Control
                    app = uc.Application;
                else
                    app = HttpContext.Current.Application;

                if (app[GetThreadKey(guid, IsAliveStateSessionName)] != null)
                {
                    Thread thr = (Thread)app[GetThreadKey(guid, IsAliveStateSessionName)];
                    return thr.IsAlive;
                }
                else
                    return false;
            }

            /// <summary>
            /// Example: GuidKey "k1" and name "Export" give "k1_Export_pageThread".
            /// </summary>
            private static string GetThreadKey(string GuidKey, string IsAliveStateSessionName)
            {
                return GuidKey + "_" + IsAliveStateSessionName + "_pageThread";
            }
        }

        #endregion

        #region ViewState Attribute

        /// <summary>
        /// Holds the properties marked with ViewStatePropertyAttribute across the class hierarchy,
        /// each with its attribute; filled once in the constructor.
        /// </summary>
        private IDictionary<PropertyInfo, ViewStatePropertyAttribute> viewStatePropertyDictionary;

        /// <summary>
        /// Non-null defaults are assigned at construction. A derived constructor body runs after
        /// this one, so any value it assigns replaces the default.
        /// </summary>
        public UserControl()
        {
            viewStatePropertyDictionary = GetViewStateAttributeProperties();

            foreach (PropertyInfo property in viewStatePropertyDictionary.Keys)
                if (viewStatePropertyDictionary[property].DefaultValue != null)
                    property.SetValue(this, viewStatePropertyDictionary[property].DefaultValue, null);
        }

        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);

            // After the base restores ViewState, each marked property with a non-null stored value
            // gets that value back. A missing or null entry leaves the property at its constructed
            // value.
            foreach (PropertyInfo property in viewStatePropertyDictionary.Keys)
                if (ViewState[property.Name] != null)
                    property.SetValue(this, ViewState[property.Name], null);
        }

        protected override object SaveViewState()
        {
            // Each marked property's current value is copied into ViewState under the property's
            // name just before serialisation, so values must be types that view state can
            // serialise. Properties with the same name at different levels of the hierarchy share
            // one key.
            foreach (PropertyInfo property in viewStatePropertyDictionary.Keys)
                ViewState[property.Name] = property.GetValue(this, null);

            IsPostBack = true; //ajax update ViewState can't trigger page load.

            return base.SaveViewState();
        }

        private IDictionary<PropertyInfo, ViewStatePropertyAttribute> GetViewStateAttributeProperties()
        {
            Dictionary<PropertyInfo, ViewStatePropertyAttribute> instance = new Dictionary<PropertyInfo, ViewStatePropertyAttribute>();
            for (Type type = GetType(); type != null; type = type.BaseType) // each class's own, so a base class's private ones too
            foreach (PropertyInfo info in type.GetProperties(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                // Passing inherit as true also finds the attribute on an overriding property whose
                // base declaration carries it.
                object[] attributes = info.GetCustomAttributes(typeof(ViewStatePropertyAttribute), true);
                if (attributes.Length > 0)
                    instance.Add(info, (ViewStatePropertyAttribute)attributes[0]);
            }
            return instance;
        }

        /// <summary>表示具有 ViewState 的屬性。這個類別不能被繼承。</summary>
        [AttributeUsage(AttributeTargets.Property)]
        public class ViewStatePropertyAttribute : Attribute
        {
            /// <summary>指定預設值。</summary>
            public object DefaultValue { get; set; }

            /// <summary>初始化 <see cref="ViewStatePropertyAttribute"/> 類別的新執行個體。</summary>
            public ViewStatePropertyAttribute() { }

            /// <summary>初始化 <see cref="ViewStatePropertyAttribute"/> 類別的新執行個體。</summary>
            /// <param name="defaultValue">預設值。</param>
            public ViewStatePropertyAttribute(object defaultValue)
            {
                // The default is applied once in the constructor, and only when it is not null.
                DefaultValue = defaultValue;
            }
        }

        #endregion

        /// <summary>
        /// A naming container whose data item is itself. Binding expressions evaluated against it
        /// see its reflected properties plus one extra property for each name in
        /// DataCustomPropertys, each stored in its ViewState. Both indexes are -1.
        /// </summary>
        public class DescriptorDataItemContainer : Control, IDataItemContainer, INamingContainer, System.ComponentModel.ICustomTypeDescriptor
        {
            public object DataItem { get { return this; } }
            public virtual int DataItemIndex { get { return -1; } }
            public virtual int DisplayIndex { get { return -1; } }

            /// <summary>
            /// Override to list the extra property names; the base returns a new empty list, so
            /// nothing is added.
            /// </summary>
            protected virtual List<string> DataCustomPropertys
            {
                get { return new List<string>(); }
            }

            /// <summary>
            /// The TypeDescriptor calls pass noCustomTypeDesc as true, so they describe the class
            /// by reflection instead of calling back into this implementation, which would recurse.
            /// </summary>
            System.ComponentModel.AttributeCollection System.ComponentModel.ICustomTypeDescriptor.GetAttributes()
            {
                return TypeDescriptor.GetAttributes(this, true);
            }

            string System.ComponentModel.ICustomTypeDescriptor.GetClassName()
            {
                return TypeDescriptor.GetClassName(this, true);
            }

            string System.ComponentModel.ICustomTypeDescriptor.GetComponentName()
            {
                return TypeDescriptor.GetComponentName(this, true);
            }

            TypeConverter System.ComponentModel.ICustomTypeDescriptor.GetConverter()
            {
                return TypeDescriptor.GetConverter(this, true);
            }

            EventDescriptor System.ComponentModel.ICustomTypeDescriptor.GetDefaultEvent()
            {
                return TypeDescriptor.GetDefaultEvent(this, true);
            }

            PropertyDescriptor System.ComponentModel.ICustomTypeDescriptor.GetDefaultProperty()
            {
                return TypeDescriptor.GetDefaultProperty(this, true);
            }

            object System.ComponentModel.ICustomTypeDescriptor.GetEditor(Type editorBaseType)
            {
                return TypeDescriptor.GetEditor(this, editorBaseType, true);
            }

            EventDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
            {
                return TypeDescriptor.GetEvents(this, attributes, true);
            }

            EventDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetEvents()
            {
                return TypeDescriptor.GetEvents(this, true);
            }

            PropertyDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
            {
                PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(this, attributes, true);
                return ReorderProperties(properties);
            }

            PropertyDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetProperties()
            {
                PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(this, true);
                return ReorderProperties(properties);
            }

            /// <summary>
            /// Appends one CustomPropertyDescriptor for each custom name after the reflected
            /// descriptors. Example: 5 reflected properties and the names {"Name","Price"} give 7
            /// descriptors, with the custom ones at 5 and 6. Custom names are added whether or not
            /// they pass an attribute filter, and the collection is returned read-only.
            /// </summary>
            private PropertyDescriptorCollection ReorderProperties(PropertyDescriptorCollection properties)
            {
                string[] customs = DataCustomPropertys.ToArray();
                PropertyDescriptor[] newProperties = new PropertyDescriptor[properties.Count + customs.Length];

                for (int i = 0; i < properties.Count; i++)
                    newProperties[i] = properties[i];

                for (int i = properties.Count; i < newProperties.Length; i++)
                    newProperties[i] = new CustomPropertyDescriptor(customs[i - properties.Count]);

                return new PropertyDescriptorCollection(newProperties, true);
            }

            object System.ComponentModel.ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
            {
                return this;
            }

            /// <summary>
            /// Exposes one ViewState entry of the container as a writable property of type object;
            /// GetValue returns null while the entry is unset.
            /// </summary>
            private class CustomPropertyDescriptor : PropertyDescriptor
            {
                private string _columnName;

                public override Type ComponentType
                {
                    get { return typeof(DescriptorDataItemContainer); }
                }

                public override bool IsReadOnly
                {
                    get { return false; }
                }

                public override Type PropertyType
                {
                    get { return typeof(object); }
                }

                internal CustomPropertyDescriptor(string columnName)
                    : base(columnName, null)
                {
                    _columnName = columnName;
                }

                public override bool CanResetValue(object component)
                {
                    return false;
                }

                public override object GetValue(object component)
                {
                    return ((DescriptorDataItemContainer)component).ViewState[_columnName];
                }

                public override void ResetValue(object component)
                {
                }

                public override void SetValue(object component, object value)
                {
                    ((DescriptorDataItemContainer)component).ViewState[_columnName] = value;
                }

                public override bool ShouldSerializeValue(object component)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Looks a key up in the control's own ViewState, then in each ancestor of this class in
        /// turn, and returns the first non-null value, or null if none holds one. Example: with
        /// child and parent unset and the grandparent holding true, the result is true.
        /// </summary>
        public sealed class InheritStateBag
        {
            private readonly UserControl _userControl;

            public object this[string key]
            {
                get
                {
                    if (_userControl.ViewState[key] != null) return _userControl.ViewState[key];
                    object result = null;
                    UserControl userControl = _userControl;
                    while (result == null)
                    {
                        userControl = (UserControl)DataBoundControlHelperFindControl(userControl, typeof(UserControl));
                        if (userControl != null) result = userControl.ViewState[key];
                        else break;
                    }
                    return result;
                }
            }

            internal InheritStateBag(UserControl userControl)
            {
                _userControl = userControl;
            }
        }

        /// <summary>
        /// Session indexer whose key is built from the page GUID key, "_ss_" and the name, so "k1"
        /// and "Cart" give "k1_ss_Cart". Every access calls GetPageGuidKey, so it throws when no
        /// key source exists.
        /// </summary>
        public class GuidSession
        {
            private readonly UserControl _uc;

            internal GuidSession(UserControl uc)
            {
                _uc = uc;
            }

            public object this[string name]
            {
                get
                {
                    return Session[_uc.GetPageGuidKey() + "_ss_" + name];
                }
                set
                {
                    Session[_uc.GetPageGuidKey() + "_ss_" + name] = value;
                }
            }

            private HttpSessionState Session
            {
                get
                {
                    // Uses the control's own Session when it has one, otherwise the current
                    // request's session.
                    if (_uc.Session != null)// Page Control
                        return _uc.Session;
                    else
                        return HttpContext.Current.Session;
                }
            }
        }

    }
}
