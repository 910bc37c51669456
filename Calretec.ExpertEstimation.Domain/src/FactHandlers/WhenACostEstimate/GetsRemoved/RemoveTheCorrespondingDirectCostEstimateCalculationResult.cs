/*
 * Reacts to each removed direct cost estimate. It passes the fact's project id and cost estimate
 * id to the deletion service, which removes the matching calculation result. This handler queues
 * no message and schedules no calculation.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostEstimate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Deletion;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACostEstimate.GetsRemoved;

public class RemoveTheCorrespondingDirectCostEstimateCalculationResult : EventHandlerBase, IHandle<DirectCostEstimateRemoved>
{
    private readonly IDirectCostEstimateCalculationResultDeletionDomainService _costEstimateCalculationResultDeletionDomainService;

    public RemoveTheCorrespondingDirectCostEstimateCalculationResult(IUnitOfWork unitOfWork, IDirectCostEstimateCalculationResultDeletionDomainService costEstimateCalculationResultDeletionDomainService) :
        base(unitOfWork)
    {
        _costEstimateCalculationResultDeletionDomainService = costEstimateCalculationResultDeletionDomainService;
    }

    public void Handle(DirectCostEstimateRemoved fact)
    {
        // The ids are taken from the removal fact, mirroring the direct creation handler.
        _costEstimateCalculationResultDeletionDomainService.RemoveCostEstimateCalculationResult(fact.ProjectId, fact.CostEstimateId);
    }
}
