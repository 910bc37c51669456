/*
 * Reports new note links for overhead cost schedule items, one CostScheduleItemNoteDto per item
 * id, within one project. Unlike most sibling messages, the dictionary comes in through the
 * constructor instead of being filled afterwards.
 */
using Calretec.ExpertEstimation.Services;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.NestedCollectionDtos;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead
{
    [DataContract]
    [ProtoContract]
    public sealed class OverheadCostScheduleItemNotesLinkedMessage : ProjectScopedMessage
    {
        public OverheadCostScheduleItemNotesLinkedMessage() : base(Guid.Empty)
        {
        }

        /// <summary>
        /// Stores the caller's dictionary by reference, so later changes to it show in the message.
        /// Passing null replaces the empty default with null.
        /// </summary>
        public OverheadCostScheduleItemNotesLinkedMessage(Guid projectId, Dictionary<Guid, CostScheduleItemNoteDto> newNoteLinksByItemId) : base(projectId)
        {
            NewNoteLinksByItemId = newNoteLinksByItemId;
        }

        /// <summary>
        /// The empty initialiser serves instances built through the parameterless constructor.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, CostScheduleItemNoteDto> NewNoteLinksByItemId { get; set; } = new Dictionary<Guid, CostScheduleItemNoteDto>();
    }
}
