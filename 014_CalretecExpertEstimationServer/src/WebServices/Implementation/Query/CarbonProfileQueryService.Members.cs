using Autofac;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles.Query;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Shared;
using Serilog;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    partial class CarbonProfileQueryService
    {
        private readonly ICarbonProfileQueryDomainService _queryDomainService;
    }
}
