/*
 * Holds the list of nomination items copied to the clipboard as protobuf field 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [ProtoContract]
    public class SpreadNominationsClipboardModel : IAmAClipboardModel
    {
        public SpreadNominationsClipboardModel()
        {
            // Begins as an empty list, so items can be appended without a null check after
            // construction.
            Nominations = new List<SpreadNominationItemClipboardModel>();
        }
        [ProtoMember(1)]
        public List<SpreadNominationItemClipboardModel> Nominations { get; set; }
    }
}
