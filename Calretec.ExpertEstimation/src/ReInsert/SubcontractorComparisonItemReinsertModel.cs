/*
 * Serializable copy of one subcontractor comparison item. The public constructor reads five values
 * from an ISubcontractorComparisonItem into settable properties, and a null argument fails at the
 * first property read. The protected parameterless constructor gives serializers and subclasses an
 * empty instance.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ReInsert
{
    [DataContract]
    [ProtoContract]
    public class SubcontractorComparisonItemReinsertModel
    {
        protected SubcontractorComparisonItemReinsertModel()
        {
        }

        /// <summary>
        /// Copies the id, cost schedule item id, resource id and both quantities one for one. A
        /// null EstimatedQuantity stays null.
        /// </summary>
        public SubcontractorComparisonItemReinsertModel(ISubcontractorComparisonItem subcontractorComparisonItem)
        {
            Id = subcontractorComparisonItem.Id;
            CostScheduleItemId = subcontractorComparisonItem.CostScheduleItemId;
            ResourceId = subcontractorComparisonItem.ResourceId;
            Quantity = subcontractorComparisonItem.Quantity;
            EstimatedQuantity = subcontractorComparisonItem.EstimatedQuantity;
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public Guid CostScheduleItemId { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public Guid ResourceId { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public decimal Quantity { get; set; }

        [DataMember]
        [ProtoMember(5)]
        public decimal? EstimatedQuantity { get; set; }
    }
}
