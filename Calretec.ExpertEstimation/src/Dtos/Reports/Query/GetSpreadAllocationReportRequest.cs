/*
 * Shared base request for the spread allocation reports that adds no fields but registers two
 * subtypes with protobuf-net.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports.Query
{
    /// <summary>
    /// The include tags record which subtype was sent, so they must stay unique and unchanged.
    /// </summary>
    [DataContract]
    [ProtoContract]
    [ProtoInclude(20001, typeof(GetDirectFocusSpreadAllocationsReportRequest))]
    [ProtoInclude(20002, typeof(GetAllocatedItemFocusSpreadAllocationsReportRequest))]
    public class GetSpreadAllocationReportRequest : ReportRequestBase
    {
    }
}
