/*
 * Wraps one clipboard code set as an entry in a paste context's CodeSets list, serialized under
 * tag 1.
 */
using Calretec.ExpertEstimation.ClipboardModel;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.CodeSets.Command
{
    [ProtoContract]
    [DataContract]
    public class CodeSetPasteRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public CodeSetClipboardModel CodeSet { get; set; }
    }
}
