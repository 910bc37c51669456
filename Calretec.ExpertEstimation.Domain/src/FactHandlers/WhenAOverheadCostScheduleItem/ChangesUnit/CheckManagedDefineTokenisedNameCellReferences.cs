/*
 * Re-checks the tokenised named cell references of a cost estimate's managed defines when an
 * overhead schedule item's unit changes. Handle looks up the item's cost estimate in the overhead
 * aggregate and stops if the estimate is missing or has no managed defines. It calls the base
 * class check only when at least one define carries a tokenised named reference.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Services;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesUnit
{
    public class CheckManagedDefineTokenisedNameCellReferences : CheckManagedDefineTokenisedNameCellReferencesBase, IHandle<OverheadCostScheduleItemUnitChanged>
    {
        /// <summary>
        /// All ten dependencies, including the direct cost ones, go straight to the base class.
        /// This class keeps none of its own.
        /// </summary>
        public CheckManagedDefineTokenisedNameCellReferences(IUnitOfWork unitOfWork, IDirectCostScheduleRepository directCostScheduleRepository, IDirectCostEstimateAggregateRepository directCostEstimateAggregateRepository, IDirectCostScheduleItemUpdateDomainService directCostScheduleItemUpdateDomainService, IOverheadCostScheduleRepository overheadCostScheduleRepository, IOverheadCostEstimateAggregateRepository overheadCostEstimateAggregateRepository, IOverheadCostScheduleItemUpdateDomainService overheadCostScheduleItemUpdateDomainService, IProjectPropertiesDomainService projectPropertiesDomainService, ITokenisedNameCellResolutionService namedCellResolutionService, IProjectAttachmentRepository projectAttachmentRepository) : base(unitOfWork, directCostScheduleRepository, directCostEstimateAggregateRepository, directCostScheduleItemUpdateDomainService, overheadCostScheduleRepository, overheadCostEstimateAggregateRepository, overheadCostScheduleItemUpdateDomainService, projectPropertiesDomainService, namedCellResolutionService, projectAttachmentRepository)
        {
        }

        public void Handle(OverheadCostScheduleItemUnitChanged fact)
        {
            // The aggregate is read for the fact's project and searched by the item's cost
            // estimate id. An item whose estimate is not found is skipped.
            if (!OverheadCostEstimateAggregateRepository.GetForRead(fact.ProjectId, false).ItemsById.TryGetValue(fact.Item.CostEstimateId, out var costEstimate))
                return;
            if (costEstimate.ManagedDefines.Defines.IsNullOrEmpty())
                return;
            
            // For example, defines whose references are all null, empty or only spaces skip the
            // check. One non-blank reference among them is enough to run the check once for the
            // item.
            if (costEstimate.ManagedDefines.Defines.Any(i => i.TokenisedSpreadsheetNamedReference.IsNotNullOrWhiteSpace()))
            {
                CheckTokenisedNamedCellReferences(CreateContext(fact.ProjectId, fact.Item, CostScheduleType.OverheadCostSchedule));
            }
        }
    }
}
