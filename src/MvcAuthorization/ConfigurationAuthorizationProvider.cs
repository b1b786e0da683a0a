using System.Configuration;
using System.Linq;
using System.Threading;

namespace MvcAuthorization
{
    public class ConfigurationAuthorizationProvider : IAuthorizationProvider
    {
        public static readonly ConfigurationAuthorizationProvider Instance = new ConfigurationAuthorizationProvider();
        // The System.Web.Mvc helper's name for it.
        public static readonly ConfigurationAuthorizationProvider DefaultInstance = Instance;

        public bool IsAuthorizedAction(string controllerName, string actionName, string areaName)
        {
            string roles = ConfigurationManager.AppSettings[$"Authorize:{areaName}/{controllerName}/{actionName}"];
            // No entry: open to all. A null area keys as an empty one.
            return roles == null || roles.Split(',').Any(role => Thread.CurrentPrincipal.IsInRole(role.Trim()));
        }
    }
}
