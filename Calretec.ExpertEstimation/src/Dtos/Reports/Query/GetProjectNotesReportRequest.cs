using Newtonsoft.Json;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports.Query
{
    /// <summary>
    /// Request to get a project notes report.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetProjectNotesReportRequest : ReportRequestBase
    {
    }
}
