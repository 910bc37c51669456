using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.ProjectResultsAggregate;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Domain.Entities.ProjectMessagesAggregate;

/// <summary>
/// Per-project messages that live only in memory and are not included in either serializer.
/// </summary>
[ProtoContract(Surrogate = typeof(ProjectMessagesSurrogate))]
public class ProjectMessages : OneToOneAggregateOfAProject
{
    public ProjectMessages()
    {
        Messages = new List<ProjectMessage>();
    }

    public ProjectMessages(Guid projectId)
        :base(projectId)
    {
        Messages = new List<ProjectMessage>();
    }

    [JsonConstructor]
    public ProjectMessages(Guid projectId, List<ProjectMessage> messages)
        : base(projectId)
    {
        // The list is copied, so later changes to the caller's list do not affect it.
        Messages = new (messages ?? new List<ProjectMessage>());
    }

    /// <summary>
    /// This property is only utilized by the Expert Estimation API. As such, this property should ignore serialization.
    /// The protobuf-net serializer ignores this parameter as well.
    /// Messages are not persisted, but are held in memory only during a single version transaction.
    /// </summary>
    [ProtoIgnore]
    [JsonIgnore]
    public List<ProjectMessage> Messages { get; private set; }
}
