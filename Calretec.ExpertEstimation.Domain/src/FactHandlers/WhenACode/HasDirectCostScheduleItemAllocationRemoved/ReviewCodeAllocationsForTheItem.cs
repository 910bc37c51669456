/*
 * Responds to DirectCostScheduleItemCodeAllocationsRemoved by running the base class's item review
 * for the fact's project. The constructor only forwards the unit of work, code set, project
 * message and cost schedule dependencies to ReviewCodeAllocationsForTheItemBase, and adds nothing
 * itself.
 */
using Calretec.ExpertEstimation.Domain.Facts.CodeAllocation;
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.HasDirectCostScheduleItemAllocationRemoved
{
    public class ReviewCodeAllocationsForTheItem : ReviewCodeAllocationsForTheItemBase,
        IHandle<DirectCostScheduleItemCodeAllocationsRemoved>,
        IHandleFacts
    {
        public ReviewCodeAllocationsForTheItem(IUnitOfWork unitOfWork, 
            ICodeSetRepository codeSetRepository, 
            IProjectMessagesQueryDomainService projectMessagesQueryDomainService, 
            IProjectMessageManagementDomainService projectMessageManagementDomainService, 
            IDirectCostScheduleRepository directCostScheduleRepository, 
            IOverheadCostScheduleRepository overheadCostScheduleRepository) : base(unitOfWork, codeSetRepository, 
            projectMessagesQueryDomainService, projectMessageManagementDomainService, directCostScheduleRepository,
            overheadCostScheduleRepository)
        {
        }

        /// <summary>
        /// The removed codes and the code set id are dropped; the base Handle receives only the
        /// project id.
        /// </summary>
        public void Handle(DirectCostScheduleItemCodeAllocationsRemoved fact) => Handle(fact.ProjectId);
    }
}
