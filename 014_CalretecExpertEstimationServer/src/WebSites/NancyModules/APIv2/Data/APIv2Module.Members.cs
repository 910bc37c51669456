using Nancy;
using Nancy.Extensions;
using Calretec.ExpertEstimation.APIv2Models.Extensions;
using Calretec.ExpertEstimation.APIv2Models.ResponseModels;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.API.APIv2;
using Calretec.ExpertEstimation.Server.Infrastructure;
using Calretec.ExpertEstimation.Server.WebSites.Services;
using Serilog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;

namespace Calretec.ExpertEstimation.Server.WebSites.NancyModules.APIv2.Data
{
    partial class APIv2Module
    {
        protected readonly IApiQueryDomainService _apiQueryDomainService;
    }
}
