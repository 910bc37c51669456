/*
 * Requests a special paste of one direct cost schedule item at a given line number.
 */
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Dtos.CostSchedules
{
    [ProtoContract]
    [DataContract]
    public class DirectCostScheduleItemSpecialPasteRequest
    {
        /// <summary>
        /// Parameterless constructor for the serializers; on this path CostScheduleItem stays null.
        /// </summary>
        public DirectCostScheduleItemSpecialPasteRequest()
        {
        }

        /// <summary>
        /// Starts with an empty clipboard model for the caller to fill in.
        /// </summary>
        public DirectCostScheduleItemSpecialPasteRequest(int lineNumber)
        {
            LineNumber = lineNumber;
            CostScheduleItem = new DirectCostScheduleItemSpecialPasteClipboardModel();
        }

        [ProtoMember(1)]
        [DataMember]
        public int LineNumber { get; private set; }

        [ProtoMember(2)]
        [DataMember]
        public DirectCostScheduleItemSpecialPasteClipboardModel CostScheduleItem { get; set; }
    }
}
