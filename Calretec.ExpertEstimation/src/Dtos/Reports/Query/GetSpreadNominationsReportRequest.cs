using Newtonsoft.Json;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports.Query
{
    /// <summary>
    /// Report request to retrieve spread nominations.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetSpreadNominationsReportRequest : ReportRequestBase
    {
    }
}
