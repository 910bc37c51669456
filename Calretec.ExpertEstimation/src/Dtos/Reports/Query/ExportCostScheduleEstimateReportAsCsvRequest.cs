using Newtonsoft.Json;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports.Query
{
    /// <summary>
    /// Request to export a cost schedule estimate report in CSV format.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class ExportCostScheduleEstimateReportAsCsvRequest : ReportRequestBase
    {
        /// <summary>
        /// Cost estimates report containing the costs to be exported.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public CostEstimatesReportDto CostEstimatesReport { get; set; }

        /// <summary>
        /// Optional customizations for the report.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public CostEstimateReportOptionDto CostEstimateReportOptions { get; set; }

        /// <summary>
        /// Indicator for whether to generate individual columns for group resource line resources or
        /// to include the resource details within the existing line description column.
        /// </summary>
        [DataMember]
        [ProtoMember(3)]
        public bool ExportGroupResourceLinesAsSeparateColumns { get; set; }
    }
}
