/*
 * Publishes predecessor changes for a project. A Guid-keyed map holds PredecessorsPerActivityDto
 * values, and each of those maps an activity id to a PredecessorsDto list of strings.
 */
using Calretec.ExpertEstimation.WebServices.Messages.Activities.NestedCollectionDtos;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Activities
{
    [DataContract]
    [ProtoContract]
    public sealed class ScenarioActivityPredecessorsChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Example: two outer keys, one of them holding three activities, give two entries. The
        /// three activities then sit as three ids, each with its own string list.
        /// </summary>
        [DataMember, ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, PredecessorsPerActivityDto> PredecessorsPerActivityByScenarioId { get; set; }
            = new Dictionary<Guid, PredecessorsPerActivityDto>();

        public ScenarioActivityPredecessorsChangedMessage()
            : base(Guid.Empty)
        {
        }

        public ScenarioActivityPredecessorsChangedMessage(Guid projectId, Dictionary<Guid, PredecessorsPerActivityDto> predecessorsPerActivityByScenarioId)
            : base(projectId)
        {
            // Keeps the caller's dictionary itself, not a copy.
            PredecessorsPerActivityByScenarioId = predecessorsPerActivityByScenarioId;
        }
    }
}
