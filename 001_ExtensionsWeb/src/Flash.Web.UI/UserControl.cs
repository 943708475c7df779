/*
 * Runs a user control's lifecycle through explicit calls instead of the page lifecycle.
 * ListenEvent takes an event name and a value dictionary and runs matching listeners on descendant
 * UserControls that share this control's RemoteID, then on the control itself. It then creates and
 * data-binds descendants that are new, and raises render on every UserControl descendant and
 * finally on itself. Handlers read and write values through FormState, whose keys are prefixed
 * with FormID and checked by the Circumscription built in InitEventArg. FlashState and
 * LoadFlashViewState save and restore the whole tree's view state, including the names of listener
 * methods, so listeners can be rebound after a reload.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Web;
using System.Web.UI;
using FluorineFx;
using FluorineFx.AMF3;

namespace Flash.Web.UI
{
	public class UserControl : Extensions.Web.UI.UserControl
	{
		private FlashEventArgs _eventArg = null;
		private Circumscription _circumscription = null;

		/// <summary>
		/// These setters reach Page's private _context, _application and _cache fields. They are
		/// built once per type so that CreateIntrinsicPage can give a standalone Page the captured
		/// request's objects.
		/// </summary>
		private static Extensions.Linq.Setter<Page, HttpContext> contextSetter = new Extensions.Linq.ComponentOperator().GetFieldSetter<Page, HttpContext>("_context");
		private static Extensions.Linq.Setter<Page, HttpApplicationState> applicationSetter = new Extensions.Linq.ComponentOperator().GetFieldSetter<Page, HttpApplicationState>("_application");
		private static Extensions.Linq.Setter<Page, System.Web.Caching.Cache> cacheSetter = new Extensions.Linq.ComponentOperator().GetFieldSetter<Page, System.Web.Caching.Cache>("_cache");
		/// <summary>
		/// Captured when the control is constructed, not when Context is read; Page and WholeUrl
		/// both use this captured context.
		/// </summary>
		private HttpContext _context = HttpContext.Current;
		protected override HttpContext Context { get { return _context; } }
		private Page _page = null;
		/// <summary>
		/// Built on first read when no Page has been assigned, so code running outside a page
		/// request still gets a Page tied to the captured context.
		/// </summary>
		public override Page Page { get { if (_page == null) _page = CreateIntrinsicPage(); return _page; } set { _page = value; } }

		private Page CreateIntrinsicPage()
		{
			Page page = new Page();
			// set http context
			new Extensions.Linq.ComponentOperator().SetField<Page, HttpContext>(page, contextSetter, _context);
			new Extensions.Linq.ComponentOperator().SetField<Page, HttpApplicationState>(page, applicationSetter, _context.Application);
			new Extensions.Linq.ComponentOperator().SetField<Page, System.Web.Caching.Cache>(page, cacheSetter, _context.Cache);
			return page;
		}

		public event EventHandler Create;

		public string RemoteID
		{
			// Returns an empty string when nothing is stored. The child walks compare this value
			// to tell descendants already set up under this control from those still to be
			// created.
			get { return ViewState["__VIEWSTATEGUID"] != null ? ViewState["__VIEWSTATEGUID"].ToString() : ""; }
		}

		public string FormID
		{
			get { return ViewState["FormID"] != null ? ViewState["FormID"].ToString() : ""; }
			set { ViewState["FormID"] = value; }
		}

		internal void SetRemoteID(string value)
		{
			ViewState["__VIEWSTATEGUID"] = value;
		}

		internal void InitEventArg(string name, Dictionary<string, object> value)
		{
			// The existing arguments are kept when the name matches, so a second call with the
			// same name and a different dictionary still exposes the first dictionary through
			// FormState. The Circumscription is made once and then reused.
			if (_eventArg == null || _eventArg.Name != name)
				_eventArg = new FlashEventArgs(this, name, value);
			if (_circumscription == null)
				_circumscription = new Circumscription(this);
		}

		/// <summary>
		/// The name is matched against listener keys exactly as given, so when FormID is set the
		/// caller must pass the prefixed form, such as "f1$Click". The returned dictionary is the
		/// same object that was passed in, holding whatever handlers wrote into it.
		/// </summary>
		internal Dictionary<string, object> ListenEvent(string name, Dictionary<string, object> value)
		{
            ChildControlListen(this, name, value);
			InitEventArg(name, value);
			// "$Create" runs CreateControl instead of a listener, and it turns data binding on for
			// ChildControlCreate.
			bool isBind = name == "$Create";
			if (isBind)
				CreateControl();
			else if (Listen.Contains(name))
				Listen.GetListen(name).ExecuteListen(_eventArg);
			ChildControlCreate(this, value, isBind);
			ChildControlRender(this, name, value);
			OnRender(_eventArg);
			return value;
		}

		protected void ChildControlListen(System.Web.UI.Control control, string name, Dictionary<string, object> value)
		{
			// If an InvalidOperationException escapes, the whole walk restarts on the same
			// control, so controls visited before the exception handle the event again.
			try
			{
				// The loop iterates a copy of Controls, so handlers that add or remove children
				// don't break the enumeration. Recursing first means the deepest controls handle
				// the event before their ancestors.
				foreach (System.Web.UI.Control item in new System.Collections.ArrayList(control.Controls))
				{
					ChildControlListen(item, name, value);
					if (item is UserControl)
					{
						UserControl subControl = item as UserControl;
						// Only descendants already stamped with this RemoteID take part; others
						// are treated as new by ChildControlCreate and ChildControlRender.
						if (subControl.RemoteID == RemoteID)
						{
							subControl.InitEventArg(name, value);
							if (name == "$Create")
								subControl.CreateControl();
							else if (subControl.Listen != null && subControl.Listen.Contains(name))
								subControl.Listen.GetListen(name).ExecuteListen(subControl._eventArg);
						}
					}
				}
			}
			catch (InvalidOperationException) { ChildControlListen(control, name, value); }
		}

		/// <summary>
		/// isBind tells each level whether data-bound children should be bound. It starts true only
		/// for "$Create", a newly created UserControl turns it on for its subtree, and a data-bound
		/// control turns it off below itself once bound.
		/// </summary>
		protected void ChildControlCreate(System.Web.UI.Control control, Dictionary<string, object> value, bool isBind)
		{
			foreach (System.Web.UI.Control item in new System.Collections.ArrayList(control.Controls))
			{
				bool bindFlag = isBind;
				if (item is UserControl)
				{
					UserControl subControl = item as UserControl;
					// A different RemoteID marks a UserControl not yet created under this control:
					// it is stamped, created through a "$Create" event over the same dictionary,
					// and its subtree is bound.
					if (subControl.RemoteID != RemoteID)
					{
						subControl.SetRemoteID(RemoteID);
						subControl.InitEventArg("$Create", value);
						subControl.CreateControl();
						bindFlag = true;
					}
				}
				else if (isBind && item is System.Web.UI.WebControls.BaseDataBoundControl)
				{
					EnsureControlDataBound(item as System.Web.UI.WebControls.BaseDataBoundControl);
					bindFlag = false;
				}
				else if (isBind && item is System.Web.UI.WebControls.BaseDataList)
				{
					EnsureControlDataBound(item as System.Web.UI.WebControls.BaseDataList);
					bindFlag = false;
				}
				ChildControlCreate(item, value, bindFlag);
			}
		}

		/// <summary>
		/// A UserControl descendant that still carries another RemoteID is first stamped and
		/// created, then given this event's arguments before OnRender.
		/// </summary>
		protected void ChildControlRender(System.Web.UI.Control control, string name, Dictionary<string, object> value)
		{
			foreach (System.Web.UI.Control item in new System.Collections.ArrayList(control.Controls))
			{
				ChildControlRender(item, name, value);
				if (item is UserControl)
				{
					UserControl subControl = item as UserControl;
					if (subControl.RemoteID == RemoteID)
					{
						subControl.InitEventArg(name, value);
						subControl.OnRender(subControl._eventArg);
					}
					else
					{
						subControl.SetRemoteID(RemoteID);
						subControl.InitEventArg("$Create", value);
						subControl.CreateControl();
						subControl.InitEventArg(name, value);
						subControl.OnRender(subControl._eventArg);
					}
				}
			}
		}

		/// <summary>
		/// Climbs NamingContainer until it finds a UserControl with a non-empty FormID, returning
		/// "" at the Page or at a null container. Example: a control nested inside a UserControl
		/// whose FormID is "f1" gets "f1".
		/// </summary>
		private static string FindContainerFormID(System.Web.UI.Control control)
		{
			System.Web.UI.Control container = control;
			string formID = "";
			if (control == control.Page) return "";
			while (formID == "" && container != control.Page)
			{
				container = container.NamingContainer;
				if (container == null) return "";
				if (container is UserControl)
					formID = (container as UserControl).FormID;
			}
			return formID;
		}

		/// <summary>
		/// InitEventArg must run first, since it builds _eventArg and _circumscription. FormID is
		/// settled before OnCreate so value keys get the right prefix. Only values written inside
		/// OnCreate are recorded, and OnLoad follows creation.
		/// </summary>
		private void CreateControl()
		{
			Listen = new FlashListenCollection(this);
			if (FormID == "")
				FormID = FindContainerFormID(this);
			_circumscription.BeginRecord();
			OnCreate(_eventArg);
			_circumscription.EndRecord();
			OnLoad(_eventArg);
		}

		protected virtual void OnCreate(FlashEventArgs e)
		{
			if (Create != null)
				Create(this, e);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
		}

		protected virtual void OnRender(FlashEventArgs e)
		{
			// Raises the control's PreRender event, passing the Flash arguments.
			base.OnPreRender(e);
		}

		public string WholeUrl(string relativeUrl)
		{
			// Joins the captured request's scheme, its authority (host plus any non-default port)
			// and the application-resolved path.
			return Context.Request.Url.Scheme + "://" + Context.Request.Url.Authority + ResolveUrl(relativeUrl);
		}

		protected FlashEventArgs.FlashValue FormState
		{
			// _eventArg is set only by InitEventArg, so this is usable only after an event has
			// started.
			get { return _eventArg.Value; }
		}

		internal Pair FlashState
		{
			// Gives a tree of Pairs that mirrors the control tree: First holds a control's saved
			// view state and Second holds its children's Pairs by position.
			get { return SaveFlashViewState(this); }
		}

		/// <summary>
		/// Replaced by CreateControl and by LoadChildViewState, and it must be set before
		/// FlashState is read for a UserControl that has an ID.
		/// </summary>
		protected UserControl.FlashListenCollection Listen;

		public class FlashListenCollection
		{
			private Dictionary<string, FlashListen> _events;
			private UserControl _control;
			public FlashListenCollection(UserControl control)
			{
				_events = new Dictionary<string, FlashListen>();
				_control = control;
			}

			/// <summary>
			/// Keys get the FormID prefix, and an entry is created on first access so handlers can
			/// be attached with +=. Example: with FormID "f1", this["Click"] is stored under
			/// "f1$Click".
			/// </summary>
			public FlashListen this[string name]
			{
				get
				{
					string fullname = _control.GetListenName(name);
					if (!_events.ContainsKey(fullname) || _events[fullname] == null)
						_events[fullname] = new FlashListen();
					return _events[fullname];
				}
			}

			/// <summary>
			/// Takes the full, already prefixed name and throws KeyNotFoundException if it is
			/// absent, so callers test Contains first.
			/// </summary>
			internal FlashListen GetListen(string name)
			{
				return _events[name];
			}

			internal bool Contains(string name)
			{
				return _events.ContainsKey(name) && _events[name] != null;
			}

			/// <summary>
			/// Reads the event's backing delegate field, which is not reachable from outside
			/// FlashListen.
			/// </summary>
			private static Extensions.Linq.Getter<FlashListen, OnListen> listenGetter = new Extensions.Linq.ComponentOperator().GetFieldGetter<FlashListen, OnListen>("Listen");

			/// <summary>
			/// Keeps only the method names in the invocation list, not their targets, and returns
			/// null when nothing is attached.
			/// </summary>
			private static string[] GetListenMethodNames(FlashListen listen)
			{
				string[] names = null;
				Delegate listenDelegate = new Extensions.Linq.ComponentOperator().GetField<FlashListen, OnListen>(listen, listenGetter);
				if (listenDelegate != null)
				{
					Delegate[] ds = listenDelegate.GetInvocationList();
					names = new string[ds.Length];
					for (int i = 0; i < ds.Length; i++)
						names[i] = ds[i].Method.Name;
				}
				return names;
			}

            /// <summary>
            /// Makes one Pair per entry, holding the key and its method names. Returns null rather
            /// than an empty array when there are no entries.
            /// </summary>
            internal Pair[] SaveListenState()
            {
                Pair[] state = null;
                if (_events.Count > 0)
                {
                    state = new Pair[_events.Count];
                    int i = 0;
                    foreach (KeyValuePair<string, FlashListen> item in _events)
                    {
                        state[i] = new Pair(item.Key, GetListenMethodNames(item.Value));
                        i++;
                    }
                }
                return state;
            }

			/// <summary>
			/// Each saved name is looked up as a non-public instance method on the control's
			/// runtime type and bound to this control. Names not found that way, such as public
			/// methods, are skipped, and entries saved with no handlers are left out. Add throws on
			/// a duplicate key, so this needs the fresh collection that LoadChildViewState creates.
			/// </summary>
			internal void LoadListenState(Pair[] savedState)
			{
				if (savedState != null)
					foreach (var item in savedState)
						if (item.Second != null)
						{
							string[] names = item.Second as string[];
							_events.Add(item.First.ToString(), new FlashListen());
							foreach (string name in names)
							{
								MethodInfo mi = _control.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance);
								if(mi != null)
									_events[item.First.ToString()].Listen += Delegate.CreateDelegate(typeof(OnListen), _control, mi) as OnListen;
							}
						}
			}
		}

		public class FlashListen
		{
			public event OnListen Listen;
			internal void ExecuteListen(FlashEventArgs e)
			{
				if (Listen != null) Listen(e);
			}
		}

		public delegate void OnListen(FlashEventArgs e);

		public class FlashEventArgs : EventArgs
		{
			private FlashValue _value;
			public FlashValue Value { get { return _value; } }
			private string _name;
			public string Name { get { return _name; } }
			public FlashEventArgs(UserControl control, string name, Dictionary<string, object> value)
			{
				_name = name;
				_value = new FlashValue(control, value);
			}

			public class FlashValue
			{
				private Dictionary<string, object> _value;
				private UserControl _control;
				public FlashValue(UserControl control, Dictionary<string, object> value)
				{
					_value = value;
					_control = control;
				}

				public object this[string key]
				{
					get
					{
						// Throws when the Circumscription rejects the key, returns null for a
						// missing key, and otherwise reads the FormID-prefixed entry.
						if (!_control._circumscription.CheckValueName(key))
							throw new FlashValueException(key);
						string fullname = _control.GetListenName(key);
						if (_value.ContainsKey(fullname))
							return _value[fullname];
						else
							return null;
					}
					set
					{
						if (!_control._circumscription.CheckValueName(key))
							throw new FlashValueException(key);
						// While CreateControl is recording, the unprefixed key is noted. The write
						// goes to the shared event dictionary that ListenEvent returns.
						if (_control._circumscription.IsRecording)
							_control._circumscription.RecordValueName(key);
						_value[_control.GetListenName(key)] = value;
					}
				}
			}
		}

		private string GetListenName(string name)
		{
			// Example: FormID "f1" and name "Click" give "f1$Click", while an empty FormID leaves
			// the name unchanged.
			return FormID != "" ? FormID + "$" + name : name;
		}

        private delegate void LoadViewStateExtension(System.Web.UI.Control control, object savedState);
		private delegate object SaveViewStateExtension(System.Web.UI.Control control);

        internal static Extensions.Linq.Getter<System.Web.UI.Control, System.Web.UI.StateBag> ViewStateGetter = new Extensions.Linq.ComponentOperator().GetPropertyGetter<System.Web.UI.Control, System.Web.UI.StateBag>("ViewState");

        /// <summary>
        /// These delegates call Control's non-public SaveViewState and LoadViewState(object) on any
        /// control, so the tree's state can be handled from here.
        /// </summary>
        private static SaveViewStateExtension SaveViewStateExtensionMethod = new Extensions.Linq.ComponentOperator().ConvertToExtensionMethod<System.Web.UI.Control, UserControl.SaveViewStateExtension>("SaveViewState", null, BindingFlags.Instance | BindingFlags.NonPublic);
        private static LoadViewStateExtension LoadViewStateExtensionMethod = new Extensions.Linq.ComponentOperator().ConvertToExtensionMethod<System.Web.UI.Control, UserControl.LoadViewStateExtension>("LoadViewState", new Type[] { typeof(object) }, BindingFlags.Instance | BindingFlags.NonPublic);

		private static void TrackControlViewState(System.Web.UI.Control control)
		{
			var stateBag = new Extensions.Linq.ComponentOperator().GetProperty<System.Web.UI.Control, System.Web.UI.StateBag>(control, ViewStateGetter);
			// Marking the bag dirty makes SaveViewState include every item, not only those changed
			// after tracking began.
			stateBag.SetDirty(true);
		}

		private static Pair SaveFlashViewState(System.Web.UI.Control control)
		{
			object savedState = SaveControlViewState(control);
			Pair[] childSavedState = null;
			if (control.HasControls())
			{
				childSavedState = new Pair[control.Controls.Count];
				for (int i = 0; i < control.Controls.Count; i++)
					childSavedState[i] = SaveFlashViewState(control.Controls[i]);
			}
			return new Pair(savedState, childSavedState);
		}

		/// <summary>
		/// Saved child entries are read by position, so the tree must have the same children in the
		/// same order as when FlashState was taken. Binding starts on for the whole tree.
		/// </summary>
		internal static void LoadFlashViewState(System.Web.UI.Control control, Pair state, string name, Dictionary<string, object> value)
		{
			LoadControlViewState(control, state.First);
			LoadChildViewState(control, state, name, value, true);
		}

		/// <summary>
		/// At each level, a UserControl first rebuilds its listeners from view state that was
		/// already loaded. Each child's own state is then loaded and its binding flag decided, the
		/// UserControl's OnLoad runs, and only then does the walk descend. OnLoad therefore sees
		/// its direct children's state but not deeper state.
		/// </summary>
		private static void LoadChildViewState(System.Web.UI.Control control, Pair state, string name, Dictionary<string, object> value, bool isBind)
		{
			UserControl subControl = null;
			if (control is UserControl)
			{
				subControl = control as UserControl;
				subControl.Listen = new FlashListenCollection(subControl);
				subControl.LoadListenState();
			}
			if (state.Second != null && control.HasControls())
			{
				Pair[] savedChildren = state.Second as Pair[];
				// A data-bound child is bound here and its subtree walks with binding off; once
				// binding is off, it stays off further down.
				bool[] bindFlag = new bool[control.Controls.Count];
				for (int i = 0; i < control.Controls.Count; i++)
				{
					if (isBind)
					{
						if (control.Controls[i] is System.Web.UI.WebControls.BaseDataBoundControl)
						{
							EnsureControlDataBound(control.Controls[i] as System.Web.UI.WebControls.BaseDataBoundControl);
							bindFlag[i] = false;
						}
						else if (control.Controls[i] is System.Web.UI.WebControls.BaseDataList)
						{
							EnsureControlDataBound(control.Controls[i] as System.Web.UI.WebControls.BaseDataList);
							bindFlag[i] = false;
						}
						else
							bindFlag[i] = true;
					}
					else
						bindFlag[i] = isBind;
					LoadControlViewState(control.Controls[i], savedChildren[i].First);
				}
				if (subControl != null)
				{
					subControl.InitEventArg(name, value);
					subControl.OnLoad(subControl._eventArg);
				}
				for (int i = 0; i < control.Controls.Count; i++)
					LoadChildViewState(control.Controls[i], savedChildren[i], name, value, bindFlag[i]);
			}
			else
				if (subControl != null)
				{
					subControl.InitEventArg(name, value);
					subControl.OnLoad(subControl._eventArg);
				}
		}

		private static object SaveControlViewState(System.Web.UI.Control control)
		{
			// Controls without an ID save nothing and return null, which LoadControlViewState
			// skips. A UserControl first writes its listener names into ViewState so they are
			// saved with the rest.
			if (!string.IsNullOrEmpty(control.ID))
			{
				if (control is UserControl)
				{
					UserControl userControl = control as UserControl;
					userControl.SaveListenState();
				}
				TrackControlViewState(control);
				return SaveViewStateExtensionMethod(control);
			}
			else
				return null;
		}

		private static void LoadControlViewState(System.Web.UI.Control control, object savedState)
		{
			if (savedState != null)
				LoadViewStateExtensionMethod(control, savedState);
		}

		private static void EnsureControlDataBound(System.Web.UI.WebControls.BaseDataBoundControl control)
		{
			try
			{
				// Binds only when a DataSourceID is set, and any exception is discarded so the
				// walk carries on.
				if (control.DataSourceID.Length > 0)
					control.DataBind();
			}
			catch { }
		}

		private static void EnsureControlDataBound(System.Web.UI.WebControls.BaseDataList control)
		{
			try
			{
				if (control.DataSourceID.Length > 0)
					control.DataBind();
			}
			catch { }
		}

		private void SaveListenState()
		{
			ViewState["ListenState"] = Listen.SaveListenState();
		}

		private void LoadListenState()
		{
			Listen.LoadListenState((Pair[])ViewState["ListenState"]);
		}

	}
}
