/*
 * Reacts to a change in a direct cost schedule item's provisional sum by handing the item's
 * contributing flag, item id and project id to RaiseProjectMessages in the shared base class,
 * which does all the work. The class keeps no state of its own, and its constructor only forwards
 * the five injected dependencies to that base.
 */
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesProvisionalSum
{
    public class RaiseProjectMessagesForInvalidCodeAllocations : RaiseProjectMessagesForInvalidDirectCostCodeAllocationsBase,
        IHandle<DirectCostScheduleItemProvisionalSumChanged>
    {
        public RaiseProjectMessagesForInvalidCodeAllocations(IUnitOfWork unitOfWork, ICodeSetRepository codeSetRepository,
            IProjectMessageManagementDomainService projectMessageManagementDomainService, IProjectMessagesQueryDomainService projectMessagesQueryDomainService,
            IDirectCostScheduleRepository directCostScheduleRepository)
            : base(unitOfWork, codeSetRepository, projectMessageManagementDomainService, projectMessagesQueryDomainService, directCostScheduleRepository)
        {
        }

        public void Handle(DirectCostScheduleItemProvisionalSumChanged fact)
        {
            // Only these three values are read from the fact, so nothing else on the changed item
            // affects what the base method receives.
            RaiseProjectMessages(fact.Item.IsContributingItem, fact.Item.Id, fact.ProjectId); 
        }
    }
}
