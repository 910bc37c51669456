/*
 * Reports child activities added to or removed under parent activities, in two Guid-keyed levels.
 * The outer map holds ActivityScenarioDto values, and each of those maps a parent id to an
 * ActivityChangedDto holding Added and Removed lists.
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
    public sealed class ChildActivitiesChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Example: one outer key with changes under two parents gives one entry whose
        /// ParentActivityById holds two ActivityChangedDto values.
        /// </summary>
        [DataMember, ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, ActivityScenarioDto> AddRemoveActivitiesPerParentIdPerScenarioId { get; set; }
            = new Dictionary<Guid, ActivityScenarioDto>();

        public ChildActivitiesChangedMessage()
            : base(Guid.Empty)
        {
        }

        public ChildActivitiesChangedMessage(Guid projectId, Dictionary<Guid, ActivityScenarioDto> addRemoveActivitiesPerParentIdPerScenarioId)
            : base(projectId)
        {
            // Keeps the caller's dictionary itself, not a copy.
            AddRemoveActivitiesPerParentIdPerScenarioId = addRemoveActivitiesPerParentIdPerScenarioId;
        }
    }
}
