/*
 * Handles the overhead schedule's items-inserted fact by running the shared tokenised named cell
 * reference check on each inserted row. The constructor only forwards its dependencies to the base
 * class, which holds the checking logic. Handle builds a context for each row from the fact's
 * project id and that row, then hands it to the base check.
 */
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Services;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenOverheadCostSchedule.HasInsertedItems
{
    /// <summary>
    /// Checks the tokenised named cell references of each inserted overhead row, using the shared
    /// base logic for overhead costs.
    /// </summary>
    public class CheckManagedDefineTokenisedNameCellReferences : FactHandlers.Base.CheckManagedDefineTokenisedNameCellReferencesBase,
        IHandle<Facts.OverheadCostSchedule.OverheadCostScheduleItemsInserted>,
        IHandleFacts
    {
        /// <summary>
        /// The direct cost dependencies are needed as well as the overhead ones because the shared
        /// base constructor takes the full set. Each argument is passed on unchanged, in the order
        /// the base expects.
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
            IProjectAttachmentRepository projectAttachmentRepository
        ) : base(unitOfWork, directCostScheduleRepository, directCostEstimateAggregateRepository, directCostScheduleItemUpdateDomainService, overheadCostScheduleRepository, overheadCostEstimateAggregateRepository, overheadCostScheduleItemUpdateDomainService, projectPropertiesDomainService, namedCellResolutionService, projectAttachmentRepository)
        {
        }

        /// <summary>
        /// Rows are checked one at a time, in the order the fact lists them. An empty InsertedItems
        /// collection runs no check at all.
        /// </summary>
        public void Handle(Facts.OverheadCostSchedule.OverheadCostScheduleItemsInserted fact)
        {
            foreach (var csRow in fact.InsertedItems)
            {
                // Each inserted row gets its own context, with the overhead schedule type.
                this.CheckTokenisedNamedCellReferences(this.CreateContext(fact.ProjectId, csRow, CostScheduleType.OverheadCostSchedule));
            }
        }
    }
}
