/*
 * Loads one HolderSource child for each nesting depth ("layer") of route managers and records the
 * chosen names in a per-request route path such as "~/a/b/". The first request picks a name from
 * route data or DefaultLoadName. ReloadToManagedRoute resets that path and sends a
 * "ChangeManagedRoute+N" message. The manager at layer N switches its loaded holder, adds its name
 * to the path, then sends "+N+1", so the change passes down layer by layer. ReloadPosition holds
 * the path and an in-cascade flag in HttpContext.Items.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using System.Reflection;
using Extensions.Web.UI;
using System.Security.Permissions;
using System.Security;
using System.Web.Routing;
using Extensions.Linq;
namespace Extensions.Web.UI.WebControls
{
	public abstract class RouteManager : UserControl
	{
		/// <summary>
		/// Binds UserControl's non-public instance SendMessage(string, object[]) to a delegate, so
		/// the static ReloadToManagedRoute can send messages from controls that are not
		/// RouteManagers.
		/// </summary>
		private static RouteManager.SendMessageExtension SendMessageExtensionMethod = (new ComponentOperator()).ConvertToExtensionMethod<UserControl, RouteManager.SendMessageExtension>("SendMessage", new Type[]
		{
			typeof(string),
			typeof(object[])
		}, BindingFlags.Instance | BindingFlags.NonPublic);

		private RouteManager _parentManager;

		private HolderSource _holderSource;

		/// <summary>
		/// Computed once and cached in ViewBag. It is 0 when no parent manager is found, else the
		/// parent's layer plus one, so nested managers count 0, 1, 2 downward.
		/// </summary>
		protected int LayerNumber
		{
			get
			{
				if (ViewBag.LayerNumber == null)
				{
					if (ParentManager == null)
					{
						ViewBag.LayerNumber = 0;
					}
					else
					{
						ViewBag.LayerNumber = ParentManager.LayerNumber + 1;
					}
				}
				return (int)ViewBag.LayerNumber;
			}
		}

		/// <summary>
		/// Takes the Route of the HolderSource that DataBoundControlHelperFindControl finds by
		/// type. Only a non-null result is cached, so a miss is looked up again on the next access.
		/// </summary>
		protected RouteManager ParentManager
		{
			get
			{
				if (this._parentManager == null)
				{
					HolderSource holderSource = (HolderSource)DataBoundControlHelperFindControl(this, typeof(HolderSource));
					if (holderSource != null)
					{
						this._parentManager = holderSource.Route;
					}
				}
				return this._parentManager;
			}
		}

		[ViewStateProperty("")]
		protected string LoadedHolderSourceID
		{
			get;
			set;
		}

		[ViewStateProperty("")]
		public string LayerName
		{
			get;
			protected set;
		}

		[ViewStateProperty("")]
		public string DefaultLoadName
		{
			get;
			set;
		}

		protected override void OnInit(EventArgs e)
		{
			base.MessageNotify += RouteManager_MessageNotify;
			base.OnInit(e);
		}

		protected override void OnLoad(EventArgs e)
		{
			// On a first request the manager registers itself unless a cascade is running, because
			// ChangeManagedRouteLoadedHolderSource then does that work. It relies on
			// _holderSource, which GetLayerNameWithHolderSource sets as a side effect.
			if (!base.IsPostBack)
			{
				LayerName = GetLayerNameWithHolderSource();
				if (!string.IsNullOrEmpty(this.LayerName))
				{
					if (!ReloadPosition.IsMessageNotify)
					{
						this._holderSource.Route = this;
						ReloadPosition.AddRoutePathEnd(this.LayerNumber, this.LayerName);
						this._holderSource.IsLoad = true;
						this.LoadedHolderSourceID = this._holderSource.ID;
					}
				}
			}
			else
			{
				// ReloadPosition lives only for one request, so each postback must add this
				// layer's name to the path again.
				if (!string.IsNullOrEmpty(LoadedHolderSourceID))
				{
					ReloadPosition.AddRoutePathEnd(this.LayerNumber, this.LoadedHolderSourceID);
				}
			}
			base.OnLoad(e);
		}

		/// <summary>
		/// Uses the route value at this layer only when a HolderSource with that name shares this
		/// manager's NamingContainer. Otherwise it falls back to DefaultLoadName under the same
		/// check. It returns "" when neither matches.
		/// </summary>
		private string GetLayerNameWithHolderSource()
		{
			int layerNumber = this.LayerNumber;
			if (this.Page.RouteData.Values.Count > layerNumber)
			{
				string layerName = this.Page.RouteData.Values[System.Web.Routing.RouteManager.GetRouteKey(layerNumber)].ToString();
				this._holderSource = (HolderSource)UserControl.DataBoundControlHelperFindControl(this, layerName);
				if (this._holderSource != null && (this._holderSource.NamingContainer == this.NamingContainer))
				{
					return layerName;
				}
			}
			this._holderSource = (HolderSource)UserControl.DataBoundControlHelperFindControl(this, this.DefaultLoadName);
			if (this._holderSource != null && (this._holderSource.NamingContainer == this.NamingContainer))
			{
				return this.DefaultLoadName;
			}
			else return "";
		}

		internal static void ReloadToManagedRoute(UserControl control, bool? reLast, string[] routeValues)
		{
			// When reLast is null, the current path decides. For example, routeValues ["a","b"]
			// against path "~/a/b/" first reloads to ["a"]; that inner call gets reLast false, so
			// it goes no further. Then the full ["a","b"] reload runs.
			if ((reLast ?? ReloadPosition.CompareCurrentRoutePath(routeValues)) && routeValues.Length > 0)
			{
				List<string> tmpRouteValues = new List<string>(routeValues);
				tmpRouteValues.RemoveAt(tmpRouteValues.Count - 1);
				ReloadToManagedRoute(control, false, tmpRouteValues.ToArray());
			}
			if (control is RouteManager)
			{
				((RouteManager)control).ReloadToManagedRoute(routeValues);
			}
			else
			{
				// The flag is reset in finally so a throwing handler does not leave later loads
				// treated as part of a cascade.
				ReloadPosition.IsMessageNotify = true;
				ReloadPosition.InitRoutePath();
				try
				{
					SendMessageExtensionMethod(control, "ChangeManagedRoute+0", routeValues);
				}
				finally
				{
					ReloadPosition.IsMessageNotify = false;
				}
			}
		}

		internal static string GetCurrentManagedRoutePath()
		{
			return ReloadPosition.CurrentRoutePath;
		}

		internal void ReloadToManagedRoute(string[] routeValues)
		{
			ReloadPosition.IsMessageNotify = true;
			ReloadPosition.InitRoutePath();
			try
			{
				// Layer 0 applies the change itself before sending the "+0" message.
				if (this.LayerNumber == 0)
				{
					ChangeManagedRouteLoadedHolderSource(routeValues);
				}
				this.SendMessage("ChangeManagedRoute+0", routeValues);
			}
			finally
			{
				ReloadPosition.IsMessageNotify = false;
			}
		}

		protected void RouteManager_MessageNotify(object sender, CommandEventArgs e)
		{
			// Each manager acts only on the command carrying its own layer number.
			if (e.CommandName == "ChangeManagedRoute+" + this.LayerNumber.ToString())
			{
				this.ChangeManagedRouteLoadedHolderSource((string[])e.CommandArgument);
			}
		}

		private void ChangeManagedRouteLoadedHolderSource(string[] routeValues)
		{
			// A route shorter than the layers falls back to the default. For example, at layer 1
			// with ["a"], DefaultLoadName is used.
			string changeName = this.LayerNumber < routeValues.Length ? routeValues[this.LayerNumber] : this.DefaultLoadName;
			if (changeName != this.LoadedHolderSourceID)
			{
				HolderSource currentHolderSource = (HolderSource)UserControl.DataBoundControlHelperFindControl(this, this.LoadedHolderSourceID);
				if (currentHolderSource != null && currentHolderSource.IsLoad)
				{
					currentHolderSource.IsLoad = false;
				}
				HolderSource changeHolderSource = (HolderSource)UserControl.DataBoundControlHelperFindControl(this, changeName);
				if (changeHolderSource != null)
				{
					changeHolderSource.Route = this;
					ReloadPosition.AddRoutePathEnd(this.LayerNumber, changeName);
					if (!changeHolderSource.IsLoad)
					{
						changeHolderSource.IsLoad = true;
					}
					this.LoadedHolderSourceID = changeHolderSource.ID;
				}
				else
				{
					// No holder matched, so no name is recorded and this layer adds nothing to the
					// path.
					this.LoadedHolderSourceID = "";
				}
			}
			else
			{
				if (!string.IsNullOrEmpty(LoadedHolderSourceID))
				{
					ReloadPosition.AddRoutePathEnd(this.LayerNumber, this.LoadedHolderSourceID);
				}
			}
			int layerNumber = this.LayerNumber + 1;
			// Passes the same values on to the next layer, whether or not this layer changed.
			this.SendMessage("ChangeManagedRoute+" + layerNumber.ToString(), routeValues);
		}

		class ReloadPosition
		{
			private static ReloadPosition Current
			{
				get
				{
					ReloadPosition result;
					// Created lazily on first use in a request, starting from "~/" with the
					// cascade flag off.
					if (!HttpContext.Current.Items.Contains(typeof(ReloadPosition)))
					{
						result = new ReloadPosition();
						result.isMessageNotify = false;
						result.currentRoutePath = "~/";
						HttpContext.Current.Items.Add(typeof(ReloadPosition), result);
					}
					else
					{
						result = (ReloadPosition)HttpContext.Current.Items[typeof(ReloadPosition)];
					}
					return result;
				}
			}

			private bool isMessageNotify;

			internal static bool IsMessageNotify
			{
				get
				{
					return ReloadPosition.Current.isMessageNotify;
				}
				set
				{
					ReloadPosition.Current.isMessageNotify = value;
				}
			}

			private string currentRoutePath;

			internal static string CurrentRoutePath
			{
				get
				{
					return ReloadPosition.Current.currentRoutePath;
				}
				private set
				{
					ReloadPosition.Current.currentRoutePath = value;
				}
			}

			internal static void InitRoutePath()
			{
				ReloadPosition.CurrentRoutePath = "~/";
			}

			internal static void AddRoutePathEnd(int layerNumber, string layerName)
			{
				// A name is added only at the next free depth. With "~/a/" the count is 1, so
				// layer 1 gives "~/a/b/", while layers 0 or 2 leave the path unchanged.
				int count = ReloadPosition.CurrentRoutePath.TrimStart("~".ToCharArray()).Split("/".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).Length;
				if (layerNumber == count)
				{
					ReloadPosition.CurrentRoutePath = ReloadPosition.CurrentRoutePath + layerName + "/";
				}
			}

			internal static bool CompareCurrentRoutePath(string[] routeValues)
			{
				string[] currentRouteValues = ReloadPosition.CurrentRoutePath.TrimStart("~".ToArray()).Split("/".ToArray(), StringSplitOptions.RemoveEmptyEntries);
				if (routeValues.Length != currentRouteValues.Length)
				{
					return false;
				}
				for (int i = 0; i < routeValues.Length; i++)
				{
					// The comparison ignores case.
					if (routeValues[i].ToLower() != currentRouteValues[i].ToLower())
					{
						return false;
					}
				}
				return true;
			}
		}

		private delegate void SendMessageExtension(UserControl control, string command, params object[] arguments);
	}
}
