/*
 * When a direct cost schedule item's line number changes, finds the item's cost estimate and, only
 * if one of that estimate's managed defines carries a tokenised spreadsheet named reference, runs
 * the base class's tokenised named cell reference check for the item. Estimates are read from the
 * direct cost estimate aggregate repository once per handler instance and reused for later facts.
 * Items with no matching estimate, or whose defines have no usable reference, are skipped without
 * any other work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Services;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesLineNumber
{
    public class CheckManagedDefineTokenisedNameCellReferences : CheckManagedDefineTokenisedNameCellReferencesBase, IHandle<DirectCostScheduleLineNumberChanged>, IHandleFacts
    {
        /// <summary>
        /// Filled lazily on the first call to GetDirectCostEstimateById and then kept for the life
        /// of this handler instance.
        /// </summary>
        private IDictionary<Guid, IUpdatableCostEstimate> _directCostEstimateById;

        public CheckManagedDefineTokenisedNameCellReferences(IUnitOfWork unitOfWork, IDirectCostScheduleRepository directCostScheduleRepository,
            IDirectCostEstimateAggregateRepository directCostEstimateAggregateRepository, IDirectCostScheduleItemUpdateDomainService directCostScheduleItemUpdateDomainService,
            IOverheadCostScheduleRepository overheadCostScheduleRepository, IOverheadCostEstimateAggregateRepository overheadCostEstimateAggregateRepository,
            IOverheadCostScheduleItemUpdateDomainService overheadCostScheduleItemUpdateDomainService, IProjectPropertiesDomainService projectPropertiesDomainService,
            ITokenisedNameCellResolutionService namedCellResolutionService,
            IProjectAttachmentRepository projectAttachmentRepository)
           : base(unitOfWork, directCostScheduleRepository, directCostEstimateAggregateRepository, directCostScheduleItemUpdateDomainService,
                overheadCostScheduleRepository, overheadCostEstimateAggregateRepository, overheadCostScheduleItemUpdateDomainService, projectPropertiesDomainService, namedCellResolutionService,
                projectAttachmentRepository)
        {
        }


        /// <summary>
        /// Loads the estimates for projectId only when the cache is still null; later calls return
        /// the cached map whatever project id they pass.
        /// </summary>
        private IDictionary<Guid, IUpdatableCostEstimate> GetDirectCostEstimateById(Guid projectId)
        {
            return _directCostEstimateById ?? (_directCostEstimateById = DirectCostEstimateAggregateRepository.GetForRead(projectId).ItemsById);
        }

        public void Handle(DirectCostScheduleLineNumberChanged fact)
        {
            // An item whose CostEstimateId is not in the map ends handling here with no check and
            // no error.
            if (!GetDirectCostEstimateById(fact.ProjectId).TryGetValue(fact.Item.CostEstimateId, out var estimate)) return;

            // IsNullOrEmpty stops a null or empty defines list before Any runs, and references
            // that are empty or only whitespace do not count: defines whose references are "" and
            // " " trigger no check.
            if (!estimate.ManagedDefines.Defines.IsNullOrEmpty() && estimate.ManagedDefines.Defines.Any(i => i.TokenisedSpreadsheetNamedReference.IsNotNullOrWhiteSpace()))
            {
                // The context is tagged as coming from the direct cost schedule so the shared base
                // check can tell it apart from overhead schedule items.
                CheckTokenisedNamedCellReferences(CreateContext(fact.ProjectId, fact.Item, CostScheduleType.DirectCostSchedule));
            }
        }
    }
}
