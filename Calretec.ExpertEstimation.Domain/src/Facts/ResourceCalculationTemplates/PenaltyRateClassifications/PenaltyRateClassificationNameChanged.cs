/*
 * Carries the new name for one penalty rate classification in a project; classificationId is
 * stored as PenaltyRateClassificationId, and both values remain settable after construction.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.ResourceCalculationTemplates.PenaltyRateClassifications
{
    public class PenaltyRateClassificationNameChanged : ProjectRelatedFact
    {   
        public PenaltyRateClassificationNameChanged
        (
            Guid projectId,
            Guid classificationId,
            string name
        ) : base(projectId)
        {
            PenaltyRateClassificationId = classificationId;
            Name = name;
        }

        public Guid PenaltyRateClassificationId { get; set; }

        public string Name { get; set; }
    }
}
