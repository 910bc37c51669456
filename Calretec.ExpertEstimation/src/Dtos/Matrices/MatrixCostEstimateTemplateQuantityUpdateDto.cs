/*
 * Captures a template before a quantity update: its id and name, the quantity it had, and the cost
 * estimate as it stood before a prorated update.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.CostSchedules;


namespace Calretec.ExpertEstimation.Dtos.Matrices
{
    /// <summary>
    ///     Data transfer object for MatrixCostEstimateTemplateQuantityUpdate
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class MatrixCostEstimateTemplateQuantityUpdateDto
    {
        /// <summary>
        /// Gives serializers an empty instance whose properties they fill in afterwards.
        /// </summary>
        public MatrixCostEstimateTemplateQuantityUpdateDto() { }

        /// <summary>
        /// Sets all four properties; the originalMatrixItemCostEstimate argument becomes
        /// OriginalCostEstimate.
        /// </summary>
        public MatrixCostEstimateTemplateQuantityUpdateDto(Guid id, string templateName, decimal originalQuantity, OriginalCostEstimateOfProratedUpdate originalMatrixItemCostEstimate)
        {
            Id = id;
            TemplateName = templateName;
            OriginalQuantity = originalQuantity;
            OriginalCostEstimate = originalMatrixItemCostEstimate;
        }

        [ProtoMember(1)]
        [DataMember]
        public Guid Id { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public string TemplateName { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public decimal OriginalQuantity { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public OriginalCostEstimateOfProratedUpdate OriginalCostEstimate { get; set; }
    }
}
