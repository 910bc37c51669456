/*
 * Wraps a list of global define records so several can travel in one clipboard payload; the
 * constructor starts the list empty so callers can add to it without a null check.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [ProtoContract]
    [Serializable]
    public class GlobalDefineListClipboardModel : IAmAClipboardModel
    {
        [ProtoMember(1)]
        public List<GlobalDefineClipboardModel> GlobalDefines { get; set; }

        public GlobalDefineListClipboardModel()
        {
            GlobalDefines = new List<GlobalDefineClipboardModel>();
        }
    }
}
