/*
 * Tells which note ids were unlinked from each overhead cost schedule item in one project, mapping
 * each item id to a CostScheduleItemNoteDto list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.NestedCollectionDtos;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead
{
    [ProtoContract, DataContract]
    public sealed class OverheadCostScheduleItemNotesUnLinkedMessage : ProjectScopedMessage
    {
        public OverheadCostScheduleItemNotesUnLinkedMessage()
            : base(Guid.Empty)
        {
            // The parameterless path builds its own empty map here because this class has no
            // property initializer.
            NotesUnLinkedByItemId = new Dictionary<Guid, CostScheduleItemNoteDto>();
        }

        public OverheadCostScheduleItemNotesUnLinkedMessage(Guid projectId, Dictionary<Guid, CostScheduleItemNoteDto> notesUnLinkedByItemId) : base(projectId)
        {
            // Keeps the passed dictionary reference without copying or null-checking it, and this
            // constructor never sets ClientId.
            NotesUnLinkedByItemId = notesUnLinkedByItemId;
        }

        [ProtoMember(1, OverwriteList = true), DataMember]
        public Dictionary<Guid, CostScheduleItemNoteDto> NotesUnLinkedByItemId { get; set; }
    }
}
