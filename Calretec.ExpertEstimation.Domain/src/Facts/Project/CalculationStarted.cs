/*
 * Marks the start of a scheduled calculation for a project, carrying its type and a
 * caller-supplied sequence number, both fixed once the constructor has run.
 */
using Calretec.ExpertEstimation.Enums;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class CalculationStarted : ProjectRelatedFact
    {
        public ScheduledCalculationType CalculationType { get; }
        public long SequenceNumber { get; }

        public CalculationStarted(Guid projectId, ScheduledCalculationType calculationType, long sequenceNumber) : base(projectId)
        {
            CalculationType = calculationType;
            SequenceNumber = sequenceNumber;
        }
    }
}
