/*
 * Report request that adds no fields, so every input comes from the members of ReportRequestBase.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports.Query
{
    [DataContract]
    [ProtoContract]
    public class GetMetricDetailsReportRequest : ReportRequestBase
    {
    }
}
