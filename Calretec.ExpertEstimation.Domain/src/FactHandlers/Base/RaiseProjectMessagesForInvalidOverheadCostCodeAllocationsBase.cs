/*
 * Keeps the code-set allocation messages in step with whether one overhead cost schedule item
 * contributes. RaiseProjectMessages does no work itself: it registers a callback on the shared
 * unit of work that later reads the CodeSetAllocations messages and rewrites them. When the item
 * contributes, its non-contributing overhead messages are filtered out. When it does not, each
 * code still holding the item in its overhead items or cost estimate lines adds one message. Codes
 * are matched by key lookup on item id rather than by scanning allocation entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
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
    public abstract class RaiseProjectMessagesForInvalidOverheadCostCodeAllocationsBase
        : EventHandlerBase
    {
        /// <summary>
        /// These dependencies are used only when the deferred callback runs, not when
        /// RaiseProjectMessages is called.
        /// </summary>
        private readonly ICodeSetRepository _codeSetRepository;
        private readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;
        private readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;

        protected RaiseProjectMessagesForInvalidOverheadCostCodeAllocationsBase(
            IUnitOfWork unitOfWork,
            ICodeSetRepository codeSetRepository,
            IProjectMessageManagementDomainService projectMessageManagementDomainService,
            IProjectMessagesQueryDomainService projectMessagesQueryDomainService,
            IOverheadCostScheduleRepository overheadCostScheduleRepository)
            : base(unitOfWork)
        {
            _codeSetRepository = codeSetRepository;
            _projectMessageManagementDomainService = projectMessageManagementDomainService;
            _projectMessagesQueryDomainService = projectMessagesQueryDomainService;
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
        }

        /// <summary>
        /// The arguments are captured by the lambda, and an unknown itemId throws only once the
        /// unit of work invokes the callback.
        /// </summary>
        protected void RaiseProjectMessages(
            bool isContributing,
            Guid itemId, 
            Guid projectId)
        {
            UnitOfWork.AddProjectMessageUpdateCallback(() =>
            {
                // The full project list for this source is loaded, because
                // ReplaceMessagesForProjectSource overwrites it and other messages must be carried
                // over.
                List<ProjectMessage> projectMessages =
                    _projectMessagesQueryDomainService.GetProjectMessagesForSource(
                        projectId,
                        ProjectMessageSource.CodeSetAllocations);

                // check if the changes result in a item being removed and the removed item is now referenced in invalid allocations
                if (isContributing) 
                {
                    // remove any project messages related to this item
                    if (projectMessages.None(pm =>
                        pm.GetType() == typeof(CodeSetNonContributingOverheadScheduleItemAllocationProjectMessage)))
                    {
                        // With no message of exactly the overhead non-contributing type present,
                        // there is nothing to clear and no write happens.
                        return;
                    }

                    // A message is kept unless it targets itemId and is exactly the overhead
                    // non-contributing type. Example: messages for items X and Y with itemId Y
                    // keep only X's.
                    ProjectMessage[] remainingMessages =
                        projectMessages
                            .Where(pm => (pm.EntityId != itemId ||
                                          pm.GetType() != typeof(CodeSetNonContributingOverheadScheduleItemAllocationProjectMessage)))
                            .ToArray();

                    // The write happens even when no kept message differed, as long as some
                    // overhead non-contributing message exists for any item.
                    _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(
                        projectId,
                        ProjectMessageSource.CodeSetAllocations,
                        remainingMessages);
                }
                else
                {
                    // check against items to see if they are still content
                    Entities.CodeSetAggregate.CodeSets codeSets = _codeSetRepository.GetForRead(projectId);
                    // The item is looked up only to get its LineNumber for the messages, and a
                    // missing id throws before any message is built.
                    if (_overheadCostScheduleRepository
                            .GetForRead(projectId)
                                .ItemsById.TryGetValue(itemId, out IOverheadCostScheduleItem item) == false)
                    {
                        throw new OverheadCostScheduleItemNotFoundException(itemId);
                    }

                    // get all the items that were left with an invalid allocation
                    List<CodeSetNonContributingOverheadScheduleItemAllocationProjectMessage> newInvalidCodeOverheadScheduleItemAllocationMessages =
                        new List<CodeSetNonContributingOverheadScheduleItemAllocationProjectMessage>();
                    // Code sets are walked one by one so that each message can carry its own code
                    // set's id.
                    foreach (ICodeSet codeSet in codeSets.Items)
                    {
                        // The check uses ContainsKey, so the overhead items and cost estimate
                        // lines are keyed by schedule item id, and a hit in either is enough.
                        IEnumerable<ICode> invalidAllocations = codeSet.Items
                            .Where(c => c.OverheadCostScheduleItems.ContainsKey(itemId) ||
                                        c.OverheadCostScheduleCostEstimateLines.ContainsKey(itemId));

                        // Each matching code yields its own message. For example, three matching
                        // codes across two sets give three messages, which share itemId and line
                        // number but differ by set id where the sets differ.
                        newInvalidCodeOverheadScheduleItemAllocationMessages.AddRange(
                            invalidAllocations
                                .Select(a => new CodeSetNonContributingOverheadScheduleItemAllocationProjectMessage(
                                    codeSet.Id,
                                    itemId,
                                    item.LineNumber)));
                    }

                    // If no code references the item, the callback returns without writing.
                    if (newInvalidCodeOverheadScheduleItemAllocationMessages.None())
                    {
                        return;
                    }

                    // The new messages are appended after the existing list, so messages raised
                    // earlier for this item stay alongside them.
                    projectMessages.AddRange(newInvalidCodeOverheadScheduleItemAllocationMessages);
                    _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(
                        projectId,
                        ProjectMessageSource.CodeSetAllocations,
                        projectMessages.ToArray());
                }
            });
        }
    }
}
