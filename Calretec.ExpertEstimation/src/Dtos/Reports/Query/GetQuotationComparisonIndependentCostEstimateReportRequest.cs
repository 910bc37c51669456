/*
 * Report request whose only added field is an optional comparison id.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports.Query
{
    /// <summary>
    /// Both attribute sets let the type serialize through DataContract and protobuf-net alike.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetQuotationComparisonIndependentCostEstimateReportRequest : ReportRequestBase
    {
        /// <summary>
        /// Quotation comparison id.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid? SelectedComparisonId { get; set; }
    }
}
