/*
 * Empty clipboard model for cash-flow quantities over time, with no serialized members.
 */
using System;
using System.Runtime;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [ProtoContract]
    public class CashFlowQuantitiesOverTimeClipboardModel : IAmAClipboardModel
    {
    }
}
