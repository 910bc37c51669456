/*
 * Holds one managed-define search hit for a matrix cost estimate template. It carries the matrix
 * and template Guids, the matrix name, a matrix item name and the template name, then the define
 * name, the Content text and a Field value.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Enums.Search;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Search
{
    [ProtoContract]
    [DataContract]
    public class MatrixCostEstimateTemplateCostEstimatesManagedDefinesSearchResultDto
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

        /// <summary>
        /// MatrixItemName sits at tag 4 between the matrix and template names. Moving it would
        /// shift every tag after it.
        /// </summary>
        [ProtoMember(4)]
        [DataMember]
        public string MatrixItemName { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public string CostEstimateTemplateName { get; set; }

        [ProtoMember(6)]
        [DataMember]
        public string ManagedDefineName { get; set; }

        [ProtoMember(7)]
        [DataMember]
        public string Content { get; set; }

        /// <summary>
        /// The Field type here is prefixed MatrixItem, not MatrixCostEstimateTemplate like the
        /// class.
        /// </summary>
        [ProtoMember(8)]
        [DataMember]
        public MatrixItemCostEstimateManagedDefinesSearchResultField Field { get; set; }
    }
}
