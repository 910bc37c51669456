/*
 * Reports penalty rate classification entities removed from one resource calculation template,
 * with the project id handed to ProjectRelatedFact.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate.PenaltyRateClassifications;

namespace Calretec.ExpertEstimation.Domain.Facts.ResourceCalculationTemplates.PenaltyRateClassifications
{
    public class PenaltyRateClassificationsDeleted : ProjectRelatedFact
    {   
        public PenaltyRateClassificationsDeleted
        (
            Guid projectId,
            Guid templateId,
            PenaltyRateClassification[] deletedPenaltyRateClassifications
        ) : base(projectId)
        {
            TemplateId = templateId;
            DeletedPenaltyRateClassifications = deletedPenaltyRateClassifications;
        }

        /// <summary>
        /// Both setters are private, so neither the template id nor the array reference can be
        /// reassigned from outside, unlike the settable properties on
        /// PenaltyRateClassificationsAdded.
        /// </summary>
        public Guid TemplateId { get; private set; }

        public PenaltyRateClassification[] DeletedPenaltyRateClassifications { get; private set; }
            
    }
}
