/*
 * Gives the APIv2 module its query domain service, which the ProjectsModule routes pass requests
 * to.
 */
using Calretec.ExpertEstimation.Domain.Services.API.APIv2;
using Serilog;
using System;

namespace Calretec.ExpertEstimation.Server.WebSites.NancyModules.APIv2.Data
{
    partial class APIv2Module
    {
        protected readonly IApiQueryDomainService _apiQueryDomainService;
    }
}
