/*
 * Records that a scheduled calculation of a given type finished for a project, carrying the same
 * calculation type and sequence number fields as the started and persistence facts.
 */
using Calretec.ExpertEstimation.Enums;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class CalculationCompleted : ProjectRelatedFact
    {
        public ScheduledCalculationType CalculationType { get; }
        public long SequenceNumber { get; }

        public CalculationCompleted(Guid projectId, ScheduledCalculationType calculationType, long sequenceNumber) : base(projectId)
        {
            CalculationType = calculationType;
            SequenceNumber = sequenceNumber;
        }
    }
}
