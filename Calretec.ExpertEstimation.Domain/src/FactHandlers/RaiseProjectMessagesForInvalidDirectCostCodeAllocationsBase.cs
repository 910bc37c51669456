/*
 * Keeps the code-set allocation project messages for one project in step with whether a schedule
 * item contributes. Derived handlers call RaiseProjectMessages with the item, its project and its
 * contributing flag. When the item does not contribute and some code set still allocates to it, a
 * non-contributing message for that item is added. When the item contributes, any such message for
 * that item is dropped. Each change writes the whole message list for the CodeSetAllocations
 * source back through the management service, replacing what was stored.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.CodeSets;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers
{
    public abstract class RaiseProjectMessagesForInvalidDirectCostCodeAllocationsBase : EventHandlerBase
    {
        private readonly ICodeSetRepository _codeSetRepository;
        private readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;
        private readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;

        protected RaiseProjectMessagesForInvalidDirectCostCodeAllocationsBase(
            IUnitOfWork unitOfWork,
            ICodeSetRepository codeSetRepository,
            IProjectMessageManagementDomainService projectMessageManagementDomainService,
            IProjectMessagesQueryDomainService projectMessagesQueryDomainService)
            : base(unitOfWork)
        {
            _codeSetRepository = codeSetRepository;
            _projectMessageManagementDomainService = projectMessageManagementDomainService;
            _projectMessagesQueryDomainService = projectMessagesQueryDomainService;
        }

        /// <summary>
        /// Reads the stored messages for the CodeSetAllocations source once and then takes one of
        /// two paths. Both paths end, when they change anything, by passing a complete message
        /// array to ReplaceMessagesForProjectSource. That array holds the messages read here plus
        /// or minus this item's entry, so messages for other items survive the replace.
        /// </summary>
        protected void RaiseProjectMessages(bool isContributing, Guid itemId, Guid projectId)
        {
            var projectMessages = _projectMessagesQueryDomainService
                .GetProjectMessagesForSource(projectId, ProjectMessageSource.CodeSetAllocations);

            if (!isContributing)
            {
                var isAllocationForItem = false;
                // Scans the project's code sets in order and stops at the first one with a
                // matching code. A code matches when one of its direct schedule item allocations,
                // or one of its direct cost schedule estimate lines, refers to itemId. If no code
                // set matches, the flag stays false.
                var codeSets = _codeSetRepository.GetForRead(projectId);
                foreach (var codeSet in codeSets.Items)
                {
                    isAllocationForItem = codeSet.Items.Any(c =>
                        c.DirectScheduleItemAllocations.Any(i => i.ScheduleItemId == itemId)
                        ||
                        c.DirectCostScheduleCostEstimateLines.Any(
                            cel => cel.ScheduleItemId == itemId));

                    if (isAllocationForItem)
                    {
                        break;
                    }
                }

                // A non-contributing item that no code set allocates to needs no message, so the
                // stored messages are left untouched.
                if (!isAllocationForItem) return;

                // The new message is added to the list read at the start, so the replace below
                // keeps every existing message and adds this one.
                projectMessages.Add(new CodeSetNonContributingDirectScheduleItemAllocationProjectMessage(itemId));

                _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(
                    projectId,
                    ProjectMessageSource.CodeSetAllocations,
                    projectMessages.ToArray());
            }
            else
            {
                // The match uses exact GetType equality, so subclasses of the message type do not
                // count. If the source holds no message of this type for any item, there is
                // nothing to remove and no replace is made.
                if (projectMessages.None(
                        pm => pm.GetType() ==
                              typeof (CodeSetNonContributingDirectScheduleItemAllocationProjectMessage)))
                    return;

                // Keeps every message except those of the non-contributing type whose EntityId is
                // this item. Example with itemId 1: given [type X for item 1, type X for item 2,
                // another type for item 1], the result is [type X for item 2, another type for
                // item 1]. If only other items have this message type, nothing is removed and the
                // same set is written back.
                var newMessages = projectMessages.Where(
                    pm => pm.EntityId != itemId
                          ||
                          pm.GetType() != typeof(CodeSetNonContributingDirectScheduleItemAllocationProjectMessage))
                    .ToArray();

                _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(
                    projectId,
                    ProjectMessageSource.CodeSetAllocations,
                    newMessages);
            }
        }
    }
}
