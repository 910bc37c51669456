/*
 * Report request that adds one optional quotation comparison id to the fields of
 * ReportRequestBase.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports.Query
{
    /// <summary>
    /// Request for Quotation Comparison Details Report.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetQuotationComparisonDetailsReportRequest : ReportRequestBase
    {
        /// <summary>
        /// Nullable, so a caller can leave the id unset; it is written as protobuf field 1.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid? QuotationComparisonId { get; set; }
    }
}
