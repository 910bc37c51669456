/*
 * Re-checks tokenised named cell references, through the shared base class, for an overhead
 * schedule item whose user column value changed. The item's cost estimate is looked up in the
 * overhead aggregate for the project. The check is skipped when the estimate is absent, when its
 * managed defines are null or empty, or when none of the defines has a non-blank tokenised named
 * reference.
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

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesUserColumnValue
{
    public class CheckManagedDefineTokenisedNameCellReferences : CheckManagedDefineTokenisedNameCellReferencesBase, IHandle<OverheadCostScheduleItemUserColumnValueChanged>
    {
        /// <summary>
        /// Takes the same ten dependencies as the unit change handler and passes them all to the
        /// base class.
        /// </summary>
        public CheckManagedDefineTokenisedNameCellReferences(IUnitOfWork unitOfWork, IDirectCostScheduleRepository directCostScheduleRepository, IDirectCostEstimateAggregateRepository directCostEstimateAggregateRepository, IDirectCostScheduleItemUpdateDomainService directCostScheduleItemUpdateDomainService, IOverheadCostScheduleRepository overheadCostScheduleRepository, IOverheadCostEstimateAggregateRepository overheadCostEstimateAggregateRepository, IOverheadCostScheduleItemUpdateDomainService overheadCostScheduleItemUpdateDomainService, IProjectPropertiesDomainService projectPropertiesDomainService, ITokenisedNameCellResolutionService namedCellResolutionService, IProjectAttachmentRepository projectAttachmentRepository) : base(unitOfWork, directCostScheduleRepository, directCostEstimateAggregateRepository, directCostScheduleItemUpdateDomainService, overheadCostScheduleRepository, overheadCostEstimateAggregateRepository, overheadCostScheduleItemUpdateDomainService, projectPropertiesDomainService, namedCellResolutionService, projectAttachmentRepository)
        {
        }

        public void Handle(OverheadCostScheduleItemUserColumnValueChanged fact)
        {
            if (!OverheadCostEstimateAggregateRepository.GetForRead(fact.ProjectId, false).ItemsById.TryGetValue(fact.Item.CostEstimateId, out var costEstimate))
                return;
            // Returning here means the Any scan below runs only on a populated define list.
            if (costEstimate.ManagedDefines.Defines.IsNullOrEmpty())
                return;

            if (costEstimate.ManagedDefines.Defines.Any(i => i.TokenisedSpreadsheetNamedReference.IsNotNullOrWhiteSpace()))
            {
                // The context is built from the fact's project id and item, with the overhead
                // schedule type.
                CheckTokenisedNamedCellReferences(CreateContext(fact.ProjectId, fact.Item, CostScheduleType.OverheadCostSchedule));
            }
        }
    }
}
