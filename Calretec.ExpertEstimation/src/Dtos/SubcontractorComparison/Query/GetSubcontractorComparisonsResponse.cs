/*
 * Response returning a list of subcontractor comparisons, plus the overridden ResponseBase error
 * and info message lists, for DataContract and protobuf serialization.
 */
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using Calretec.ExpertEstimation.WebServices.SubcontractorComparison;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.SubcontractorComparison.Query
{
    [DataContract]
    [ProtoContract]
    public class GetSubcontractorComparisonsResponse : ResponseBase
    {
        /// <summary>
        /// Initialised empty, so the list is not null when no comparisons are added.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public List<SubcontractorComparisonDto> SubcontractorComparisons { get; set; } = new List<SubcontractorComparisonDto>();

        /// <summary>
        /// Tags 1000 and 1001 keep the message lists apart from the payload tag.
        /// </summary>
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
