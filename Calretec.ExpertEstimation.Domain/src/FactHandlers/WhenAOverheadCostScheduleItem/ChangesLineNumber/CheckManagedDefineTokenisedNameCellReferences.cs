/*
 * Runs the tokenised named-cell reference check for an overhead schedule item whose line number
 * has changed, but only when that item's cost estimate has managed defines and at least one of
 * them carries a tokenised spreadsheet named reference. The overhead cost estimates are read once
 * and kept in a per-instance dictionary. Later facts handled by the same instance look up their
 * estimate there instead of reading the repository again. The check itself is inherited from the
 * base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Services;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesLineNumber
{
    public class CheckManagedDefineTokenisedNameCellReferences : CheckManagedDefineTokenisedNameCellReferencesBase,
        IHandle<OverheadCostScheduleLineNumberChanged>
    {
        /// <summary>
        /// All dependencies go straight to the base class unchanged; this handler keeps no services
        /// of its own.
        /// </summary>
        public CheckManagedDefineTokenisedNameCellReferences(
            IUnitOfWork unitOfWork,
            IDirectCostScheduleRepository directCostScheduleRepository,
            IDirectCostEstimateAggregateRepository directCostEstimateAggregateRepository,
            IDirectCostScheduleItemUpdateDomainService directCostScheduleItemUpdateDomainService,
            IOverheadCostScheduleRepository overheadCostScheduleRepository,
            IOverheadCostEstimateAggregateRepository overheadCostEstimateAggregateRepository,
            IOverheadCostScheduleItemUpdateDomainService overheadCostScheduleItemUpdateDomainService,
            IProjectPropertiesDomainService projectPropertiesDomainService,
            ITokenisedNameCellResolutionService namedCellResolutionService,
            IProjectAttachmentRepository projectAttachmentRepository) : base(unitOfWork, directCostScheduleRepository,
            directCostEstimateAggregateRepository, directCostScheduleItemUpdateDomainService,
            overheadCostScheduleRepository, overheadCostEstimateAggregateRepository,
            overheadCostScheduleItemUpdateDomainService, projectPropertiesDomainService, namedCellResolutionService,
            projectAttachmentRepository)
        {
        }

        /// <summary>
        /// Fills the cache from a read-only repository load on the first call and returns that same
        /// dictionary on every later call, so only the first projectId passed ever reaches the
        /// repository.
        /// </summary>
        private IDictionary<Guid, IUpdatableCostEstimate> GetOverheadCostEstimateById(Guid projectId)
        {
            return _overheadCostEstimateById ??
                   (_overheadCostEstimateById = OverheadCostEstimateAggregateRepository.GetForRead(projectId).ItemsById);
        }

        public void Handle(OverheadCostScheduleLineNumberChanged fact)
        {
            // An item whose CostEstimateId is not in the loaded estimates is ignored, and nothing
            // is checked.
            if (!GetOverheadCostEstimateById(fact.ProjectId).TryGetValue(fact.Item.CostEstimateId,
                    out var overheadCostEstimate))
            {
                return;
            }

            // Estimates with no defines are skipped before the more expensive scan below.
            if (!overheadCostEstimate.ManagedDefines.Defines.IsNullOrEmpty())
            {
                // If no define has a tokenised named reference that is non-blank, there is nothing
                // to re-resolve, so the check is skipped.
                if (overheadCostEstimate.ManagedDefines.Defines.Any(i => i.TokenisedSpreadsheetNamedReference.IsNotNullOrWhiteSpace()))
                {
                    // The context ties the project, the changed item and the overhead schedule
                    // type together, so the base check knows which schedule the item belongs to.
                    CheckTokenisedNamedCellReferences(CreateContext(
                        fact.ProjectId,
                        fact.Item,
                        CostScheduleType.OverheadCostSchedule
                    ));
                }
            }
        }

        /// <summary>
        /// Starts null and is filled lazily by GetOverheadCostEstimateById.
        /// </summary>
        private IDictionary<Guid, IUpdatableCostEstimate> _overheadCostEstimateById;
    }
}
