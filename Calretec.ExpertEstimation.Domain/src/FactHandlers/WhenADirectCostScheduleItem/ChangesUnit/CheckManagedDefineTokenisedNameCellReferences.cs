/*
 * Rechecks the tokenised named cell references of managed defines when a direct cost schedule
 * item's unit changes. Handle looks up the item's cost estimate in the project's direct cost
 * estimate aggregate. It hands work to the base class's CheckTokenisedNamedCellReferences only
 * when that estimate has at least one define whose tokenised spreadsheet reference passes
 * IsNotNullOrWhiteSpace. Every repository and service is injected here and passed straight to the
 * base class.
 */
namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesUnit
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
                                                                 IHandle<DirectCostScheduleItemUnitChanged>
    {
        /// <summary>
        /// Does no work of its own; each dependency is forwarded unchanged to the base constructor,
        /// which supplies the DirectCostEstimateAggregateRepository used in Handle.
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

        public void Handle(DirectCostScheduleItemUnitChanged fact)
        {
            // The local item is the cost estimate, looked up by fact.Item.CostEstimateId, not the
            // schedule item itself. If the aggregate holds no such estimate, there is nothing to
            // check and the handler returns.
            if (!DirectCostEstimateAggregateRepository.GetForRead(fact.ProjectId).ItemsById.TryGetValue(fact.Item.CostEstimateId, out var item))
            {
                return;
            }

            // Stops early when IsNullOrEmpty reports the estimate's managed defines as empty,
            // before the Any scan below runs over them.
            if (item.ManagedDefines.Defines.IsNullOrEmpty())
            {
                return;
            }

            // Skips the check unless at least one define's TokenisedSpreadsheetNamedReference
            // passes IsNotNullOrWhiteSpace. For example, defines whose references are all blank
            // end here.
            if (!item.ManagedDefines.Defines.Any(i => i.TokenisedSpreadsheetNamedReference.IsNotNullOrWhiteSpace()))
            {
                return;
            }

            // The context is built for the direct cost schedule from the project id and the
            // changed schedule item, and the base check works from that context.
            CheckTokenisedNamedCellReferences(CreateContext(fact.ProjectId, fact.Item, CostScheduleType.DirectCostSchedule));
        }
    }
}
