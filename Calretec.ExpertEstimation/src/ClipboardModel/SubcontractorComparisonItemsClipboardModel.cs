/*
 * A protobuf clipboard type with no members, so nothing is copied.
 */
using System;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [ProtoContract]
    public class SubcontractorComparisonItemsClipboardModel : IAmAClipboardModel
    {
    }
}
