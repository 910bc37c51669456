/*
 * Request for all subcontractor comparisons; it has no fields, so it serializes as empty.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.SubcontractorComparison.Query
{
    [DataContract]
    [ProtoContract]
    public class GetSubcontractorComparisonsRequest : IRequest
    {

    }
}
