/*
 * Reports a new sales tax rate for a project as a decimal, without the previous rate.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class ProjectSalesTaxRateChangedFact : ProjectRelatedFact
    {
        public ProjectSalesTaxRateChangedFact(Guid projectId, decimal newRate) : base(projectId)
        {
            NewRate = newRate;
        }

        public decimal NewRate { get; private set; }
    }
}
