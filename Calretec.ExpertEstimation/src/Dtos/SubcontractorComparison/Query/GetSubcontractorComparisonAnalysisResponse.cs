/*
 * Response carrying one subcontractor comparison analysis, together with overrides of the
 * ResponseBase error and info message lists, for DataContract and protobuf serialization.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.SubcontractorComparison.Query
{
    [DataContract]
    [ProtoContract]
    public class GetSubcontractorComparisonAnalysisResponse : ResponseBase
    {
        [DataMember]
        [ProtoMember(1)]
        public SubcontractorComparisonAnalysisDto Analysis { get; set; }

        /// <summary>
        /// The message lists use protobuf tags 1000 and 1001, away from payload tag 1, and are
        /// initialised to empty lists.
        /// </summary>
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
