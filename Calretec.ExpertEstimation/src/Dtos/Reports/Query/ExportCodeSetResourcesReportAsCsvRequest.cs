using Newtonsoft.Json;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports.Query
{
    /// <summary>
    /// Request to generate a parameterized CSV report for code set resources.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class ExportCodeSetResourcesReportAsCsvRequest : ReportRequestBase
    {
        /// <summary>
        /// Code set resource report with data to be exported as a CSV.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public CodeSetResourcesReportDto CodeSetResourcesReport { get; set; }

        /// <summary>
        /// Report options that alter how the CSV data will be generated.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public CodeSetResourcesReportOptionsDto CodeSetResourcesReportOptions { get; set; }
    }
}
