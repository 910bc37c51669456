/*
 * Reacts to each removed overhead cost estimate. It passes the fact's project id and cost estimate
 * id to the overhead deletion service, which removes the matching calculation result. This handler
 * queues no message and schedules no calculation.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostEstimate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Deletion;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACostEstimate.GetsRemoved;

public class RemoveTheCorrespondingOverheadCostEstimateCalculationResult : EventHandlerBase, IHandle<OverheadCostEstimateRemoved>
{
    private readonly IOverheadCostEstimateCalculationResultDeletionDomainService _costEstimateCalculationResultDeletionDomainService;

    public RemoveTheCorrespondingOverheadCostEstimateCalculationResult(IUnitOfWork unitOfWork, IOverheadCostEstimateCalculationResultDeletionDomainService costEstimateCalculationResultDeletionDomainService) :
        base(unitOfWork)
    {
        _costEstimateCalculationResultDeletionDomainService = costEstimateCalculationResultDeletionDomainService;
    }

    public void Handle(OverheadCostEstimateRemoved fact)
    {
        // This uses the overhead deletion service, so direct results are not handled here.
        _costEstimateCalculationResultDeletionDomainService.RemoveCostEstimateCalculationResult(fact.ProjectId, fact.CostEstimateId);
    }
}
