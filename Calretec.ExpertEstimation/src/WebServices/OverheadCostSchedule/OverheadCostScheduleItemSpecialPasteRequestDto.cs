/*
 * Serializable request for a special paste of one overhead schedule item at a given line number.
 */
namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    using System.Runtime.Serialization;

    using ClipboardModel;

    using ProtoBuf;

    [ProtoContract]
    [DataContract]
    public class OverheadCostScheduleItemSpecialPasteRequestDto
    {
        // ReSharper disable once UnusedMember.Local - required for protocol buffers
        protected OverheadCostScheduleItemSpecialPasteRequestDto()
        {
        }

        public OverheadCostScheduleItemSpecialPasteRequestDto(
            int lineNumber)
        {
            LineNumber = lineNumber;
            // The public constructor always supplies an empty clipboard model for the caller to
            // fill. The protected one leaves it null unless the serialized message carries one.
            CostScheduleItem = new OverheadCostScheduleItemSpecialPasteClipboardModel();
        }

        /// <summary>
        /// Private setter: after construction, only the serializers can change it.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public int LineNumber { get; private set; }

        [DataMember]
        [ProtoMember(2)]
        public OverheadCostScheduleItemSpecialPasteClipboardModel CostScheduleItem { get; set; }
    }
}
