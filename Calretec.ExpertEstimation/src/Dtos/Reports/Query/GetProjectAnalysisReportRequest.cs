using Newtonsoft.Json;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports.Query
{
    /// <summary>
    /// Query to get the project analysis  report.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetProjectAnalysisReportRequest : ReportRequestBase
    {
        /// <summary>
        /// Project analysis report options.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public ProjectAnalysisReportOptionsDto ProjectAnalysisReportOptions { get; set; }
    }
}
