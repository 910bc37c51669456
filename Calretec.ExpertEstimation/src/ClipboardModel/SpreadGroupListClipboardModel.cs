/*
 * Wraps a list of spread groups for clipboard transfer as protobuf field 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [ProtoContract]
    public class SpreadGroupListClipboardModel : IAmAClipboardModel
    {
        public SpreadGroupListClipboardModel()
        {
            // Starts as an empty list rather than null, so groups can be added straight after
            // construction.
            Groups = new List<SpreadGroupClipboardModel>();
        }

        [ProtoMember(1)]
        public List<SpreadGroupClipboardModel> Groups { get; set; }
    }
}
