/*
 * Declares a disposable unit of work that takes aggregate adds, updates and deletes and finishes
 * with Commit. It also sends or queues messages and schedules calculations. It carries flags for
 * deferring the save, skipping the last-modified date and suppressing calculations.
 */
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Messages;
using System;

namespace Calretec.ExpertEstimation.Domain
{
    public interface IUnitOfWork : IDisposable
    {
        bool DeferSave { get; set; }

        bool SkipSettingLastModifiedDate { get; set; }

        Guid Id { get; }

        Guid CorrelationId { get; set; }

        void Add(Aggregate aggregate);

        void Update(Aggregate aggregate);

        void Delete(Aggregate aggregate);

        IUndoableOperation UndoableOperation { get; }

        bool SuppressCalculations { get; set; }

        void Commit();

        void SendMessage(Message message);

        void QueueMessage(Message message);

        bool ScheduleCalculation(Guid projectId, ScheduledCalculationType scheduledCalculationType, bool continuation = false);

        /// <summary>
        /// These overloads narrow the scheduled calculation to given ids, optionally under a parent
        /// id. Continuation defaults to false.
        /// </summary>
        bool ScheduleCalculation(Guid projectId, ScheduledCalculationType scheduledCalculationType, Guid[] ids, bool continuation = false);
        bool ScheduleCalculation(Guid projectId, ScheduledCalculationType scheduledCalculationType, Guid parentId, Guid[] ids, bool continuation = false);

        ProjectScheduledCalculationContext CalculationContext { get; set; }

        bool IsForCalculation { get; }

        void CancelCalculationAndReschedule(IUnitOfWork newUnitOfWork);
    }
}
