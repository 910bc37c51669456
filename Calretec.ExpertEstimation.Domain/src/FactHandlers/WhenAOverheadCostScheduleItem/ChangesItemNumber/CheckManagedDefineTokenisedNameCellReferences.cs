/*
 * When an overhead cost schedule item's number changes, rechecks the tokenised named cell
 * references held in the managed defines of the item's cost estimate. It reads the project's
 * overhead cost estimates through GetForRead and finds the item's estimate by id. Only when at
 * least one define carries a non-blank tokenised spreadsheet named reference does it build a
 * context for the item and pass it to the base class check. All the repositories and services are
 * handed to the base class.
 */
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Services;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesItemNumber
{
    public class CheckManagedDefineTokenisedNameCellReferences : CheckManagedDefineTokenisedNameCellReferencesBase, IHandle<OverheadCostScheduleItemNumberChanged>
    {
        public CheckManagedDefineTokenisedNameCellReferences(IUnitOfWork unitOfWork, IDirectCostScheduleRepository directCostScheduleRepository, IDirectCostEstimateAggregateRepository directCostEstimateAggregateRepository, IDirectCostScheduleItemUpdateDomainService directCostScheduleItemUpdateDomainService, IOverheadCostScheduleRepository overheadCostScheduleRepository, IOverheadCostEstimateAggregateRepository overheadCostEstimateAggregateRepository, IOverheadCostScheduleItemUpdateDomainService overheadCostScheduleItemUpdateDomainService, IProjectPropertiesDomainService projectPropertiesDomainService, ITokenisedNameCellResolutionService namedCellResolutionService, IProjectAttachmentRepository projectAttachmentRepository) : base(unitOfWork, directCostScheduleRepository, directCostEstimateAggregateRepository, directCostScheduleItemUpdateDomainService, overheadCostScheduleRepository, overheadCostEstimateAggregateRepository, overheadCostScheduleItemUpdateDomainService, projectPropertiesDomainService, namedCellResolutionService, projectAttachmentRepository)
        {
        }

        public void Handle(OverheadCostScheduleItemNumberChanged fact)
        {
            // An item whose cost estimate id is not among the estimates returned is skipped
            // without error.
            if (OverheadCostEstimateAggregateRepository.GetForRead(fact.ProjectId, false).ItemsById.TryGetValue(fact.Item.CostEstimateId, out var estimate) == false)
                return;

            // Defines that are null or empty, and defines that all lack a reference, skip the
            // check, so it runs only where at least one reference exists.
            if (estimate.ManagedDefines.Defines.IsNullOrEmpty() == false && estimate.ManagedDefines.Defines.Any(i => i.TokenisedSpreadsheetNamedReference.IsNotNullOrWhiteSpace()))
                CheckTokenisedNamedCellReferences(CreateContext(fact.ProjectId, fact.Item, CostScheduleType.OverheadCostSchedule));
        }
    }
}
