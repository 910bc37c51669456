/*
 * Rechecks managed define tokenised named cell references when a user column value changes on a
 * direct cost schedule item. The handler finds the item's cost estimate in the project's direct
 * cost estimate aggregate. It calls the base class's CheckTokenisedNamedCellReferences only if one
 * of that estimate's managed defines has a TokenisedSpreadsheetNamedReference accepted by
 * IsNotNullOrWhiteSpace. Otherwise it returns without doing anything. All constructor dependencies
 * are handed to the base class unchanged.
 */
namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesUserColumnValue
{
    using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
    using Calretec.ExpertEstimation.Domain.FactHandlers.Base;
    using Calretec.ExpertEstimation.Domain.Interfaces;
    using Calretec.ExpertEstimation.Domain.Repositories;
    using Calretec.ExpertEstimation.Domain.Services;
    using Calretec.ExpertEstimation.Domain.Services.Update;
    using Calretec.ExpertEstimation.Enums;
    using Calretec.ExpertEstimation.Extensions;
    using Calretec.ExpertEstimation.Interfaces;
    using Calretec.ExpertEstimation.Services;
    using System.Linq;


    public class CheckManagedDefineTokenisedNameCellReferences : CheckManagedDefineTokenisedNameCellReferencesBase,
                                                                 IHandle<DirectCostScheduleItemUserColumnValueChanged>
    {
        /// <summary>
        /// Only forwards its dependencies to the base constructor; the repositories and services
        /// Handle uses are reached through the base class.
        /// </summary>
        public CheckManagedDefineTokenisedNameCellReferences(IUnitOfWork unitOfWork,
                                                             IDirectCostScheduleRepository directCostScheduleRepository,
                                                             IDirectCostEstimateAggregateRepository directCostEstimateAggregateRepository,
                                                             IDirectCostScheduleItemUpdateDomainService directCostScheduleItemUpdateDomainService,
                                                             IOverheadCostScheduleRepository overheadCostScheduleRepository,
                                                             IOverheadCostEstimateAggregateRepository overheadCostEstimateAggregateRepository,
                                                             IOverheadCostScheduleItemUpdateDomainService overheadCostScheduleItemUpdateDomainService,
                                                             IProjectPropertiesDomainService projectPropertiesDomainService,
                                                             ITokenisedNameCellResolutionService namedCellResolutionService,
                                                             IProjectAttachmentRepository projectAttachmentRepository)
            : base(unitOfWork,
                   directCostScheduleRepository,
                   directCostEstimateAggregateRepository,
                   directCostScheduleItemUpdateDomainService,
                   overheadCostScheduleRepository,
                   overheadCostEstimateAggregateRepository,
                   overheadCostScheduleItemUpdateDomainService,
                   projectPropertiesDomainService,
                   namedCellResolutionService,
                   projectAttachmentRepository)
        {
        }

        public void Handle(DirectCostScheduleItemUserColumnValueChanged fact)
        {
            // Looks up the cost estimate, not the schedule item, using fact.Item.CostEstimateId as
            // the key. When the project's aggregate has no entry for it, the handler returns with
            // nothing checked.
            if (!DirectCostEstimateAggregateRepository.GetForRead(fact.ProjectId).ItemsById.TryGetValue(fact.Item.CostEstimateId, out var item))
            {
                return;
            }

            // Returns when IsNullOrEmpty reports no managed defines, so the Any scan below only
            // sees a collection that passed this check.
            if (item.ManagedDefines.Defines.IsNullOrEmpty())
            {
                return;
            }

            // The check runs only if some define carries a tokenised reference. For example, three
            // defines whose references are all blank or whitespace make the handler return here.
            if (!item.ManagedDefines.Defines.Any(i => i.TokenisedSpreadsheetNamedReference.IsNotNullOrWhiteSpace()))
            {
                return;
            }

            // Builds the base check's context from the project id, the changed schedule item and
            // the direct cost schedule type, then runs the reference check on it.
            CheckTokenisedNamedCellReferences(CreateContext(fact.ProjectId, fact.Item, CostScheduleType.DirectCostSchedule));
        }
    }
}
