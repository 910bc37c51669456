using Newtonsoft.Json;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports.Query
{
    /// <summary>
    /// Request for the spread results report.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetSpreadResultsReportRequest : ReportRequestBase
    {
    }
}
