/*
 * Reacts to a change in a direct cost schedule item's quantity the same way as the provisional sum
 * handler: it reads the item's contributing flag, item id and project id from the fact and passes
 * them to RaiseProjectMessages in the base class. Its constructor only forwards the five injected
 * dependencies to that base.
 */
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesQuantity
{
    public class RaiseProjectMessagesForInvalidCodeAllocations : RaiseProjectMessagesForInvalidDirectCostCodeAllocationsBase,
        IHandle<DirectCostScheduleItemQuantityChanged>
    {
        public RaiseProjectMessagesForInvalidCodeAllocations(IUnitOfWork unitOfWork, ICodeSetRepository codeSetRepository,
            IProjectMessageManagementDomainService projectMessageManagementDomainService, IProjectMessagesQueryDomainService projectMessagesQueryDomainService,
            IDirectCostScheduleRepository directCostScheduleRepository)
            : base(unitOfWork, codeSetRepository, projectMessageManagementDomainService, projectMessagesQueryDomainService, directCostScheduleRepository)
        {
        }

        public void Handle(DirectCostScheduleItemQuantityChanged fact)
        {
            // The values and their order match the provisional sum handler, so both kinds of
            // change end in the same base call.
            RaiseProjectMessages(fact.Item.IsContributingItem, fact.Item.Id, fact.ProjectId); 
        }
    }
}
