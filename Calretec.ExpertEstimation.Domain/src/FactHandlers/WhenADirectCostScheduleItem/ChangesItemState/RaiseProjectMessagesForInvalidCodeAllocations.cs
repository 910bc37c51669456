/*
 * Reacts to a direct cost schedule item's state change by passing the item's contributing flag,
 * its id and the owning project id to the inherited RaiseProjectMessages method. The class keeps
 * no state of its own and passes its five dependencies straight to the base constructor.
 */
using System.Linq.Expressions;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesItemState
{
    /// <summary>
    /// The class name matches the item-type handler's, so the namespace and the handled fact type
    /// are what tell the two apart.
    /// </summary>
    public class RaiseProjectMessagesForInvalidCodeAllocations :
        RaiseProjectMessagesForInvalidDirectCostCodeAllocationsBase,
        IHandle<DirectCostScheduleItemItemStateChanged>, IHandleFacts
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

        public void Handle(DirectCostScheduleItemItemStateChanged fact)
        {
            // Both fact.Item and the project id come from the fact itself, so a fact with a null
            // Item makes this line throw.
            RaiseProjectMessages(fact.Item.IsContributingItem, fact.Item.Id, fact.ProjectId);
        }
    }
}
