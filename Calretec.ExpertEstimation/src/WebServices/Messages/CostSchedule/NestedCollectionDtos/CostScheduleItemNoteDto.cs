/*
 * Wraps a list of note ids so that one item's notes can be a dictionary value in a message.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.NestedCollectionDtos
{
    [ProtoContract, DataContract]
    public sealed class CostScheduleItemNoteDto
    {
        public CostScheduleItemNoteDto()
        {
            Notes = new List<Guid>();
        }

        /// <summary>
        /// Duplicates are not prevented, and ids keep the order in which they were added.
        /// </summary>
        [ProtoMember(1, OverwriteList = true), DataMember]
        public List<Guid> Notes { get; set; }
    }
}
