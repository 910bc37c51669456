/*
 * Project fact that holds an attribute id and its new description. Both properties are public
 * settable and are not validated.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.TakeOffAttributes
{
    public class TakeOffAttributeDescriptionChanged : ProjectRelatedFact
    {
        public TakeOffAttributeDescriptionChanged(Guid projectId, Guid takeOffAttributeId, string description) : base(projectId)
        {
            TakeOffAttributeId = takeOffAttributeId;
            Description = description;
        }

        public Guid TakeOffAttributeId { get; set; }
        public string Description { get; set; }
    }
}
