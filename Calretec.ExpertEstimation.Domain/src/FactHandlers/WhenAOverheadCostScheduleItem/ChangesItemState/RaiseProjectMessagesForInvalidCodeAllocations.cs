/*
 * Reacts to an overhead cost schedule item changing state by passing the item's contributing flag,
 * the item id and the project id to the inherited RaiseProjectMessages. The class keeps no state
 * and adds no logic of its own. The constructor hands every dependency straight to the shared
 * base, and Handle is its only entry point.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesItemState
{
    /// <summary>
    /// Implementing IHandle for this one fact type is what routes state changes here; the item-type
    /// handler has the same class name and differs only by namespace.
    /// </summary>
    public class RaiseProjectMessagesForInvalidCodeAllocations : RaiseProjectMessagesForInvalidOverheadCostCodeAllocationsBase,
                                                                 IHandle<OverheadCostScheduleItemItemStateChanged>
    {
        public RaiseProjectMessagesForInvalidCodeAllocations(IUnitOfWork unitOfWork,
                                                             ICodeSetRepository codeSetRepository,
                                                             IProjectMessageManagementDomainService projectMessageManagementDomainService,
                                                             IProjectMessagesQueryDomainService projectMessagesQueryDomainService,
                                                             IOverheadCostScheduleRepository overheadCostScheduleRepository)
            : base(unitOfWork,
                   codeSetRepository,
                   projectMessageManagementDomainService,
                   projectMessagesQueryDomainService,
                   overheadCostScheduleRepository)
        {
        }

        public void Handle(OverheadCostScheduleItemItemStateChanged fact)
        {
            // Only these three values from the fact are passed on; fact.Item must not be null or
            // this line throws a NullReferenceException.
            RaiseProjectMessages(fact.Item.IsContributingItem,
                                 fact.Item.Id,
                                 fact.ProjectId);
        }
    }
}
