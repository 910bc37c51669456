/*
 * Project fact for a take off attribute that was removed. It keeps the whole removed attribute,
 * not just its id, together with the id of the take off that held it.
 */
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate.TakeOffAttributes;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.TakeOffAttributes
{
    /// <summary>
    /// Fact for removed take off attribute.
    /// </summary>
    public class TakeOffAttributeRemoved : ProjectRelatedFact
    {
        public TakeOffAttributeRemoved(Guid projectId, Guid takeOffId, TakeOffAttribute removedTakeOffAttribute) : base(projectId)
        {
            TakeOffId = takeOffId;
            RemovedTakeOffAttribute = removedTakeOffAttribute;
        }

        /// <summary>
        /// The setters are private, so both values are fixed once constructed.
        /// </summary>
        public Guid TakeOffId { get; private set; }

        public TakeOffAttribute RemovedTakeOffAttribute { get; private set; }
    }
}
