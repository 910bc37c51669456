using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions.CostSchedules;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.UndoSteps.CostSchedules.Overhead
{
    /// <summary>
    /// Undoes an outdent in the overhead schedule by putting each child back under the parent it
    /// had before and recomputing effective parents for the moved items.
    /// </summary>
    public class UndoOverheadOutdentStep : UndoableOperationStep
    {
        private readonly IEffectiveParentQueryDomainService _effectiveParentQueryDomainService;
        private readonly IOverheadCostScheduleRepository _costScheduleRepository;

        public UndoOverheadOutdentStep(IUnitOfWork unitOfWork,
            IEffectiveParentQueryDomainService effectiveParentQueryDomainService,
            IOverheadCostScheduleRepository costScheduleRepository)
            : base(unitOfWork)
        {
            _effectiveParentQueryDomainService = effectiveParentQueryDomainService;
            _costScheduleRepository = costScheduleRepository;
        }

        /// <summary>
        /// Gets or sets the project ID.
        /// </summary>
        public Guid ProjectId { get; set; }

        /// <summary>
        /// Gets or sets the parent-child assignments that were changed in the operation.
        /// </summary>
        /// <value>
        /// The key is the parent ID, the value holds the reassigned child IDs.
        /// </value>
        public Dictionary<Guid, Guid[]> PreviousParentAssignments { get; set; }

        /// <summary>
        /// Executes the undo operation.
        /// </summary>
        /// <param name="context">The context in which the undo operation step is executed.</param>
        /// <returns><b>True</b> if the execution was successful; otherwise, <b>false</b>.</returns>
        /// <exception cref="OverheadCostScheduleItemNotFoundException">
        /// When the specified overhead cost schedule item cannot be found in the overhead cost schedule.
        /// </exception>
        public override bool Execute(UndoContext context)
        {
            // The schedule is loaded for write through this unit of work, so the changes below are
            // made on the instance the unit of work tracks.
            var schedule = _costScheduleRepository.GetForWrite(ProjectId, UnitOfWork);
            List<Guid> affectedParentIds = new List<Guid>();
            var itemLookup = schedule.ItemsById;
            // Built once, before any child is moved, so it shows the children each item had before
            // this undo.
            var itemsByParentId = schedule.ItemsById.Values.GetItemsByParentId();

            // If an ID is missing, the exception stops the loop, but changes to earlier
            // assignments have already been made and their messages queued.
            PreviousParentAssignments.ForEach(assignment =>
            {
                var parentId = assignment.Key;
                var childIds = assignment.Value;

                // The parent must exist because the effective parent is resolved from it.
                if (!schedule.ItemsById.TryGetValue(parentId, out var parentItem))
                {
                    throw new OverheadCostScheduleItemNotFoundException(parentId);
                }

                // These maps are rebuilt for each parent, so each bulk message covers only that
                // parent's children.
                var parentIdsByItemId = new Dictionary<Guid, Guid>();
                var effectiveParentIdsByItemId = new Dictionary<Guid, Guid>();

                childIds.ForEach(childId =>
                {
                    if (!schedule.ItemsById.TryGetValue(childId, out var child))
                    {
                        throw new OverheadCostScheduleItemNotFoundException(childId);
                    }

                    // This records the parent the child is leaving, read before SetParentId
                    // changes it, and the parent the child returns to.
                    affectedParentIds.Add(child.ParentId);
                    affectedParentIds.Add(parentId);

                    child.SetParentId(ProjectId, parentId);
                    // Resolved from the restored parent rather than assumed to be it, because the
                    // parent may pass its effective role further up.
                    var newEffectiveParentId = _effectiveParentQueryDomainService.GetId(parentId, itemLookup);
                    
                    child.SetEffectiveParentId(ProjectId, newEffectiveParentId);
                    // We're (re)moving the item back into another item of which it is not the owner, need to override the effective item ID for everything below
                    if (child.Mode == CostScheduleItemMode.Formula && itemsByParentId.ContainsKey(child.Id) && itemsByParentId[child.Id].Length > 0)
                    {
                        // ToArray takes a snapshot first, because SetEffectiveParentId changes the
                        // data that GetEffectiveChildren reads.
                        foreach (var overrideChild in schedule.ItemsById.Values
                            .GetEffectiveChildren(child)
                            .OfType<IOverheadCostScheduleItem>()
                            .ToArray()
                            )
                        {
                            overrideChild.SetEffectiveParentId(ProjectId, newEffectiveParentId);
                        }
                    }

                    // These values are read back after the setters, so the message carries the
                    // stored values.
                    parentIdsByItemId[child.Id] = child.ParentId;
                    effectiveParentIdsByItemId[child.Id] = child.EffectiveParentId;
                });

                UnitOfWork.QueueMessage(new OverheadCostScheduleItemBulkParentChangedMessage(ProjectId)
                {
                    ParentIdByItemId = parentIdsByItemId,
                    EffectiveParentIdByItemId = effectiveParentIdsByItemId
                });
                // affectedParentIds is declared outside the loop, so each message also repeats the
                // parents from earlier assignments; Distinct only removes duplicates.
                UnitOfWork.QueueMessage(new OverheadCostScheduleItemChildrenChangedMessage(ProjectId, null)
                {
                    ItemIdsThatChangedChildren = affectedParentIds.Distinct().ToList()
                });
            });

            return true;
        }
    }
}
