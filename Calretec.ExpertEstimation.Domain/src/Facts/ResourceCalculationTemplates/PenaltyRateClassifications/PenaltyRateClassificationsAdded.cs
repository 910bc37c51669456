/*
 * Reports penalty rate classifications added to one resource calculation template, with the
 * project id handed to ProjectRelatedFact.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate.PenaltyRateClassifications;

namespace Calretec.ExpertEstimation.Domain.Facts.ResourceCalculationTemplates.PenaltyRateClassifications
{
    public class PenaltyRateClassificationsAdded : ProjectRelatedFact
    {
        public PenaltyRateClassificationsAdded
        (
            Guid projectId,
            Guid templateId,
            PenaltyRateClassification[] newClassifications
        ) : base(projectId)
        {
            TemplateId = templateId;
            NewPenaltyRateClassifications = newClassifications;
        }

        public Guid TemplateId { get; set; }

        /// <summary>
        /// Holds the concrete PenaltyRateClassification entity type rather than an interface; the
        /// array is stored as passed, without copying or null checks.
        /// </summary>
        public PenaltyRateClassification[] NewPenaltyRateClassifications { get; set; }

    }
}
