using System;
using System.Collections.Generic;
using System.Web.Compilation;
using System.Web.UI;
using FluorineFx;

namespace Flash.Web.UI
{
	/// <summary>The service the Flash remoting gateway calls: runs an event of a Flash <see cref="UserControl"/>, its state in the server cache under RemoteID.</summary>
	[RemotingService]
	public class FlashService
	{
		/// <summary>Runs the event on the control (virtual path or type name); "$Create" makes a new RemoteID. Returns the values and the RemoteID.</summary>
		public Pair ListenEvent(string control, string remoteID, string name, Dictionary<string, object> value)
		{
			// An .ascx path is compiled through the build manager; anything else is resolved as a
			// type name and throws if it is not found.
			Type type = control.EndsWith(".ascx", StringComparison.OrdinalIgnoreCase) ? BuildManager.GetCompiledType(control) : BuildManager.GetType(control, true);
			if (!typeof(UserControl).IsAssignableFrom(type))
				throw new InvalidCastException(type.FullName + " is not a Flash UserControl.");
			UserControl userControl = (UserControl)Activator.CreateInstance(type);
			// The ID also decides whether SaveControlViewState saves anything for the control.
			userControl.ID = type.Name; // state is saved for controls with an ID
			userControl.InitializeAsUserControl(userControl.Page);
			// "$Create" starts new state under a fresh Guid; any other event needs the state an
			// earlier call cached under remoteID, still unexpired.
			if (name == "$Create")
				userControl.SetRemoteID(Guid.NewGuid().ToString());
			else
				UserControl.LoadFlashViewState(userControl, (Pair)userControl.Page.Cache.Get("ViewState_" + remoteID), name, value);
			value = userControl.ListenEvent(name, value);
			// as GuidCachePageStatePersister caches a page's state
			userControl.Page.Cache.Insert("ViewState_" + userControl.RemoteID, userControl.FlashState, null, System.Web.Caching.Cache.NoAbsoluteExpiration, CachePage.ExtensionsConfigSection.CacheTimeout);
			return new Pair(value, userControl.RemoteID);
		}
	}
}
