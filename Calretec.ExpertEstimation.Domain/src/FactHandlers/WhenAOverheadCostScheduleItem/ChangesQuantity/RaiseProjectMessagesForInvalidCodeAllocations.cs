/*
 * Reacts to a quantity change on an overhead cost schedule item by handing the item's contributing
 * flag, its id and the project id to the inherited RaiseProjectMessages, so the shared base class
 * does all the work.
 */
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesQuantity;

public class RaiseProjectMessagesForInvalidCodeAllocations : RaiseProjectMessagesForInvalidOverheadCostCodeAllocationsBase, IHandle<OverheadCostScheduleItemQuantityChanged>
{
    /// <summary>
    /// All five dependencies pass straight to the base class; this handler keeps no state of its
    /// own.
    /// </summary>
    public RaiseProjectMessagesForInvalidCodeAllocations(
        IUnitOfWork unitOfWork,
        ICodeSetRepository codeSetRepository,
        IProjectMessageManagementDomainService projectMessageManagementDomainService,
        IProjectMessagesQueryDomainService projectMessagesQueryDomainService,
        IOverheadCostScheduleRepository overheadCostScheduleRepository
    ) : base(
        unitOfWork,
        codeSetRepository, 
        projectMessageManagementDomainService, 
        projectMessagesQueryDomainService,
        overheadCostScheduleRepository)
    {
    }

    /// <summary>
    /// Only the item's contributing flag and id are read from the fact; the changed quantity itself
    /// is not passed on.
    /// </summary>
    public void Handle(OverheadCostScheduleItemQuantityChanged fact) => RaiseProjectMessages(fact.Item.IsContributingItem, fact.Item.Id, fact.ProjectId);
}
