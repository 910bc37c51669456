using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Security;
using Calretec.ExpertEstimation.Domain.Services.Security;
using Calretec.ExpertEstimation.Dtos.SecurityConfiguration;
using Nancy;
using Nancy.Bootstrapper;
using Serilog;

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
