/*
 * Request carrying a list of resource clipboard models, which the receiver checks for conflicts.
 */
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources.Query;

[ProtoContract]
[DataContract]
public class GetResourceConflictsRequest : IRequest, IRequestResponse
{
    /// <summary>
    /// OverwriteList stops decoded items from being appended to the list the initializer already
    /// created.
    /// </summary>
    [ProtoMember(1, OverwriteList = true)]
    [DataMember]
    public List<ResourceClipboardModel> ResourceClipboardModels { get; set; } = new();
}
