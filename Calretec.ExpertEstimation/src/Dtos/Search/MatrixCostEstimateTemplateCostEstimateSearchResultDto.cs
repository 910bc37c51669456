/*
 * Holds one cost-estimate search hit inside a matrix's cost estimate template. It carries the
 * matrix and template Guids and names, then the estimate line's Guid and LineNumber, the Content
 * text and a Field enum value. All eight members are tagged 1 to 8 for protobuf-net and also
 * marked for DataContractSerializer.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Enums.Search;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Search
{
    [ProtoContract]
    [DataContract]
    public class MatrixCostEstimateTemplateCostEstimateSearchResultDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid MatrixId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid CostEstimateTemplateId { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public string MatrixName { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public string CostEstimateTemplateName { get; set; }

        /// <summary>
        /// The line is given by both a Guid and an int LineNumber, and each is filled in
        /// separately.
        /// </summary>
        [ProtoMember(5)]
        [DataMember]
        public Guid CostEstimateLineId { get; set; }

        [ProtoMember(6)]
        [DataMember]
        public int LineNumber { get; set; }

        [ProtoMember(7)]
        [DataMember]
        public string Content { get; set; }

        [ProtoMember(8)]
        [DataMember]
        public MatrixCostEstimateTemplateCostEstimateSearchResultField Field { get; set; }
    }
}
