using Newtonsoft.Json;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports.Query
{
    /// <summary>
    /// Request for the submission schedule report.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetSubmissionScheduleReportRequest : ReportRequestBase
    {
    }
}
