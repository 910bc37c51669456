/*
 * Carries the new description text for one penalty rate classification in a project; the
 * constructor's classificationId argument is exposed as PenaltyRateClassificationId, and both
 * properties remain publicly settable.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.ResourceCalculationTemplates.PenaltyRateClassifications
{
    public class PenaltyRateClassificationDescriptionChanged : ProjectRelatedFact
    {   
        public PenaltyRateClassificationDescriptionChanged
        (
            Guid projectId,
            Guid classificationId,
            string description
        ) : base(projectId)
        {
            PenaltyRateClassificationId = classificationId;
            Description = description;
        }

        public Guid PenaltyRateClassificationId { get; set; }

        public string Description { get; set; }

    }
}
