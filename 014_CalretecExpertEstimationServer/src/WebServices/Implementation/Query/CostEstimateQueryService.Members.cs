using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostEstimates.Query;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    partial class CostEstimateQueryService
    {
        private readonly IDirectCostEstimateCalculationResultsQueryDomainService _directCostEstimateCalculationResultsQueryDomainService;
        private readonly IOverheadCostEstimateCalculationResultsQueryDomainService _overheadCostEstimateCalculationResultsQueryDomainService;
    }
}
