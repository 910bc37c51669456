/*
 * Reacts to an overhead cost schedule item changing type by passing the item's contributing flag,
 * the item id and the project id to the inherited RaiseProjectMessages. It mirrors the
 * state-change handler exactly. The constructor forwards all five dependencies unchanged to the
 * shared base, and Handle is its only entry point.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesItemType
{
    /// <summary>
    /// The same base and forwarding as the state-change handler, so both facts lead to the same
    /// message-raising routine.
    /// </summary>
    public class RaiseProjectMessagesForInvalidCodeAllocations : RaiseProjectMessagesForInvalidOverheadCostCodeAllocationsBase,
                                                                 IHandle<OverheadCostScheduleItemItemTypeChanged>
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

        public void Handle(OverheadCostScheduleItemItemTypeChanged fact)
        {
            // Only these three values reach the base; a null fact.Item throws a
            // NullReferenceException here.
            RaiseProjectMessages(fact.Item.IsContributingItem,
                                 fact.Item.Id,
                                 fact.ProjectId);
        }
    }
}
