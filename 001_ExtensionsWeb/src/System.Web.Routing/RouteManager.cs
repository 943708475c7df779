/*
 * Maps route URLs of one to eleven segments onto a single page, and converts between path segments
 * and the single-letter keys those routes use. Configure registers eleven routes named "a" to "k";
 * route "c", for example, has the URL "{a}/{b}/{c}/". GetManagedRouteValues picks the route whose
 * name is the letter for the segment count and stores each segment under its positional key.
 */
using System.Web;
using System.Web.UI;
using Extensions.Web.UI.WebControls;

namespace System.Web.Routing
{
    public static class RouteManager
    {
        #region Fields (1) 

        private const string routeKeys = "abcdefghijk";

        #endregion Fields 

        #region Methods (3) 

        // Public Methods (1) 

        public static void Configure(string page)
        {
            for (var i = 0; i < routeKeys.Length; i++)
            {
                var routeUrl = string.Empty;
                for (var k = 0; k < i + 1; k++)
                {
                    routeUrl = routeUrl + "{" + routeKeys.Substring(k, 1) + "}/";
                }

                RouteTable.Routes.MapPageRoute(routeKeys.Substring(i, 1), routeUrl, page);
            }
        }
 
        // Internal Methods (2) 

        internal static RouteValueDictionary GetManagedRouteValues(string[] routeValues, out string routeName)
        {
            // The route name is the letter at index count minus one. Three values give route "c".
            // An empty array, or more than eleven values, gives an index outside the key string.
            routeName = routeKeys.Substring(routeValues.Length - 1, 1);
            var nameValues = new RouteValueDictionary();
            for (var i = 0; i < routeValues.Length; i++)
            {
                // A blank segment throws an ArgumentException naming its position, such as
                // "routeValues[1]".
                if (string.IsNullOrWhiteSpace(routeValues[i])) 
                    throw new ArgumentException("routeValues[" + i + "]");
                nameValues.Add(routeKeys.Substring(i, 1), routeValues[i]);
            }
            return nameValues;
        }

        internal static string GetRouteKey(int index)
        {
            return routeKeys.Substring(index, 1);
        }

        #endregion Methods 
    }
}
