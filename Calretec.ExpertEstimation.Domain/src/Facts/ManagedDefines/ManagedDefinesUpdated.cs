/*
 * Fact recording an update to managed defines, with a flag saying whether calculations are
 * scheduled and which ScheduledCalculationType applies.
 */
using System;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Facts.ManagedDefines
{
    public class ManagedDefinesUpdated : ProjectRelatedFact
    {
        public ManagedDefinesUpdated(Guid projectId, bool scheduleCalcs, ScheduledCalculationType type) : base(projectId)
        {
            ScheduleCalculations = scheduleCalcs;
            CalculationType = type;
        }

        public bool ScheduleCalculations { get; set; }
        public ScheduledCalculationType CalculationType { get; set; }
    }
}
