/*
 * Empty clipboard type for spread allocations: it carries no fields, only serialization attributes
 * and the marker interface.
 */
using System;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [ProtoContract]
    [Serializable]
    public class DirectCostScheduleSpreadAllocationsClipboardModel : IAmAClipboardModel
    {
    }
}
