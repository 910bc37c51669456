/*
 * Serves the login view at /login and redirects requests for the site root there.
 */
using Nancy;

namespace Calretec.ExpertEstimation.Server.WebSites.NancyModules
{
    public class LoginModule : NancyModule 
    {
        public LoginModule() 
        {
            Get["/login"] = _ => View["login"];
            Get["/"] = _ => Response.AsRedirect("/login");
        }
    }
}
