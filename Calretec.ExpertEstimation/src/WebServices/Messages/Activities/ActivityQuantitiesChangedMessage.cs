/*
 * Sends changed per-date quantities for many activities in one scenario. The outer map goes from
 * activity id to ActivityDateQuantityDto, whose inner map goes from date to quantity.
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
    public sealed class ActivityQuantitiesChangedMessage : ProjectScopedMessage
    {
        [DataMember, ProtoMember(1)]
        public Guid ScenarioId { get; set; }

        /// <summary>
        /// Example: two activities with three changed days each give two outer entries. Each entry
        /// holds three date keys in DateQuantities.
        /// </summary>
        [DataMember, ProtoMember(2, OverwriteList = true)]
        public Dictionary<Guid, ActivityDateQuantityDto> DateQuantitiesByActivityId { get; set; }
            = new Dictionary<Guid, ActivityDateQuantityDto>();

        public ActivityQuantitiesChangedMessage()
            : base(Guid.Empty)

        {
        }

        public ActivityQuantitiesChangedMessage(
            Guid projectId,
            Guid scenarioId,
            Dictionary<Guid, ActivityDateQuantityDto> dateQuantitiesByActivityId)
            : base(projectId)
        {
            ScenarioId = scenarioId;
            // Keeps the caller's dictionary itself, so later edits by the caller show in the
            // message.
            DateQuantitiesByActivityId = dateQuantitiesByActivityId;
        }
    }
}
