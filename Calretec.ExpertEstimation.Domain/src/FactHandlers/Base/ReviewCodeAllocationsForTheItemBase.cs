/*
 * Rebuilds the code set warnings that flag allocations to schedule items which do not contribute.
 * Handle registers a project message update callback on the unit of work. When the callback runs,
 * it reads the non-contributing items of the direct and overhead cost schedules and keeps the
 * existing CodeSetAllocations messages, except the two warning kinds. It then appends freshly
 * built warnings from the two check methods and replaces that source's messages with the result.
 * The checks share the filtered list and append to it in order, direct before overhead.
 */
using System;

using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.CodeSets;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.Base
{

    /// <summary>
    /// Derived handlers call Handle with the project id; the class keeps no per-call state, only
    /// the injected repositories and message services.
    /// </summary>
    public abstract class ReviewCodeAllocationsForTheItemBase : EventHandlerBase
    {
        private readonly ICodeSetRepository _codeSetRepository;

        private readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;
        private readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;

        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;

        protected ReviewCodeAllocationsForTheItemBase(
            IUnitOfWork unitOfWork,
            ICodeSetRepository codeSetRepository,

            IProjectMessagesQueryDomainService projectMessagesQueryDomainService,
            IProjectMessageManagementDomainService projectMessageManagementDomainService,

            IDirectCostScheduleRepository directCostScheduleRepository,
            IOverheadCostScheduleRepository overheadCostScheduleRepository
        ) : base(unitOfWork)
        {
            _codeSetRepository = codeSetRepository;

            _projectMessagesQueryDomainService = projectMessagesQueryDomainService;
            _projectMessageManagementDomainService = projectMessageManagementDomainService;

            _directCostScheduleRepository = directCostScheduleRepository;
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
        }

        /// <summary>
        /// Nothing is read here; all the work runs later inside the callback, so it sees the
        /// schedules and code sets as they stand when the unit of work invokes it.
        /// </summary>
        protected void Handle(Guid projectId)
        {
            UnitOfWork.AddProjectMessageUpdateCallback(() =>
            {
                // Only items with IsContributingItem false are kept; their ids feed the checks and
                // their line numbers label the warnings.
                var directCostScheduleItemsThatDontContribute = _directCostScheduleRepository.GetForRead(projectId).ItemsById.Values.Where(i => !i.IsContributingItem).ToArray();
                var directCostLineNumbersById = directCostScheduleItemsThatDontContribute.ToDictionaryWithCapacity(i => i.Id, i => i.LineNumber);
                var directCostItemIdsDontContribute = directCostScheduleItemsThatDontContribute.Select(i => i.Id).ToHashSet();

                // The overhead schedule gets the same reduction, held in separate sets so that
                // overhead ids are checked only against overhead allocations.
                var overheadCostScheduleItemsThatDontContribute = _overheadCostScheduleRepository.GetForRead(projectId).ItemsById.Values.Where(i => !i.IsContributingItem).ToArray();
                var overheadCostLineNumbersById = overheadCostScheduleItemsThatDontContribute.ToDictionaryWithCapacity(i => i.Id, i => i.LineNumber);
                var overheadCostItemIdsDontContribute = overheadCostScheduleItemsThatDontContribute.Select(i => i.Id).ToHashSet();

                // Code set messages other than schedule allocation warnings are kept as they are;
                // direct and overhead warnings are dropped and rebuilt below.
                var filteredMessages = _projectMessagesQueryDomainService.GetProjectMessages(projectId).Where(
                    pm => pm.Source == ProjectMessageSource.CodeSetAllocations &&
                          pm.GetType() != typeof(CodeSetNonContributingDirectScheduleItemAllocationProjectMessage) &&
                          pm.GetType() != typeof(CodeSetNonContributingOverheadScheduleItemAllocationProjectMessage)
                ).ToList();

                // Both checks append into filteredMessages, so the direct warnings come before the
                // overhead ones in the list passed on below.
                CheckForIgnoredDirectCostScheduleAllocations(projectId, directCostItemIdsDontContribute,
                    filteredMessages, directCostLineNumbersById);
                CheckForIgnoredOverheadCostScheduleAllocations(projectId, overheadCostItemIdsDontContribute,
                    filteredMessages, overheadCostLineNumbersById);

                // Only the CodeSetAllocations source is replaced, which is why the filter above
                // kept messages of that source alone.
                _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(
                    projectId, ProjectMessageSource.CodeSetAllocations, filteredMessages.ToArray());
            });
        }

        /// <summary>
        /// Adds one direct warning for each distinct pair of code set and non-contributing item
        /// that any code in the set references, through either an allocation or a direct cost
        /// estimate line.
        /// </summary>
        private void CheckForIgnoredDirectCostScheduleAllocations(
            Guid projectId,
            HashSet<Guid> nonContributingItemIds,
            List<ProjectMessage> filteredMessages,
            Dictionary<Guid, int> directCostLineNumbersById
        )
        {
            // With no non-contributing items no warning can arise, so the code set read is
            // skipped.
            if (nonContributingItemIds.None())
            {
                return;
            }

            var codeSets = _codeSetRepository.GetForRead(projectId);
            var messagesToAdd = new List<CodeSetNonContributingDirectScheduleItemAllocationProjectMessage>();

            foreach (var codeSet in codeSets.Items)
            {
                // A code qualifies if either its allocations or its cost estimate lines point at a
                // non-contributing item.
                var codesWithAllocations = codeSet.Items.Where(
                    c => c.DirectScheduleItemAllocations.Any(
                        i => nonContributingItemIds.Contains(i.ScheduleItemId)
                    )
                    || c.DirectCostScheduleCostEstimateLines.Any(
                        cel => nonContributingItemIds.Contains(cel.ScheduleItemId)
                    )
                ).ToArray();

                // Every schedule id of the qualifying codes is gathered here, contributing ones
                // included, and narrowed below.
                var itemIds = codesWithAllocations.SelectMany(c => c.DirectScheduleItemAllocations).Select(a => a.ScheduleItemId).ToList();
                itemIds.AddRange(codesWithAllocations.SelectMany(c => c.DirectCostScheduleCostEstimateLines)
                    .Select(a => a.ScheduleItemId));

                // Example: codes referencing X, Y and X again, with only X non-contributing, give
                // {X} and so one message. The set drops repeats within one code set, but the same
                // item still yields a message for each code set that references it.
                var itemIdsDontContribute = itemIds.Where(nonContributingItemIds.Contains).ToHashSet();

                // The line number lookup always hits, because its keys and nonContributingItemIds
                // come from the same array of items.
                messagesToAdd.AddRange(
                    itemIdsDontContribute.Select(itemId =>
                        new CodeSetNonContributingDirectScheduleItemAllocationProjectMessage(codeSet.Id, itemId,
                            directCostLineNumbersById.GetValueOrDefault(itemId))));
            }
            if (messagesToAdd.None())
            {
                return;
            }
            filteredMessages.AddRange(messagesToAdd);
        }

        /// <summary>
        /// Mirrors the direct check for overhead items, producing one message per distinct code set
        /// and item pair.
        /// </summary>
        private void CheckForIgnoredOverheadCostScheduleAllocations(
            Guid projectId,
            HashSet<Guid> nonContributingItemIds,
            List<ProjectMessage> filteredMessages,
            Dictionary<Guid,int> overheadCostLineNumbersById
        )
        {
            if (nonContributingItemIds.None())
            {
                return;
            }

            var codeSets = _codeSetRepository.GetForRead(projectId);
            var messagesToAdd = new List<CodeSetNonContributingOverheadScheduleItemAllocationProjectMessage>();
            foreach (var codeSet in codeSets.Items)
            {
                // The overhead collections are read as key/value pairs whose key is the schedule
                // item id, unlike the direct ones, which carry ScheduleItemId.
                var codesWithAllocations = codeSet.Items.Where(c => c.OverheadCostScheduleItems.Any(i => nonContributingItemIds.Contains(i.Key))
                                                                    || c.OverheadCostScheduleCostEstimateLines.Any(
                                                                        cel => nonContributingItemIds.Contains(cel.Key)
                                                                    )).ToArray();

                var itemIds = codesWithAllocations.SelectMany(c => c.OverheadCostScheduleItems).Select(a => a.Key)
                    .ToList();
                itemIds.AddRange(codesWithAllocations.SelectMany(c => c.OverheadCostScheduleCostEstimateLines)
                    .Select(a => a.Key));

                var itemIdsDontContribute = itemIds.Where(nonContributingItemIds.Contains).ToHashSet();
                messagesToAdd.AddRange(
                    itemIdsDontContribute.Select(itemId =>
                        new CodeSetNonContributingOverheadScheduleItemAllocationProjectMessage(codeSet.Id, itemId,
                            overheadCostLineNumbersById.GetValueOrDefault(itemId))));
            }

            if (messagesToAdd.None())
            {
                return;
            }
            filteredMessages.AddRange(messagesToAdd);
        }
    }
}
