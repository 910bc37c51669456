/*
 * Marks that persistence started for a scheduled calculation of a project, carrying the same
 * calculation type and sequence number pair as the calculation started and completed facts.
 */
using Calretec.ExpertEstimation.Enums;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class PersistenceStarted : ProjectRelatedFact
    {
        public ScheduledCalculationType CalculationType { get; }
        public long SequenceNumber { get; }

        public PersistenceStarted(Guid projectId, ScheduledCalculationType calculationType, long sequenceNumber) : base(projectId)
        {
            CalculationType = calculationType;
            SequenceNumber = sequenceNumber;
        }
    }
}
