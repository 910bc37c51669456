/*
 * Marks that a calculation context now exists for the given project.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class CalculationContextCreated : ProjectRelatedFact
    {
        public CalculationContextCreated(Guid projectId) : base(projectId)
        {
        }
    }
}
