/*
 * After a direct cost schedule item's cost estimate is reset, removes code allocations that point
 * at estimate lines the item no longer has. It finds the item's current estimate among the
 * project's estimates and loads the project's code sets for write. It then hands both to a removal
 * helper together with the item id.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Helpers.CodeAllocation;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ResetsCostEstimate
{
    public class RemoveOrphanedCodeAllocations : EventHandlerBase, IHandle<DirectCostScheduleItemCostEstimateReset>
    {
        private readonly ICodeSetRepository _codeSetRepository;
        private readonly IDirectCostEstimatesQueryDomainService _costEstimatesQueryDomainService;

        public RemoveOrphanedCodeAllocations(IUnitOfWork unitOfWork,
            ICodeSetRepository codeSetRepository,
            IDirectCostEstimatesQueryDomainService costEstimatesQueryDomainService) : base(unitOfWork)
        {
            _codeSetRepository = codeSetRepository;
            _costEstimatesQueryDomainService = costEstimatesQueryDomainService;
        }

        public void Handle(DirectCostScheduleItemCostEstimateReset fact)
        {
            // GetValueOrDefault returns the type's default when the item's estimate id is not
            // among the project's estimates. That default is passed on to the helper as the
            // estimate.
            var costEstimate = _costEstimatesQueryDomainService.GetCostEstimatesById(fact.ProjectId).GetValueOrDefault(fact.Item.CostEstimateId);

            // Loaded for write with the current unit of work, because the helper changes these
            // code sets.
            var codeSets = _codeSetRepository.GetForWrite(fact.ProjectId, UnitOfWork);

            // The helper receives the code sets as an array, along with the item id whose
            // allocations are checked against the estimate.
            OrphanedCostEstimateLineCodeAllocationRemovalHelper.RemoveOrphanedDirectScheduleCostEstimateLineAllocationsForCodeSets(
                fact.ProjectId, codeSets.Items.ToArray(), fact.Item.Id, costEstimate);
        }
    }
}
