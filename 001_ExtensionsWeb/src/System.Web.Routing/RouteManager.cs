using System.Web;
using System.Web.UI;
using Extensions.Web.UI.WebControls;

namespace System.Web.Routing
{
    public static class RouteManager
    {
        #region Fields (1) 

        private const string works = "abcdefghijk";

        #endregion Fields 

        #region Methods (3) 

        // Public Methods (1) 

        public static void Configure(string page)
        {
            for (var i = 0; i < works.Length; i++)
            {
                var routeUrl = string.Empty;
                for (var k = 0; k < i + 1; k++)
                {
                    routeUrl = routeUrl + "{" + works.Substring(k, 1) + "}/";
                }

                RouteTable.Routes.MapPageRoute(works.Substring(i, 1), routeUrl, page);
            }
        }
 
        // Internal Methods (2) 

        internal static RouteValueDictionary GetManagedRouteValues(string[] routeValues, out string routeName)
        {
            routeName = works.Substring(routeValues.Length - 1, 1);
            var nameValues = new RouteValueDictionary();
            for (var i = 0; i < routeValues.Length; i++)
            {
                if (string.IsNullOrWhiteSpace(routeValues[i])) 
                    throw new ArgumentException("routeValues[" + i + "]");
                nameValues.Add(works.Substring(i, 1), routeValues[i]);
            }
            return nameValues;
        }

        internal static string GetWork(int index)
        {
            return works.Substring(index, 1);
        }

        #endregion Methods 
    }
}
