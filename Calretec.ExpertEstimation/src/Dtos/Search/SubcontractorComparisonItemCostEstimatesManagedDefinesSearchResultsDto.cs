/*
 * Carries managed-define search hits on item cost estimates in subcontractor comparisons. Each
 * record holds item, cost estimate, comparison and subcontractor Guids, the comparison,
 * subcontractor and managed define names, the matched Content and a
 * SubcontractorItemCostEstimateManagedDefinesSearchResultField value, and the wrapper lists them.
 * Both protobuf-net and DataContractSerializer can serialize the classes.
 */
using Calretec.ExpertEstimation.Enums.Search;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Search
{
    [ProtoContract]
    [DataContract]
    public class SubcontractorComparisonItemCostEstimatesManagedDefinesSearchResultDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid ItemId
        {
            get; set;
        }

        [ProtoMember(2)]
        [DataMember]
        public Guid CostEstimateId
        {
            get; set;
        }

        [ProtoMember(3)]
        [DataMember]
        public string SubcontractorComparisonName
        {
            get; set;
        }

        /// <summary>
        /// Names and Guids interleave here: SubcontractorComparisonName is tag 3, ComparisonId tag
        /// 4, SubcontractorName tag 5 and SubcontractorId tag 6. Reordering the properties in
        /// source does not change the protobuf encoding, but renumbering the tags breaks reading of
        /// data already written.
        /// </summary>
        [ProtoMember(4)]
        [DataMember]
        public Guid ComparisonId
        {
            get; set;
        }

        [ProtoMember(5)]
        [DataMember]
        public string SubcontractorName
        {
            get; set;
        }

        [ProtoMember(6)]
        [DataMember]
        public Guid SubcontractorId
        {
            get; set;
        }

        [ProtoMember(7)]
        [DataMember]
        public string ManagedDefineName
        {
            get; set;
        }

        [ProtoMember(8)]
        [DataMember]
        public string Content
        {
            get; set;
        }

        [ProtoMember(9)]
        [DataMember]
        public SubcontractorItemCostEstimateManagedDefinesSearchResultField Field
        {
            get; set;
        }
    }

    [ProtoContract]
    [DataContract]
    public class SubcontractorComparisonItemCostEstimatesManagedDefinesSearchResultsDto
    {
        [ProtoMember(1)]
        [DataMember]
        public List<SubcontractorComparisonItemCostEstimatesManagedDefinesSearchResultDto> Results
        {
            get; set;
        } = new List<SubcontractorComparisonItemCostEstimatesManagedDefinesSearchResultDto>();
    }
}
