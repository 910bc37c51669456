/*
 * Carries a spread group's name, description and unit through the clipboard as protobuf fields 1
 * to 3.
 */
using System;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [ProtoContract]
    public class SpreadGroupClipboardModel : IAmAClipboardModel
    {
        [ProtoMember(1)]
        public string Name { get; set; }
        [ProtoMember(2)]
        public string Description { get; set; }
        [ProtoMember(3)]
        public string Unit { get; set; }
    }
}
