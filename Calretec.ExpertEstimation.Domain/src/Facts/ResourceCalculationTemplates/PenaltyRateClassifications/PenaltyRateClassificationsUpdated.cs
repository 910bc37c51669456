/*
 * Carries a set of penalty rate classifications for one template, typed as
 * IPenaltyRateClassification, whereas the added and deleted facts hold the concrete entity type;
 * both properties stay publicly settable.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.ResourceCalculationTemplates.PenaltyRateClassifications
{
    public class PenaltyRateClassificationsUpdated : ProjectRelatedFact
    {   
        public PenaltyRateClassificationsUpdated
        (
            Guid projectId,
            Guid templateId,
            IPenaltyRateClassification[] classifications
        ) : base(projectId)
        {
            TemplateId = templateId;
            Classifications = classifications;
        }

        public Guid TemplateId { get; set; }

        public IPenaltyRateClassification[] Classifications { get; set; }
            
    }
}
