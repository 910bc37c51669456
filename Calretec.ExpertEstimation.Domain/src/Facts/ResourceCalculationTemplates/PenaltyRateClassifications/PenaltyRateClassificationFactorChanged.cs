/*
 * Carries the new decimal factor for one penalty rate classification in a project;
 * classificationId is stored as PenaltyRateClassificationId, and both values remain settable after
 * construction.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.ResourceCalculationTemplates.PenaltyRateClassifications
{
    public class PenaltyRateClassificationFactorChanged : ProjectRelatedFact
    {   
        public PenaltyRateClassificationFactorChanged
        (
            Guid projectId,
            Guid classificationId,
            decimal factor
        ) : base(projectId)
        {
            PenaltyRateClassificationId = classificationId;
            Factor = factor;
        }

        public Guid PenaltyRateClassificationId { get; set; }

        public decimal Factor { get; set; }
    }
}
