/*
 * Request with no members of its own; when it travels as its base type, protobuf-net picks it out
 * through include tag 20002.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports.Query
{
    [DataContract]
    [ProtoContract]
    public class GetAllocatedItemFocusSpreadAllocationsReportRequest : GetSpreadAllocationReportRequest
    {
    }
}
