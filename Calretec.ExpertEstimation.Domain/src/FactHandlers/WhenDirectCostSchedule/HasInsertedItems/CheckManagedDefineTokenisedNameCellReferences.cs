/*
 * Runs the base class's tokenised named cell reference check on every direct cost schedule item
 * named in an insertion fact. All repositories and services are only forwarded to the base
 * constructor. This class adds just the loop that builds one context per item and passes it to the
 * check.
 */
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Services;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenDirectCostSchedule.HasInsertedItems
{
    public class CheckManagedDefineTokenisedNameCellReferences 
        : CheckManagedDefineTokenisedNameCellReferencesBase, IHandle<DirectCostScheduleItemsInserted>
    {
        /// <summary>
        /// Takes both direct and overhead schedule dependencies because the base class needs them;
        /// none is kept in a field here.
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
                directCostScheduleItemUpdateDomainService, overheadCostScheduleRepository,
                overheadCostEstimateAggregateRepository,
                overheadCostScheduleItemUpdateDomainService,
                projectPropertiesDomainService,
                namedCellResolutionService,
                projectAttachmentRepository)
        {
        }

        public void Handle(DirectCostScheduleItemsInserted fact)
        {
            // Items are checked one at a time in the fact's order, each with its own context; an
            // empty insertion list does nothing.
            foreach (var i in fact.InsertedItems)
            {
                // The schedule type tells the shared base logic that the item belongs to the
                // direct cost schedule, since the same base also takes the overhead schedule
                // services.
                var context = CreateContext(fact.ProjectId, i, CostScheduleType.DirectCostSchedule);

                CheckTokenisedNamedCellReferences(context);
            }
        }
    }
}
