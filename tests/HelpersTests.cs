/*
 * Tests the secure link helpers. They are run with different users and checked to see whether each
 * link renders or comes back empty. Each test builds an HtmlHelper through Html, which also sets
 * the principal that the authorization check reads. The last test swaps the global resolver, so it
 * puts the old one back itself.
 */
using System.Security.Principal;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Moq;
using MvcAuthorization;
using MvcAuthorization.Html;
using Xunit;

namespace Security.Tests
{
    // One class, run serially around the shared resolver.
    public class HelpersTests
    {
        // As ASP.NET's host, so Mono reads web.config.
        static HelpersTests()
        {
            // A static constructor runs before any test in the class, so these values are set
            // before configuration is first read.
            var domain = System.AppDomain.CurrentDomain;
            domain.SetData(".:!MonoAspNetHostedApp!:.", "yes");
            domain.SetData(".appPath", domain.BaseDirectory);
            domain.SetData(".appVPath", "/");
        }

        /// <summary>
        /// Builds a fresh helper whose current controller is Users. Links naming only an action
        /// therefore resolve under /Users.
        /// </summary>
        private static HtmlHelper Html(string role)
        {
            // The identity has exactly one role, named by the argument, so "Guest" holds no other
            // role.
            Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity(role), new[] { role });
            var http = new Mock<HttpContextBase>();
            http.Setup(c => c.Request.ApplicationPath).Returns("/");
            // Returning the path unchanged keeps generated URLs as bare route paths such as
            // /Users/Delete.
            http.Setup(c => c.Response.ApplyAppPathModifier(It.IsAny<string>())).Returns<string>(path => path);
            var context = new ViewContext { HttpContext = http.Object, RouteData = new RouteData { Values = { { "controller", "Users" } } } };
            return new HtmlHelper(context, Mock.Of<IViewDataContainer>(), new RouteCollection { new Route("{controller}/{action}", null) });
        }

        [Fact]
        public void NamedLinkNeedsListedRoleUnlessOpen()
        {
            Assert.Contains("/Users/Delete", Html("Editor").SecureActionLink("Delete", "Delete").ToString());
            // A denied link renders as an empty string, not as plain text.
            Assert.Empty(Html("Guest").SecureActionLink("Delete", "Delete").ToString());
            Assert.Contains("/Users/Index", Html("Guest").SecureActionLink("List", "Index").ToString());
        }

        [Fact]
        public void ActionResultLinkNeedsListedRole()
        {
            var result = new RedirectToRouteResult(new RouteValueDictionary(new { action = "Delete", controller = "Users", area = "", id = 5 }));
            // The route pattern has no id segment, so id=5 is appended as a query string.
            Assert.Contains("/Users/Delete?id=5", Html("Admin").SecureActionLink("Delete", result).ToString());
            Assert.Empty(Html("Guest").SecureActionLink("Delete", result).ToString());
        }

        [Fact]
        public void RegisteredProviderWins()
        {
            var previous = DependencyResolver.Current;
            // A loose Moq mock returns false for IsAuthorizedAction. Even Admin is therefore
            // denied once this provider is resolved.
            DependencyResolver.SetResolver(type => type == typeof(IAuthorizationProvider) ? Mock.Of<IAuthorizationProvider>() : null, type => new object[0]);
            string link = Html("Admin").SecureActionLink("Delete", "Delete").ToString();
            // The resolver is restored before asserting, so a failed assertion cannot leave the
            // mock registered.
            DependencyResolver.SetResolver(previous);
            Assert.Empty(link);
        }
    }
}
