/*
 * Carries the project id, handed to ProjectRelatedFact, the ScheduledCalculationType and a long
 * sequence number. Both are get-only, so they can only be set in the constructor.
 */
using System;
using Autofac;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class PersistanceStarted : ProjectRelatedFact
    {
        public ScheduledCalculationType CalculationType { get; }
        public long SequenceNumber { get; }

        public PersistanceStarted(Guid projectId, ScheduledCalculationType calculationType, long sequenceNumber)
            : base(projectId)
        {
            CalculationType = calculationType;
            SequenceNumber = sequenceNumber;
        }
    }
}
