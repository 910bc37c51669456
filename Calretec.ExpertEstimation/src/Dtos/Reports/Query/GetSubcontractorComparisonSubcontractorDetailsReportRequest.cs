/*
 * Report request that adds one flag, ShowParentRows, to the fields of ReportRequestBase.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports.Query
{
    /// <summary>
    /// Request for subcontractor comparison subcontractor details report.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetSubcontractorComparisonSubcontractorDetailsReportRequest : ReportRequestBase
    {
        /// <summary>
        /// As a bool it defaults to false, so a request that never sets it reads as false.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public bool ShowParentRows { get; set; }
    }
}
