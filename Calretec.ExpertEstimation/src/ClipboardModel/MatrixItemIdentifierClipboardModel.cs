/*
 * Names a matrix and one of its items by their strings, so a clipboard line can point at a matrix
 * entry by name.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.ClipboardModel;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [DataContract]
    [ProtoContract]
    public class MatrixItemIdentifierClipboardModel : IAmAClipboardModel
    {
        [ProtoMember(1)]
        [DataMember]
        public string MatrixName { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public string MatrixItemName { get; set; }

    }
}
