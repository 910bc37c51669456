/*
 * After an overhead item's cost estimate is reset, clears code allocations on the project's code
 * sets through the orphan removal helper. The current estimate is resolved from the project's
 * estimate map. The code set is loaded for writing with the unit of work. Both are passed to the
 * helper together with the item id.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Helpers.CodeAllocation;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Extensions;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ResetsCostEstimate
{
    /// <summary>
    /// When an item's cost estimate is replaced, the resulting allocations are copies from the "current" overhead item,
    /// therefore any orphaned allocations will have to be removed.
    /// </summary>
    public class RemoveOrphanedCodeAllocations : EventHandlerBase, IHandle<OverheadCostScheduleItemCostEstimateReset>
    {
        private readonly ICodeSetRepository _codeSetRepository;
        private readonly IOverheadCostEstimatesQueryDomainService _costEstimatesQueryDomainService;

        public RemoveOrphanedCodeAllocations(IUnitOfWork unitOfWork, ICodeSetRepository codeSetRepository, IOverheadCostEstimatesQueryDomainService costEstimatesQueryDomainService) : base(unitOfWork)
        {
            _codeSetRepository = codeSetRepository;
            _costEstimatesQueryDomainService = costEstimatesQueryDomainService;
        }

        public void Handle(OverheadCostScheduleItemCostEstimateReset fact)
        {
            // GetValueOrDefault gives the default instead of throwing when the item's estimate id
            // is not in the map, and that value is passed to the helper as is.
            var costEstimate = _costEstimatesQueryDomainService.GetCostEstimatesById(fact.ProjectId, false).GetValueOrDefault(fact.Item.CostEstimateId);
            var codeSetItem = _codeSetRepository.GetForWrite(fact.ProjectId, UnitOfWork);

            // ToArray hands the helper a snapshot of the code set items taken at this point.
            OrphanedCostEstimateLineCodeAllocationRemovalHelper
                .RemoveOrphanedOverheadScheduleCostEstimateLineAllocationsForCodeSets(fact.ProjectId, codeSetItem.Items.ToArray(), fact.Item.Id, costEstimate);
        }
    }
}
