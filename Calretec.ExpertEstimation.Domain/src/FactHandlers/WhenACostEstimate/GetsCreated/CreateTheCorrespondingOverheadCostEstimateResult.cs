/*
 * Reacts to each overhead cost estimate being created. It asks the overhead creation service to
 * create the matching calculation result for the fact's project and cost estimate ids. Nothing is
 * queued or scheduled here.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostEstimate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Creation;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACostEstimate.GetsCreated;

public class CreateTheCorrespondingOverheadCostEstimateResult : EventHandlerBase, IHandle<OverheadCostEstimateCreated>
{
    private readonly IOverheadCostEstimateCalculationResultCreationDomainService _costEstimateCalculationResultDomainService;

    public CreateTheCorrespondingOverheadCostEstimateResult(IUnitOfWork unitOfWork, IOverheadCostEstimateCalculationResultCreationDomainService costEstimateCalculationResultDomainService) : base(unitOfWork)
    {
        _costEstimateCalculationResultDomainService = costEstimateCalculationResultDomainService;
    }

    public void Handle(OverheadCostEstimateCreated fact)
    {
        // This uses the overhead creation service, not the direct one, with the same pair of ids.
        _costEstimateCalculationResultDomainService.CreateCostEstimateCalculationResult(fact.ProjectId, fact.CostEstimateId);
    }
}
