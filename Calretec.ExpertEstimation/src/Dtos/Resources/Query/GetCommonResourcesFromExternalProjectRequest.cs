/*
 * Request for the common resources of another project, identified by ExternalProjectId, with a
 * byte payload named AccessPayload sent alongside. Both protobuf-net and data-contract serializers
 * can carry it.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources.Query;

[ProtoContract]
[DataContract]
public class GetCommonResourcesFromExternalProjectRequest : IRequest, IRequestResponse
{
    [ProtoMember(1)]
    [DataMember]
    public Guid ExternalProjectId { get; set; }

    /// <summary>
    /// OverwriteList makes protobuf-net replace the empty default array instead of appending
    /// decoded bytes to it.
    /// </summary>
    [ProtoMember(2, OverwriteList = true)]
    [DataMember]
    public byte[] AccessPayload { get; set; } = Array.Empty<byte>();
}
