/*
 * An empty clipboard model, marked for binary and protobuf serialization.
 */
using System;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [ProtoContract]
    public class ComparisonDetailsClipboardModel : IAmAClipboardModel
    {
    }
}
