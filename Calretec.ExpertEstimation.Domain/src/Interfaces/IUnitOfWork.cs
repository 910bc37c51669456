using System;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages;
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;

namespace Calretec.ExpertEstimation.Domain.Interfaces
{
    /// <summary>
    /// Collects aggregate changes, messages and calculation requests into one unit that takes
    /// effect on Commit. It is disposable and must be disposed after use.
    /// </summary>
    public interface IUnitOfWork : IDisposable
    {
        /// <summary>
        /// If true, the following methods don't call save until commit() is called: add, save
        /// </summary>
        bool DeferSave { get; set; }

        /// <summary>
        /// When set, saved aggregates keep their earlier last-modified date. Use this for system or
        /// background writes that should not count as user edits.
        /// </summary>
        bool SkipSettingLastModifiedDate { get; set; }

        Guid Id { get; }
        /// <summary>
        /// Links this unit of work with related units, messages and calculations. It can be set
        /// from outside to join an existing flow.
        /// </summary>
        Guid CorrelationId { get; set; }
        void Add(Aggregate aggregate);
        void Update(Aggregate aggregate);
        void Delete(Aggregate aggregate);
        /// <summary>
        /// The undo operation for this unit; steps included here are what a later undo reverses.
        /// </summary>
        IUndoableOperation UndoableOperation { get; }

        /// <summary>
        /// If true, does not calcuate or schedule costs
        /// </summary>
        bool SuppressCalculations { get; set; }

        /// <summary>
        /// Saves deferred changes and then starts any calculations scheduled on this unit. Nothing
        /// scheduled runs before this call.
        /// </summary>
        void Commit();
        void SendMessage(Message message);
        /// <summary>
        /// Unlike SendMessage, a queued message is held back and sent later rather than at once.
        /// </summary>
        void QueueMessage(Message message);

        /// <summary>
        /// Schedules a full calculation, but it only takes effect after commit has been called.
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="scheduledCalculationType"></param>
        /// <param name="continuation"></param>
        bool ScheduleCalculation(Guid projectId, ScheduledCalculationType scheduledCalculationType, bool continuation = false);

        /// <summary>
        /// Schedules a calculation for specific ids, but it only takes effect after commit has been called.
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="scheduledCalculationType"></param>
        /// <param name="ids"></param>
        /// <param name="continuation"></param>
        bool ScheduleCalculation(Guid projectId, ScheduledCalculationType scheduledCalculationType, Guid[] ids, bool continuation = false);

        /// <summary>
        /// Narrows the calculation to ids under one parent. Returns false when nothing was
        /// scheduled, for example while SuppressCalculations is set.
        /// </summary>
        bool ScheduleCalculation(Guid projectId, ScheduledCalculationType scheduledCalculationType, Guid parentId, Guid[] ids, bool continuation = false);
        ProjectScheduledCalculationContext CalculationContext { get; set; }
        /// <summary>
        /// True when this unit of work is running a calculation itself, as opposed to making
        /// ordinary edits.
        /// </summary>
        bool IsForCalculation { get; }
        bool IsForSchedulingCalculation { get; set; }

        /// <summary>
        /// Stops this unit's calculation and passes the work on to the new unit, so the calculation
        /// is not lost.
        /// </summary>
        void CancelCalculationAndReschedule(IUnitOfWork newUnitOfWork);

        void PublishPrivilegesOnCompletion();

        void AddProjectMessageUpdateCallback(Action callback);

        void PerformAfterCancellationTasks();

        /// <summary>
        /// Records a changed shard so it is handled together with the rest of this unit.
        /// </summary>
        void RegisterShardChanged(IShard shard);
    }
}
