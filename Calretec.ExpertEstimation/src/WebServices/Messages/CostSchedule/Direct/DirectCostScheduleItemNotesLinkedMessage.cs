/*
 * Carries a project id and a map from item id to CostScheduleItemNoteDto for protobuf-net and
 * DataContract serialization. Unlike most of the direct-cost messages, the constructor takes the
 * map itself and no client id.
 */
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.NestedCollectionDtos;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct
{
    [ProtoContract]
    [DataContract]
    public sealed class DirectCostScheduleItemNotesLinkedMessage : ProjectScopedMessage
    {
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, CostScheduleItemNoteDto> NewNoteLinksByItemId { get; set; } =
            new Dictionary<Guid, CostScheduleItemNoteDto>();

        public DirectCostScheduleItemNotesLinkedMessage() : base(Guid.Empty)
        {
        }

        /// <summary>
        /// The dictionary is stored by reference, so later changes the caller makes to it show up
        /// in the message. A null argument replaces the empty default with null.
        /// </summary>
        public DirectCostScheduleItemNotesLinkedMessage(Guid projectId,
                                                        Dictionary<Guid, CostScheduleItemNoteDto> newNoteLinksByItemId) :
            base(projectId)
        {
            NewNoteLinksByItemId = newNoteLinksByItemId;
        }
    }
}
