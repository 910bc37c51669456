/*
 * Holds one managed-define search hit in overhead cost estimates. It carries the cost schedule
 * item Guid and line number, a CostEstimateId Guid, the define name, the Content text and a Field
 * enum value.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Enums.Search;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Search
{
    [ProtoContract]
    [DataContract]
    public class OverheadCostCostEstimatesManagedDefinesSearchResultDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid CostScheduleItemId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public int CostScheduleLineNumber { get; set; }

        /// <summary>
        /// Unlike the direct-cost managed-define result, this one adds the estimate's Guid at tag
        /// 3, which pushes the name, Content and Field to tags 4 to 6.
        /// </summary>
        [ProtoMember(3)]
        [DataMember]
        public Guid CostEstimateId { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public string ManagedDefineName { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public string Content { get; set; }

        [ProtoMember(6)]
        [DataMember]
        public OverheadCostEstimateManagedDefinesSearchResultField Field { get; set; }
    }
}
