/*
 * Report request whose only addition to ReportRequestBase is an options object from the
 * SubcontractorComparisons report namespace.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Dtos.Reports.SubcontractorComparisons;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports.Query
{
    /// <summary>
    /// Request for Subcontractor Comparison Details Report.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetSubcontractorComparisonDetailsReportRequest : ReportRequestBase
    {
        /// <summary>
        /// Sent as protobuf field 1; it has no initializer, so it stays null unless the caller
        /// supplies options.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public SubcontractorComparisonDetailsReportOptionsDto SubcontractorComparisonDetailsReportOptions { get; set; }
    }
}
