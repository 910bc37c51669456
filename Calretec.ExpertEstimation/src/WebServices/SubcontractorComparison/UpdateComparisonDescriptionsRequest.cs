/*
 * Batches description updates as an array of update dtos that starts empty rather than null; it
 * holds no comparison id of its own.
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
    public class UpdateComparisonDescriptionsRequest : IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public UpdateDescriptionRequestDto[] Requests { get; set; } = System.Array.Empty<UpdateDescriptionRequestDto>();
    }
}
