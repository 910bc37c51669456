/*
 * Request carrying resource template clipboard models, which the receiver checks for conflicts.
 */
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources.Query;

[ProtoContract]
[DataContract]
public class GetResourceTemplateConflictsRequest : IRequest, IRequestResponse
{
    /// <summary>
    /// This member has no OverwriteList, so protobuf-net adds decoded items to the existing list,
    /// which starts empty.
    /// </summary>
    [ProtoMember(1)]
    [DataMember]
    public List<ResourceTemplateClipboardModel> ResourceTemplateClipboardModels { get; set; } = new();
}
