/*
 * Clipboard payload for item notes: a dictionary from Guid to a note record holding title,
 * content, priority, and creation and modification stamps. Both types carry protobuf-net and data
 * contract attributes on the same members, so either serializer can round-trip them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [DataContract]
    [ProtoContract]
    public class ItemNotesClipboardModel : IAmAClipboardModel
    {
        /// <summary>
        /// Starts with an empty dictionary so a freshly made payload can take notes straight away.
        /// </summary>
        public ItemNotesClipboardModel()
        {
            NotesById = new Dictionary<Guid, ItemNoteClipboardModel>();
        }

        [ProtoMember(1)]
        [DataMember]
        public Dictionary<Guid, ItemNoteClipboardModel> NotesById { get; set; }
    }

    [Serializable]
    [DataContract]
    [ProtoContract]
    public class ItemNoteClipboardModel : IAmAClipboardModel
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid Id { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public string Title { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public string Content { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public int Priority { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public DateTimeOffset Created { get; set; }

        [ProtoMember(6)]
        [DataMember]
        public string CreatedBy { get; set; }

        /// <summary>
        /// Nullable, unlike Created, so a note can carry no modification stamp at all.
        /// </summary>
        [ProtoMember(7)]
        [DataMember]
        public DateTimeOffset? Modified { get; set; }

        [ProtoMember(8)]
        [DataMember]
        public string ModifiedBy { get; set; }
    }
}
