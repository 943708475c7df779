/*
 * Extension methods on HttpResponse that split a slash-separated path into segments, then either
 * redirect to the matching managed route or reload a user control for it. A path with no "~" and
 * no "/" is treated as relative to the current managed route path from
 * Extensions.Web.UI.WebControls.RouteManager. Redirects turn the segments into route values
 * through System.Web.Routing.RouteManager. The ReloadToManagedRoute overloads all pass through
 * dictionary and array helpers, which set a static route model on UserControl around the reload
 * call.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web.UI.WebControls;
using Extensions.Web.UI.WebControls;
using System.Web.Routing;
using System.Web.Configuration;

namespace System.Web
{
    public static class HttpResponseExtensions
    {
        #region Methods (17) 

        public static void RedirectToManagedRoute(this HttpResponse response, string routePath)
        {
            // Leading "~" characters are trimmed and empty segments are dropped. For example,
            // "~/shop/item/" gives ["shop", "item"], which goes to route "b".
            var routeValues = GetFullRoutePath(routePath).TrimStart("~".ToArray())
                                        .Split("/".ToArray(), StringSplitOptions.RemoveEmptyEntries);
            RedirectToManagedRoute(response, routeValues);
        }

        private static void RedirectToManagedRoute(this HttpResponse response, params string[] routeValues)
        {
            // Zero segments, or a single blank one, redirect to the site root instead of a managed
            // route.
            if (routeValues.Length == 0 || routeValues.Length == 1 && string.IsNullOrWhiteSpace(routeValues[0])) 
                response.Redirect("~/");
            else
            {
                string routeName;
                var nameValues = System.Web.Routing.RouteManager.GetManagedRouteValues(routeValues, out routeName);
                response.RedirectToRoute(routeName, nameValues);
            }
        }

        public static void RedirectToManagedRoutePermanent(this HttpResponse response, string routePath)
        {
            // Splits the path the same way as RedirectToManagedRoute, but the redirects here are
            // permanent (HTTP 301).
            var routeValues = GetFullRoutePath(routePath).TrimStart("~".ToArray())
                                        .Split("/".ToArray(), StringSplitOptions.RemoveEmptyEntries);
            RedirectToManagedRoutePermanent(response, routeValues);
        }

        private static void RedirectToManagedRoutePermanent(this HttpResponse response, params string[] routeValues)
        {
            if (routeValues.Length == 0 || routeValues.Length == 1 && string.IsNullOrWhiteSpace(routeValues[0])) 
                response.RedirectPermanent("~/");
            else
            {
                string routeName;
                var nameValues = System.Web.Routing.RouteManager.GetManagedRouteValues(routeValues, out routeName);
                response.RedirectToRoutePermanent(routeName, nameValues);
            }
        }

        /// <summary>
        /// Only a bare name such as "edit" is made relative. A path containing "~" or "/" is
        /// returned unchanged, and so is a bare name when there is no current managed path.
        /// </summary>
        private static string GetFullRoutePath(string routePath)
        {
            #region not start with ~ and not contains /

            if (!routePath.StartsWith("~") && !routePath.Contains("/"))
            {
                var fullRoutePath = Extensions.Web.UI.WebControls.RouteManager.GetCurrentManagedRoutePath();
                if (!string.IsNullOrEmpty(fullRoutePath))
                {
                    // At the root, the name is appended directly: "~/" and "edit" give "~/edit/".
                    // An empty name gives "~/".
                    if (fullRoutePath == "~/")
                    {
                        if (!string.IsNullOrEmpty(routePath))
                            return fullRoutePath + routePath + "/";
                        return fullRoutePath;
                    }

                    // Otherwise the last segment of the current path is replaced. "~/shop/list/"
                    // and "edit" give "~/shop/edit/"; "~/shop/" and "edit" give "~/edit/".
                    fullRoutePath = fullRoutePath.TrimEnd("/".ToCharArray());
                    fullRoutePath = fullRoutePath.Remove(fullRoutePath.LastIndexOf("/"));

                    if (!string.IsNullOrEmpty(routePath))
                        return fullRoutePath + "/" + routePath + "/";
                    return fullRoutePath + "/";
                }
            }
            return routePath;

            #endregion 
        }

        /// <summary>
        /// Turns a model into name-value pairs. Null gives null, and a dictionary is used as is. A
        /// value whose type is not a class, such as an int or a struct, gives null. Otherwise every
        /// readable public property is read. A property whose getter throws is skipped, which also
        /// skips indexers, since they fail when read with a null index array.
        /// </summary>
        private static IDictionary<string, object> ParseObjectToDictionary(object model)
        {
            if (model == null) return null;
            if (model is IDictionary<string, object>)
                return model as IDictionary<string, object>;
            var type = model.GetType();
            if (!type.IsClass) 
                return null;
            var dictionary = new Dictionary<string, object>();
            foreach (var property in type.GetProperties().Where(a => a.CanRead))
            {
                try
                {
                    dictionary.Add(property.Name, property.GetValue(model, null));
                }
                catch
                {
                }
            }
            return dictionary;
        }

        /// <summary>
        /// Reload a control
        /// </summary>
        /// <param name="response"></param>
        /// <param name="control"></param>
        /// <param name="routePath"></param>
        public static void ReloadToManagedRoute(this HttpResponse response, Extensions.Web.UI.UserControl control, string routePath)
        {
            // reLast is passed as null, which is distinct from false, to the reload call.
            ReloadToManagedRouteByObject(response, control, null, routePath, null);
        }

        /// <summary>
        /// Reload a control
        /// </summary>
        /// <param name="response"></param>
        /// <param name="control"></param>
        /// <param name="reLast"></param>
        /// <param name="routePath"></param>
        public static void ReloadToManagedRoute(this HttpResponse response, Extensions.Web.UI.UserControl control, bool reLast, string routePath)
        {
            ReloadToManagedRouteByObject(response, control, reLast, routePath, null);
        }

        /// <summary>
        /// Reload a control bt model object
        /// </summary>
        /// <param name="response"></param>
        /// <param name="control"></param>
        /// <param name="routePath"></param>
        /// <param name="model"></param>
        public static void ReloadToManagedRoute(this HttpResponse response, Extensions.Web.UI.UserControl control, string routePath, object model)
        {
            // The model is converted to a dictionary by ParseObjectToDictionary inside
            // ReloadToManagedRouteByObject.
            ReloadToManagedRouteByObject(response, control, null, routePath, model);
        }

        /// <summary>
        /// Reload a control bt model dictionary
        /// </summary>
        /// <param name="response"></param>
        /// <param name="control"></param>
        /// <param name="routePath"></param>
        /// <param name="model"></param>
        public static void ReloadToManagedRoute(this HttpResponse response, Extensions.Web.UI.UserControl control, string routePath, IDictionary<string, object> model)
        {
            ReloadToManagedRouteByDictionary(response, control, null, routePath, model);
        }

        /// <summary>
        /// Reload a control bt model object
        /// </summary>
        /// <param name="response"></param>
        /// <param name="control"></param>
        /// <param name="reLast"></param>
        /// <param name="routePath"></param>
        /// <param name="model"></param>
        public static void ReloadToManagedRoute(this HttpResponse response, Extensions.Web.UI.UserControl control, bool reLast, string routePath, object model)
        {
            // The model is parsed here and again inside ReloadToManagedRouteByObject. The second
            // pass returns the dictionary unchanged, or null stays null.
            ReloadToManagedRouteByObject(response, control, reLast, routePath, ParseObjectToDictionary(model));
        }

        /// <summary>
        /// Reload a control bt model dictionary
        /// </summary>
        /// <param name="response"></param>
        /// <param name="control"></param>
        /// <param name="reLast"></param>
        /// <param name="routePath"></param>
        /// <param name="model"></param>
        public static void ReloadToManagedRoute(this HttpResponse response, Extensions.Web.UI.UserControl control, bool reLast, string routePath, IDictionary<string, object> model)
        {
            ReloadToManagedRouteByDictionary(response, control, reLast, routePath, model);
        }
        
        /// <summary>
        /// Reload a control bt model object
        /// </summary>
        /// <param name="response"></param>
        /// <param name="control"></param>
        /// <param name="reLast"></param>
        /// <param name="routePath"></param>
        /// <param name="model"></param>
        private static void ReloadToManagedRouteByObject(this HttpResponse response, Extensions.Web.UI.UserControl control, bool? reLast, string routePath, object model)
        {
            ReloadToManagedRouteByDictionary(response, control, reLast, routePath, ParseObjectToDictionary(model));
        }

        /// <summary>
        /// Reload a control bt model dictionary
        /// </summary>
        /// <param name="response"></param>
        /// <param name="control"></param>
        /// <param name="reLast"></param>
        /// <param name="routePath"></param>
        /// <param name="model"></param>
        private static void ReloadToManagedRouteByDictionary(this HttpResponse response, Extensions.Web.UI.UserControl control, bool? reLast, string routePath, IDictionary<string, object> model)
        {
            // Resolves relative paths and splits them the same way as the redirect methods.
            var routeValues = GetFullRoutePath(routePath).TrimStart("~".ToArray())
                                                .Split("/".ToArray(), StringSplitOptions.RemoveEmptyEntries);
            ReloadToManagedRouteByArray(response, control, reLast, routeValues, model);
        }

        /// <summary>
        /// Reload a control bt model dictionary
        /// </summary>
        /// <param name="response"></param>
        /// <param name="control"></param>
        /// <param name="reLast"></param>
        /// <param name="routeValues"></param>
        /// <param name="model"></param>
        private static void ReloadToManagedRouteByArray(this HttpResponse response, Extensions.Web.UI.UserControl control, bool? reLast, string[] routeValues, IDictionary<string, object> model)
        {
            // The model is set just before the reload call and reset to null right after it, so it
            // is in place only while the reload runs.
            Extensions.Web.UI.UserControl.SetRouteModel(model);
            Extensions.Web.UI.WebControls.RouteManager.ReloadToManagedRoute(control, reLast, routeValues);
            Extensions.Web.UI.UserControl.SetRouteModel(null);
        }

        #endregion Methods 
    }
}
