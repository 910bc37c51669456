using Calretec.ExpertEstimation.Domain.Security;

namespace Calretec.ExpertEstimation.Server.WebSites.Services
{
    partial class ApiAuthenticationService
    {
        /// <summary>
        /// Maps a route name to its API privilege id; APIv2 routes are gated by the privilege named like the route.
        /// </summary>
        public ApiPrivileges ApiPrivileges { get; }
    }
}
