using Newtonsoft.Json;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports.Query
{
    /// <summary>
    /// Query to get a report detailing a code set and the items stored within that code set.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetCodeSetItemSummaryReportRequest : ReportRequestBase
    {
        /// <summary>
        /// Code set id
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid? CodeSetId { get; set; }

        /// <summary>
        /// Deepest level to which group resource usage is accumulated in the report. An unset value
        /// is sent as zero, because the property is a non-nullable int.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public int MaxGroupResourceUsageAccumulationLevel { get; set; }
    }
}
