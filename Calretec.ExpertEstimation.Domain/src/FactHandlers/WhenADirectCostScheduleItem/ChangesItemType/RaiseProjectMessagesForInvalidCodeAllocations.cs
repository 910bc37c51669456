/*
 * Reacts to a direct cost schedule item's type change by giving the inherited RaiseProjectMessages
 * method the item's contributing flag, its id and the owning project id. The class holds no state
 * and hands all five injected dependencies unchanged to its base.
 */
using System.Linq.Expressions;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesItemType
{
    /// <summary>
    /// The class shares its name with the item-state handler, and only the namespace and the fact
    /// it handles set it apart.
    /// </summary>
    public class RaiseProjectMessagesForInvalidCodeAllocations :
        RaiseProjectMessagesForInvalidDirectCostCodeAllocationsBase,
        IHandle<DirectCostScheduleItemItemTypeChanged>, IHandleFacts
    {
        public RaiseProjectMessagesForInvalidCodeAllocations(
            IUnitOfWork unitOfWork,
            ICodeSetRepository codeSetRepository,
            IProjectMessageManagementDomainService projectMessageManagementDomainService,
            IProjectMessagesQueryDomainService projectMessagesQueryDomainService,
            IDirectCostScheduleRepository directCostScheduleRepository) : base(unitOfWork, codeSetRepository,
            projectMessageManagementDomainService, projectMessagesQueryDomainService,
            directCostScheduleRepository)
        {
        }

        public void Handle(DirectCostScheduleItemItemTypeChanged fact)
        {
            // The contributing flag is read from the fact's Item, so a null Item throws here
            // before the base method runs.
            RaiseProjectMessages(fact.Item.IsContributingItem, fact.Item.Id, fact.ProjectId);
        }
    }
}
