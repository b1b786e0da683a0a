/*
 * Renders an action link only when the authorization provider allows the target controller, action
 * and area; otherwise it returns empty HTML.
 */
using System.Web.Mvc;
using System.Web.Mvc.Html;

namespace MvcAuthorization.Html
{
    public static class Helpers
    {
        public static MvcHtmlString SecureActionLink(this HtmlHelper helper, string linkText, string actionName,
            string controllerName = null, string areaName = null)
        {
            // Falls back to the configuration-based provider when the dependency resolver has none
            // registered.
            var provider = DependencyResolver.Current.GetService<IAuthorizationProvider>() ?? ConfigurationAuthorizationProvider.Instance;

            MvcHtmlString output = MvcHtmlString.Empty;
            // A null controller name means the current request's route controller.
            var controller = controllerName ?? helper.ViewContext.RouteData.GetRequiredString("controller");

            if (provider.IsAuthorizedAction(controller, actionName, areaName))
            {
                output = helper.ActionLink(linkText, actionName, controller, new { area = areaName }, null);
            }

            return output;
        }
    }
}
