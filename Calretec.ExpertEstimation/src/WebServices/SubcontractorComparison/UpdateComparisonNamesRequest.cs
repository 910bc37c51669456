/*
 * Batches name updates as an array of update dtos, starting empty rather than null, with no
 * comparison id of its own.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.SubcontractorComparison
{
    [ProtoContract]
    [DataContract]
    public class UpdateComparisonNamesRequest : IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public UpdateNameRequestDto[] Requests { get; set; } = System.Array.Empty<UpdateNameRequestDto>();
    }
}
