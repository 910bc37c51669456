/*
 * Mirrors the linked-notes message, carrying a project id and a map from item id to
 * CostScheduleItemNoteDto, serializable by protobuf-net and DataContractSerializer, with the map
 * supplied through the constructor.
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
    public sealed class DirectCostScheduleItemNotesUnLinkedMessage : ProjectScopedMessage
    {
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, CostScheduleItemNoteDto> NotesUnLinkedByItemId { get; set; } =
            new Dictionary<Guid, CostScheduleItemNoteDto>();

        public DirectCostScheduleItemNotesUnLinkedMessage() : base(Guid.Empty)
        {
        }

        /// <summary>
        /// The constructor assigns the caller's dictionary itself rather than a copy, so later
        /// edits by the caller reach the message. Passing null leaves NotesUnLinkedByItemId null
        /// instead of empty.
        /// </summary>
        public DirectCostScheduleItemNotesUnLinkedMessage(Guid projectId,
                                                          Dictionary<Guid, CostScheduleItemNoteDto>
                                                              notesUnLinkedByItemId) : base(projectId)
        {
            NotesUnLinkedByItemId = notesUnLinkedByItemId;
        }
    }
}
