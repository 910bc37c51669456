/*
 * Keeps the project's code-set allocation messages in step with whether one direct cost schedule
 * item contributes. Derived handlers call RaiseProjectMessages with the item id, its project id
 * and its contributing state. The call only queues a callback on the shared unit of work, so
 * messages are read and rewritten when that callback runs, not during the call. A contributing
 * item has its non-contributing messages stripped, while a non-contributing item gets a new
 * message for each code that still references it. In both branches the message list for the
 * CodeSetAllocations source is written back as one replacement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.CodeSets;
using Calretec.ExpertEstimation.Exceptions.CostSchedules;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.Base
{
    public abstract class RaiseProjectMessagesForInvalidDirectCostCodeAllocationsBase
        : EventHandlerBase
    {
        /// <summary>
        /// These collaborators are read only from inside the queued callback, so they must still be
        /// usable when the unit of work runs it.
        /// </summary>
        private readonly ICodeSetRepository _codeSetRepository;
        private readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;
        private readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;

        protected RaiseProjectMessagesForInvalidDirectCostCodeAllocationsBase(
            IUnitOfWork unitOfWork,
            ICodeSetRepository codeSetRepository,
            IProjectMessageManagementDomainService projectMessageManagementDomainService,
            IProjectMessagesQueryDomainService projectMessagesQueryDomainService,
            IDirectCostScheduleRepository directCostScheduleRepository)
            : base(unitOfWork)
        {
            _codeSetRepository = codeSetRepository;
            _projectMessageManagementDomainService = projectMessageManagementDomainService;
            _projectMessagesQueryDomainService = projectMessagesQueryDomainService;
            _directCostScheduleRepository = directCostScheduleRepository;
        }

        /// <summary>
        /// isContributing picks the branch: true clears this item's messages and false raises new
        /// ones. Nothing is validated here, so a missing item surfaces as an exception only when
        /// the callback executes.
        /// </summary>
        protected void RaiseProjectMessages(
            bool isContributing,
            Guid itemId, 
            Guid projectId)
        {
            UnitOfWork.AddProjectMessageUpdateCallback(() =>
            {
                // These are the project's current messages for this source, and they are the base
                // that either branch filters or extends before writing it back.
                List<ProjectMessage> projectMessages =
                    _projectMessagesQueryDomainService.GetProjectMessagesForSource(
                        projectId,
                        ProjectMessageSource.CodeSetAllocations);

                // check if the changes result in a item being removed and the removed item is now referenced in invalid allocations
                if (isContributing) 
                {
                    // remove any project messages related to this item
                    if (projectMessages.None(pm =>
                        pm.GetType() == typeof(CodeSetNonContributingDirectScheduleItemAllocationProjectMessage)))
                    {
                        // No message is exactly the non-contributing type, so nothing can be
                        // removed and the store is not written. GetType equality means derived
                        // message types do not count.
                        return;
                    }

                    // A message is dropped only if it both targets itemId and is exactly the
                    // non-contributing type. Example: with itemId X, the messages A(X,
                    // non-contributing), B(Y, non-contributing) and C(X, other type) leave B and
                    // C.
                    ProjectMessage[] remainingMessages =
                        projectMessages
                            .Where(pm => (pm.EntityId != itemId ||
                                          pm.GetType() != typeof(CodeSetNonContributingDirectScheduleItemAllocationProjectMessage)))
                            .ToArray();

                    // The whole source list is replaced even when the filter removed nothing,
                    // which happens if the non-contributing messages all belong to other items.
                    _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(
                        projectId,
                        ProjectMessageSource.CodeSetAllocations,
                        remainingMessages);
                }
                else
                {
                    // check against items to see if they are still content
                    Entities.CodeSetAggregate.CodeSets codeSets = _codeSetRepository.GetForRead(projectId);
                    // The schedule is loaded only to get the item's LineNumber for the messages,
                    // and an unknown id stops the callback before anything is written.
                    if (_directCostScheduleRepository
                            .GetForRead(projectId)
                                .ItemsById.TryGetValue(itemId, out IDirectCostScheduleItem item) == false)
                    {
                        throw new DirectCostScheduleItemNotFoundException(itemId);
                    }

                    // get all the items that were left with an invalid allocation
                    List<CodeSetNonContributingDirectScheduleItemAllocationProjectMessage> newInvalidCodeDirectScheduleItemAllocationMessages =
                        new List<CodeSetNonContributingDirectScheduleItemAllocationProjectMessage>();
                    // Each code set is scanned on its own so that every message carries the id of
                    // the set holding the referencing code.
                    foreach (ICodeSet codeSet in codeSets.Items)
                    {
                        // A code matches if either its direct schedule item allocations or its
                        // cost estimate lines name itemId, and one reference is enough.
                        IEnumerable<ICode> invalidAllocations = codeSet.Items
                            .Where(c => c.DirectScheduleItemAllocations.Any(i => i.ScheduleItemId == itemId) ||
                                        c.DirectCostScheduleCostEstimateLines.Any(cel => cel.ScheduleItemId == itemId));

                        // One message is built per matching code, not per code set. Two matching
                        // codes in one set therefore give two messages with the same code set id,
                        // item id and line number.
                        newInvalidCodeDirectScheduleItemAllocationMessages.AddRange(
                            invalidAllocations
                                .Select(a => new CodeSetNonContributingDirectScheduleItemAllocationProjectMessage(
                                    codeSet.Id,
                                    itemId,
                                    item.LineNumber)));
                    }

                    // If no code references the item, the existing messages are left untouched and
                    // nothing is written.
                    if (newInvalidCodeDirectScheduleItemAllocationMessages.None())
                    {
                        return;
                    }

                    // The new messages are appended after the existing ones, and earlier messages
                    // for the same item are not removed first.
                    projectMessages.AddRange(newInvalidCodeDirectScheduleItemAllocationMessages);
                    _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(
                        projectId,
                        ProjectMessageSource.CodeSetAllocations,
                        projectMessages.ToArray());
                }
            });
        }
    }
}
