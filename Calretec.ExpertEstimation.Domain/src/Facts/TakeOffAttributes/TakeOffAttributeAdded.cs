/*
 * Project fact for a take off attribute that was added. It pairs the attribute object with the id
 * of the take off it belongs to, and both properties have public setters.
 */
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate.TakeOffAttributes;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.TakeOffAttributes
{
    /// <summary>
    /// New take off attribute has been added.
    /// </summary>
    public class TakeOffAttributeAdded : ProjectRelatedFact
    {
        public TakeOffAttributeAdded(Guid projectId, Guid takeOffId, TakeOffAttribute newTakeOffAttribute) : base(projectId)
        {
            TakeOffId = takeOffId;
            NewTakeOffAttribute = newTakeOffAttribute;
        }

        public Guid TakeOffId { get; set; }
        public TakeOffAttribute NewTakeOffAttribute { get; set; }
    }
}
