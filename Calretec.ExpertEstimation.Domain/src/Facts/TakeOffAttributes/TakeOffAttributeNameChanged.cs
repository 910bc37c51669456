/*
 * Project fact that holds an attribute id and its new name. The name is stored without checks.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.TakeOffAttributes
{
    public class TakeOffAttributeNameChanged : ProjectRelatedFact
    {
        public TakeOffAttributeNameChanged(Guid projectId, Guid takeOffAttributeId, string name) : base(projectId)
        {
            TakeOffAttributeId = takeOffAttributeId;
            Name = name;
        }

        public Guid TakeOffAttributeId { get; set; }
        public string Name { get; set; }
    }
}
