/*
 * Overhead-cost form of the data relay paste request; it adds the overhead schedule items to paste
 * on top of the shared base payload.
 */
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Dtos.CostSchedules
{
    [ProtoContract]
    [DataContract]
    public class OverheadCostDataRelayPasteRequest : DataRelayRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public DataRelayOverheadCostScheduleClipboardModel DataRelayItems { get; set; }
    }
}
