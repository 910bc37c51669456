using Newtonsoft.Json;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports.Query
{
    /// <summary>
    /// Report request to retrieve risks and opportunities
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetRiskAndOpportunitiesReportRequest : ReportRequestBase
    {
    }
}
