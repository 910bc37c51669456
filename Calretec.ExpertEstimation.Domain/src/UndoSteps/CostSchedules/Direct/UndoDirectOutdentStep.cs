using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions.CostSchedules;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.UndoSteps.CostSchedules.Direct
{
    /// <summary>
    /// Undoes an outdent in the direct schedule. It follows the same steps as the overhead version,
    /// but here the effective parent is resolved against schedule.ItemsById directly.
    /// </summary>
    public class UndoDirectOutdentStep : UndoableOperationStep
    {
        private readonly IEffectiveParentQueryDomainService _effectiveParentQueryDomainService;
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;

        public UndoDirectOutdentStep(IUnitOfWork unitOfWork,
            IEffectiveParentQueryDomainService effectiveParentQueryDomainService,
            IDirectCostScheduleRepository directCostScheduleRepository)
            : base(unitOfWork)
        {
            _effectiveParentQueryDomainService = effectiveParentQueryDomainService;
            _directCostScheduleRepository = directCostScheduleRepository;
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
        /// <exception cref="DirectCostScheduleItemNotFoundException">
        /// When the specified direct cost schedule item cannot be found in the direct cost schedule.
        /// </exception>
        public override bool Execute(UndoContext context)
        {
            // Loaded for write through this unit of work, so the edits below are made on the
            // instance it tracks.
            var schedule = _directCostScheduleRepository.GetForWrite(ProjectId, UnitOfWork);
            List<Guid> affectedParentIds = new List<Guid>();
            // Taken once, before any move, so the child check below uses the structure from before
            // the undo.
            var itemsByParentId = schedule.ItemsById.Values.GetItemsByParentId();

            // An exception for a missing ID stops the loop, but earlier assignments are already
            // applied and their messages already queued.
            PreviousParentAssignments.ForEach(assignment =>
            {
                var parentId = assignment.Key;
                var childIds = assignment.Value;

                if (!schedule.ItemsById.TryGetValue(parentId, out var parentItem))
                {
                    throw new DirectCostScheduleItemNotFoundException(parentId);
                }

                // These maps are new for each parent, so each bulk parent message holds only that
                // parent's children.
                var parentIdsByItemId = new Dictionary<Guid, Guid>();
                var effectiveParentIdsByItemId = new Dictionary<Guid, Guid>();

                childIds.ForEach(childId =>
                {
                    if (!schedule.ItemsById.TryGetValue(childId, out var child))
                    {
                        throw new DirectCostScheduleItemNotFoundException(childId);
                    }

                    // This is the old parent, read before reassignment, and the parent the child
                    // returns to, so views refresh both items.
                    affectedParentIds.Add(child.ParentId);
                    affectedParentIds.Add(parentId);

                    child.SetParentId(ProjectId, parentId);
                    // A lookup rather than parentId itself, because the restored parent may not be
                    // the effective owner.
                    var newEffectiveParentId = _effectiveParentQueryDomainService.GetId(parentId, schedule.ItemsById);
                    
                    child.SetEffectiveParentId(ProjectId, newEffectiveParentId);
                    // We're (re)moving the item back into another item of which it is not the owner, need to override the effective item ID for everything below
                    if (child.Mode == CostScheduleItemMode.Formula && itemsByParentId.ContainsKey(child.Id) && itemsByParentId[child.Id].Length > 0)
                    {
                        // The result is copied first because changing effective parents changes
                        // what GetEffectiveChildren would return while it is being enumerated.
                        foreach (var overrideChild in schedule.ItemsById.Values
                            .GetEffectiveChildren(child)
                            .OfType<IDirectCostScheduleItem>()
                            .ToArray()
                            )
                        {
                            overrideChild.SetEffectiveParentId(ProjectId, newEffectiveParentId);
                        }
                    }

                    // Read after the setters so the message reflects the values the entity
                    // actually stores.
                    parentIdsByItemId[child.Id] = child.ParentId;
                    effectiveParentIdsByItemId[child.Id] = child.EffectiveParentId;
                });

                UnitOfWork.QueueMessage(new DirectCostScheduleItemBulkParentChangedMessage(ProjectId)
                {
                    ParentIdByItemId = parentIdsByItemId,
                    EffectiveParentIdByItemId = effectiveParentIdsByItemId
                });
                // affectedParentIds builds up across parents, so later messages repeat earlier IDs
                // as well.
                UnitOfWork.QueueMessage(new DirectCostScheduleItemChildrenChangedMessage(ProjectId, null)
                {
                    ItemIdsThatChangedChildren = affectedParentIds.Distinct().ToList()
                });
            });

            return true;
        }
    }
}
