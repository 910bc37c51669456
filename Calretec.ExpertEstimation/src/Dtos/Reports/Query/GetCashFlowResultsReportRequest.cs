using Newtonsoft.Json;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports.Query
{
    /// <summary>
    /// Request for the Cash Flow Results report.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetCashFlowResultsReportRequest : ReportRequestBase
    {
    }
}
