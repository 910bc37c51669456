using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.CostEstimate
{
    /// <summary>
    /// Pairs a direct cost schedule item id with its updated managed defines for a project; both
    /// properties are set only by the constructor.
    /// </summary>
    public class DirectCostScheduleItemManagedDefinesUpdated : ProjectRelatedFact
    {
        public DirectCostScheduleItemManagedDefinesUpdated(Guid projectId, Guid scheduleItemId, IManagedDefines managedDefines) : base(projectId)
        {
            ManagedDefines = managedDefines;
            ScheduleItemId = scheduleItemId;
        }

        public Guid ScheduleItemId { get; private set; }

        /// <summary>
        /// Held by reference, so it reflects any later change to the same instance.
        /// </summary>
        public IManagedDefines ManagedDefines { get; private set; }
    }
}
