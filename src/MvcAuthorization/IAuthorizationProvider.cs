/*
 * Defines the single check deciding whether a role may reach an action.
 */
namespace MvcAuthorization
{
    public interface IAuthorizationProvider
    {
        bool IsAuthorizedAction(string controllerName, string actionName, string areaName);
    }
}
