/*
 * Reports that a scheduled calculation of one type was put off for a project; unlike the completed
 * fact, it has no sequence number.
 */
using Calretec.ExpertEstimation.Enums;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class CalculationDeferred : ProjectRelatedFact
    {
        public CalculationDeferred(Guid projectId, ScheduledCalculationType calculationType) : base(projectId)
        {
            CalculationType = calculationType;
        }

        public ScheduledCalculationType CalculationType { get; private set; }
    }
}
