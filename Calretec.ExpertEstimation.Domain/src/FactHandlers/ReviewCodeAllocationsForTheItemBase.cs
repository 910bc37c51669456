/*
 * Rebuilds the review messages for allocations from code sets to non-contributing direct cost
 * schedule items. Handle collects the ids of non-contributing items and keeps the project messages
 * from the CodeSetAllocations source, apart from the non-contributing direct item type.
 * CheckForIgnoredAllocations then appends one such message if any code set still allocates to
 * those items. The result is stored under the CodeSetsAllocationsMismatchesToReviewShowAnalysis
 * source, replacing what that source held.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac.Core;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.CodeSets;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Domain.Interfaces;


namespace Calretec.ExpertEstimation.Domain.FactHandlers
{
    /// <summary>
    /// The class is not abstract, but Handle is protected, so it only runs from a derived handler.
    /// </summary>
    public class ReviewCodeAllocationsForTheItemBase : EventHandlerBase
    {
        private readonly ICodeSetRepository _codeSetRepository;
        private readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;
        private readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;

        public ReviewCodeAllocationsForTheItemBase(IUnitOfWork unitOfWork,
                                                   ICodeSetRepository codeSetRepository,
                                                   IProjectMessagesQueryDomainService projectMessagesQueryDomainService,
                                                   IProjectMessageManagementDomainService projectMessageManagementDomainService,
                                                   IDirectCostScheduleRepository directCostScheduleRepository)
            : base(unitOfWork)
        {
            _codeSetRepository = codeSetRepository;
            _projectMessagesQueryDomainService = projectMessagesQueryDomainService;
            _projectMessageManagementDomainService = projectMessageManagementDomainService;
            _directCostScheduleRepository = directCostScheduleRepository;
        }

        /// <summary>
        /// The steps run in a fixed order: the filter must come before the check so that the
        /// check's added message survives into the single replace call at the end.
        /// </summary>
        protected void Handle(Guid projectId)
        {
            //are there any allocations from code sets to non contributing items
            var nonContributingItemIds =
                _directCostScheduleRepository.GetForRead(projectId)
                                             .Items.Where(i => !i.IsContributingItem)
                                             .Select(i => i.Id).ToHashSet();

            // The full message list, from which this source's messages are taken below.
            var projectMessages = _projectMessagesQueryDomainService.GetProjectMessages(projectId);
            // The type test uses exact GetType equality, so a subclass of the non-contributing
            // message type is kept by this filter.
            List<ProjectMessage> filteredMessages =
                projectMessages.Where(
                    pm =>
                    pm.Source == ProjectMessageSource.CodeSetAllocations &&
                    typeof(CodeSetNonContributingDirectScheduleItemAllocationProjectMessage) != pm.GetType()).ToList();


            CheckForIgnoredAllocations(projectId, nonContributingItemIds, projectMessages, filteredMessages);

            _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(projectId,
                                                                                    ProjectMessageSource.
                                                                                        CodeSetsAllocationsMismatchesToReviewShowAnalysis,
                                                                                    filteredMessages.ToArray());
        }

        /// <summary>
        /// Appends at most one message to filteredMessages, and an empty id set returns at once
        /// without reading the code sets.
        /// </summary>
        private void CheckForIgnoredAllocations(Guid projectId, HashSet<Guid> nonContributingItemIds, List<ProjectMessage> projectMessages, List<ProjectMessage> filteredMessages)
        {
            if (!nonContributingItemIds.Any()) return;

            var isInvalidAllocation = false;

            var codeSets = _codeSetRepository.GetForRead(projectId);

            foreach (var codeset in codeSets.Items)
            {
                // A code matches if any direct schedule allocation or any cost estimate line
                // points at a non-contributing item. The break below stops at the first code set
                // with a match, since a later code set would otherwise overwrite this result.
                isInvalidAllocation = codeset.Items.Any(
                    c => c.DirectScheduleItemAllocations.Any(i => nonContributingItemIds.Contains(i.ScheduleItemId))
                         ||
                         c.DirectCostScheduleCostEstimateLines.Any(
                             cel => nonContributingItemIds.Contains(cel.ScheduleItemId))
                    );

                if (isInvalidAllocation)
                {
                    break;
                }
            }

            if (!isInvalidAllocation) return; //there are no invalid allocations to be reported

            // Only a copy already in filteredMessages stops the add; a stored copy was filtered out
            // above, so it is added back here and the replace keeps it.
            if (filteredMessages.Any(
                pm =>
                pm.Source == ProjectMessageSource.CodeSetAllocations &&
                typeof(CodeSetNonContributingDirectScheduleItemAllocationProjectMessage) == pm.GetType())) return;

            // Using Guid.Empty as the entity id makes this a single project-wide message, so two
            // non-contributing items allocated across three code sets still produce one message.
            filteredMessages.Add(new CodeSetNonContributingDirectScheduleItemAllocationProjectMessage(Guid.Empty));
        }
    }
}
