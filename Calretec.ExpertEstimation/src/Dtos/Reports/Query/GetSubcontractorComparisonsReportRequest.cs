using Newtonsoft.Json;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports.Query
{
    /// <summary>
    /// Request for Subcontractor Comparison Report.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetSubcontractorComparisonsReportRequest : ReportRequestBase
    {
    }
}
