/*
 * Lists ids of comparisons to remove in one batch; the array starts empty rather than null.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.SubcontractorComparison
{
    [ProtoContract]
    [DataContract]
    public class RemoveComparisonsRequest : IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid[] ComparisonsToRemove { get; set; } = System.Array.Empty<Guid>();
    }
}
