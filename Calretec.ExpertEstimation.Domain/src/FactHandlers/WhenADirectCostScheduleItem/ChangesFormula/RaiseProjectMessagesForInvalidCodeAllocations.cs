/*
 * Responds when a direct cost schedule item's formula changes by passing the item's contributing
 * flag, its id and the project id to the message-raising routine inherited from the base class.
 * The class adds no logic beyond that forwarding.
 */
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesFormula
{
    public class RaiseProjectMessagesForInvalidCodeAllocations:
        RaiseProjectMessagesForInvalidDirectCostCodeAllocationsBase, 
        IHandle<DirectCostScheduleItemFormulaChanged>,
        IHandleFacts
    {
        /// <summary>
        /// All five dependencies go straight to the base constructor, and nothing is kept in this
        /// class.
        /// </summary>
        public RaiseProjectMessagesForInvalidCodeAllocations(IUnitOfWork unitOfWork, ICodeSetRepository codeSetRepository, IProjectMessageManagementDomainService projectMessageManagementDomainService, IProjectMessagesQueryDomainService projectMessagesQueryDomainService, IDirectCostScheduleRepository directCostScheduleRepository) : base(unitOfWork, codeSetRepository, projectMessageManagementDomainService, projectMessagesQueryDomainService, directCostScheduleRepository)
        {
        }

        public void Handle(DirectCostScheduleItemFormulaChanged fact)
        {
            // Only these three values reach the base routine, so the formula itself is not passed
            // on; what happens next depends on the contributing flag and the ids.
            RaiseProjectMessages(fact.Item.IsContributingItem, fact.Item.Id, fact.ProjectId);
        }
    }
}
