/*
 * A cost schedule clipboard model fixed to overhead cost schedule items, with no members of its
 * own.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [ProtoContract]
    [DataContract]
    public class OverheadCostScheduleClipboardModel : CostScheduleClipboardModel<OverheadCostScheduleItemClipboardModel>
    {
        
    }
}
