using Nancy;

namespace Calretec.ExpertEstimation.Server.WebSites.Services
{
    public interface IApiAuthenticationService
    {
        /// <summary>
        /// unauthorizedResponse is an out parameter, so every return path must assign it.
        /// </summary>
        AuthContext Authenticate(NancyContext ctx, out Response unauthorizedResponse);
    }
}
