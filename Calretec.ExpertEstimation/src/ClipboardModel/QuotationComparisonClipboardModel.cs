/*
 * Has no members, so it serializes as an empty protobuf message.
 */
using System;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [ProtoContract]
    public class QuotationComparisonClipboardModel : IAmAClipboardModel
    {
    }
}
