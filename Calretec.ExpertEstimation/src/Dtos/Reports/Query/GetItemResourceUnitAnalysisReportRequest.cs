using Newtonsoft.Json;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports.Query
{
    /// <summary>
    /// Query to get an items resource unit analysis report.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetItemResourceUnitAnalysisReportRequest : ReportRequestBase
    {
    }
}
