/*
 * Project fact for a new decimal attribute value on one take off line. It identifies the cell by
 * three ids: the take off, the line in it, and the attribute.
 */
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate.TakeOffAttributes;
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.TakeOffAttributes
{
    /// <summary>
    /// Take off item attribute value has been changed.
    /// </summary>
    public class TakeOffItemAttributeValueChanged : ProjectRelatedFact
    {
        public TakeOffItemAttributeValueChanged(Guid projectId, Guid takeOffId, Guid takeOffLineId, Guid takeOffAttributeId, decimal value) : base(projectId)
        {
            TakeOffId = takeOffId;
            TakeOffLineId = takeOffLineId;
            TakeOffAttributeId = takeOffAttributeId;
            Value = value;
        }

        public Guid TakeOffId { get; private set; }
        public Guid TakeOffLineId { get; private set; }
        public Guid TakeOffAttributeId { get; private set; }
        /// <summary>
        /// This is the new value only. The previous value is not kept, and every property has a
        /// private setter.
        /// </summary>
        public decimal Value { get; private set; }
    }
}
