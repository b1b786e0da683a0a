/*
 * Renders an action link only when the authorization provider allows the target controller, action
 * and area, and otherwise returns an empty string. The provider comes from the dependency
 * resolver, with ConfigurationAuthorizationProvider.DefaultInstance used when none is registered.
 */
using System.Linq.Expressions;
using System.Web.Mvc;
using System.Web.Routing;
using MvcAuthorization;
using System.Web.Mvc.Html;


namespace System.Web.Mvc
{
    public static class Helpers
    {
        public static MvcHtmlString SecureActionLink(this HtmlHelper helper, string linkText, ActionResult result)
        {
            // Passes null attributes, so the anchor gets no extra HTML attributes.
            return SecureActionLink(helper, linkText, result, null);
        }

        public static MvcHtmlString SecureActionLink(this HtmlHelper helper, string linkText, ActionResult result, object htmlAttributes)
        {
            IAuthorizationProvider provider = DependencyResolver.Current.GetService<IAuthorizationProvider>() ?? ConfigurationAuthorizationProvider.DefaultInstance;
            RouteValueDictionary rvd = result.GetRouteValueDictionary();
            // The action, controller and area entries must all be present, because ToString is
            // called on each indexer result.
            string action = rvd["action"].ToString();
            string controller = rvd["controller"].ToString();
            string area = rvd["area"].ToString();
            MvcHtmlString link = MvcHtmlString.Empty;
            if(provider.IsAuthorizedAction(controller, action, area))
            {
                // All route values go on, so the link keeps the authorized area and parameters.
                link = LinkExtensions.ActionLink(helper, linkText, action, controller, rvd, HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributes));
            }

            return link;
        }
    }
}
