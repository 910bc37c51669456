/*
 * Carries a to-do item through the clipboard using protobuf-net only. It holds when and by whom
 * the item was entered, optional required-by and completion dates, the responsibility, the
 * priority and a comment.
 */
using System;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [ProtoContract]
    public class ToDoListItemClipboardModel : IAmAClipboardModel
    {
        [ProtoMember(1)]
        public DateTime DateEntered { get; set; }
        [ProtoMember(2)]
        public string Description { get; set; }
        [ProtoMember(3)]
        public string EnteredBy { get; set; }
        /// <summary>
        /// Nullable, so either date can be absent, which stays distinct from DateTime.MinValue.
        /// </summary>
        [ProtoMember(4)]
        public DateTime? RequiredByDate { get; set; }
        [ProtoMember(5)]
        public DateTime? CompletionDate { get; set; }
        [ProtoMember(6)]
        public string Responsibility { get; set; }
        [ProtoMember(7)]
        public int Priority { get; set; }
        [ProtoMember(8)]
        public string Comment { get; set; }
    }
}
