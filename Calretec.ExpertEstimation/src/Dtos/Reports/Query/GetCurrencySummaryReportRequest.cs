using Newtonsoft.Json;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports.Query
{
    /// <summary>
    /// Query to get the currency summary report.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetCurrencySummaryReportRequest : ReportRequestBase
    {
    }
}
