/*
 * Carries a template Guid and the array of added PenaltyRateClassificationMetadataDto items.
 */
using Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ResourceCalculations.Calendars
{
    public class ClassificationsAddedClientMessage : ClientMessageBase
    {
        public ClassificationsAddedClientMessage(Guid templateId, PenaltyRateClassificationMetadataDto[] added)
        {
            TemplateId = templateId;
            Added = added;
        }

        /// <summary>
        /// Only this class and its subclasses can reset TemplateId, while Added has a public
        /// setter.
        /// </summary>
        public Guid TemplateId { get;  protected set; }
        public PenaltyRateClassificationMetadataDto[] Added { get; set; }
    }
}
