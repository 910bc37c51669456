using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    /// <summary>
    /// A <see cref="IRequest"/> for updating the highlight property of a <see cref="CONTRACT.OverheadCostScheduleItem"/>.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class UpdateOverheadCostScheduleHighlightRequest : IRequest
    {
        #region Properties
        /// <summary>
        /// The requests to update the highlight.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public List<UpdateOverheadCostScheduleItemHighlightRequestDto> Requests { get; set; } = 
            new List<UpdateOverheadCostScheduleItemHighlightRequestDto>();

        #endregion
    }
}
