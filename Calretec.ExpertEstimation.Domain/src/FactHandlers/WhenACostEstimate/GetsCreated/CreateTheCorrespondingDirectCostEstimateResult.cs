/*
 * Reacts to each direct cost estimate being created. It asks the creation service to create the
 * matching calculation result for the fact's project and cost estimate ids. Nothing is queued or
 * scheduled here.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostEstimate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Creation;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACostEstimate.GetsCreated;

public class CreateTheCorrespondingDirectCostEstimateResult : EventHandlerBase, IHandle<DirectCostEstimateCreated>
{
    private readonly IDirectCostEstimateCalculationResultCreationDomainService _costEstimateCalculationResultDomainService;

    public CreateTheCorrespondingDirectCostEstimateResult(IUnitOfWork unitOfWork, IDirectCostEstimateCalculationResultCreationDomainService costEstimateCalculationResultDomainService) : base(unitOfWork)
    {
        _costEstimateCalculationResultDomainService = costEstimateCalculationResultDomainService;
    }

    public void Handle(DirectCostEstimateCreated fact)
    {
        // Both ids come from the fact, and the service does the creation work.
        _costEstimateCalculationResultDomainService.CreateCostEstimateCalculationResult(fact.ProjectId, fact.CostEstimateId);
    }
}
