/*
 * Reports that a scheduled calculation of the given type failed for a project, carrying only the
 * project id and calculation type.
 */
using Calretec.ExpertEstimation.Enums;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class CalculationError : ProjectRelatedFact
    {
        public CalculationError(Guid projectId, ScheduledCalculationType calculationType) : base(projectId)
        {
            CalculationType = calculationType;
        }

        public ScheduledCalculationType CalculationType { get; private set; }
    }
}
