using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.ItemNotes
{
    /// <summary>
    /// Dto used in requesting a new note to be created.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class CreateItemNoteRequestDto
    {
        /// <summary>
        /// Title of the note.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public string Title { get; set; }

        /// <summary>
        /// Content of the note.
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public string Content { get; set; }

        /// <summary>
        /// Priority of the note
        /// </summary>
        [ProtoMember(3)]
        [DataMember]
        public int Priority { get; set; }
    }
}
