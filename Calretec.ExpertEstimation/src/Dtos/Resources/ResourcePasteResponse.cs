/*
 * Result of pasting resources. It reports the inserted resources by key, the updated schedule
 * details, a map from pasted ids to new ids, a nested cost estimate line lookup per group
 * resource, and error and info messages.
 */
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.WebServices.Resource;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources;

[ProtoContract]
[DataContract]
public class ResourcePasteResponse : ResponseBase
{
    /// <summary>
    /// protobuf-net calls this constructor when it decodes a response, so the first three
    /// collections are never null on a fresh instance. The fourth gets its value from an
    /// initializer.
    /// </summary>
    public ResourcePasteResponse()
    {
        InsertedResources = new Dictionary<string, ResourceDto>();
        UpdatedResources = new ResourceScheduleDetailsClipboardModel();
        // Each key is the id of a pasted resource, and each value is the id it received in the
        // project, for example pasted A → new B.
        NewResourceIdByPastedResourceId = new Dictionary<Guid, Guid>();
    }

    [ProtoMember(1)]
    [DataMember]
    public Dictionary<string, ResourceDto> InsertedResources { get; set; }

    [ProtoMember(2)]
    [DataMember]
    public ResourceScheduleDetailsClipboardModel UpdatedResources { get; set; }

    [DataMember]
    [ProtoMember(3)]
    public Dictionary<Guid, Guid> NewResourceIdByPastedResourceId { get; set; }

    /// <summary>
    /// The outer key is a Guid, and each inner dictionary maps one Guid to another. Both levels
    /// start empty.
    /// </summary>
    [DataMember]
    [ProtoMember(4)]
    public Dictionary<Guid, Dictionary<Guid, Guid>> GroupResourceCostEstimateLineLookup { get; set; } = new();

    /// <summary>
    /// These overrides attach tags 1000 and 1001 to the inherited message lists, so they serialize
    /// with this type's contract.
    /// </summary>
    [ProtoMember(1000)]
    [DataMember]
    public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

    [ProtoMember(1001)]
    [DataMember]
    public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
}
