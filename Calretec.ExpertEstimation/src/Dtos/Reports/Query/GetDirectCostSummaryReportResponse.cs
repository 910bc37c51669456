using Newtonsoft.Json;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports.Query
{
    /// <summary>
    /// Response for the costs summary report.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetDirectCostSummaryReportResponse : ResponseBase
    {
        /// <summary>
        /// Report dto
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public CostSummaryReportDto ReportDto { get; set; }

        /// <summary>
        /// List of error messages
        /// </summary>
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        /// <summary>
        /// List of informational messages
        /// </summary>
        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
