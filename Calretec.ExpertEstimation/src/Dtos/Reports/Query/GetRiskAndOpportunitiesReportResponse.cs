/*
 * Response for the risk and opportunities report: the report DTO at tag 1 and the overridden
 * ResponseBase error and info message lists at tags 1000 and 1001.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports.Query
{
    [ProtoContract]
    [DataContract]
    public class GetRiskAndOpportunitiesReportResponse : ResponseBase
    {
        /// <summary>
        /// Null unless a report is assigned.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public RiskAndOpportunitiesReportDto ReportDto { get; set; }

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
