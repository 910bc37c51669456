/*
 * Reports a changed setting for whether provisional sum values include tax, carrying the new
 * boolean value for the given project.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class ProvisionalSumValuesAreInclusiveOfTaxChangedFact : ProjectRelatedFact
    {
        public bool ProvisionalSumValuesAreInclusiveOfTax { get; private set; }

        public ProvisionalSumValuesAreInclusiveOfTaxChangedFact(Guid projectId, bool provisionalSumValuesAreInclusiveOfTax) : base(projectId)
        {
            ProvisionalSumValuesAreInclusiveOfTax = provisionalSumValuesAreInclusiveOfTax;
        }
    }
}
