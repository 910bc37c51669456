/*
 * A clipboard model with no members, marked only for binary and protobuf serialization.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Enums;
using System;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [ProtoContract]
    public class CostEstimateLineAllocationsClipboardModel : IAmAClipboardModel
    {

    }
}
