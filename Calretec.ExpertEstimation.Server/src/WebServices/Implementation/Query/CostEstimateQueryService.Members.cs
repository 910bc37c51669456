/*
 * Declares the two readonly query domain services of CostEstimateQueryService, one for direct and
 * one for overhead cost-estimate calculation results. Only a constructor can assign them.
 */
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    partial class CostEstimateQueryService
    {
        private readonly IDirectCostEstimateCalculationResultsQueryDomainService _directCostEstimateCalculationResultsQueryDomainService;
        private readonly IOverheadCostEstimateCalculationResultsQueryDomainService _overheadCostEstimateCalculationResultsQueryDomainService;
    }
}
