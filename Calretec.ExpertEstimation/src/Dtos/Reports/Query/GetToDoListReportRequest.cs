/*
 * Report request with no fields of its own; only the ReportRequestBase members are sent.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports.Query
{
    [DataContract]
    [ProtoContract]
    public class GetToDoListReportRequest : ReportRequestBase
    {
    }
}
