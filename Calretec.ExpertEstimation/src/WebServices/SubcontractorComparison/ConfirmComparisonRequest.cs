/*
 * Carries only the id of the comparison to confirm; an unset id serializes as Guid.Empty.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.SubcontractorComparison
{
    [ProtoContract]
    [DataContract]
    public class ConfirmComparisonRequest : IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid SubcontractorComparisonId { get; set; }
    }
}
