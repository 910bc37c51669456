/*
 * Handles DirectCostScheduleItemCodeAllocationsAdded by running the review inherited from
 * ReviewCodeAllocationsForTheItemBase for the fact's project. The constructor hands its six
 * dependencies to that base unchanged and in the same order. This class keeps no state of its own,
 * so any change to the review belongs in the base.
 */
using Calretec.ExpertEstimation.Domain.Facts.CodeAllocation;
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.HasDirectCostScheduleItemAllocatedAdded
{
    public class ReviewCodeAllocationsForTheItem : ReviewCodeAllocationsForTheItemBase,
        IHandle<DirectCostScheduleItemCodeAllocationsAdded>,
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
        /// Only ProjectId is forwarded to the base Handle overload; the fact's CodeSetId and Codes
        /// are not passed to the review.
        /// </summary>
        public void Handle(DirectCostScheduleItemCodeAllocationsAdded fact) => Handle(fact.ProjectId);
    }
}
