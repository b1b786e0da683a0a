// Stand-in for T4MVC's extension, which no registry here serves.
using System.Web.Routing;

namespace System.Web.Mvc
{
    public static class ActionResultExtensions
    {
        // Of MVC's results, RedirectToRouteResult carries them.
        public static RouteValueDictionary GetRouteValueDictionary(this ActionResult result)
        {
            return ((RedirectToRouteResult)result).RouteValues;
        }
    }
}
