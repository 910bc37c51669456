using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    /// <summary>
    /// A <see cref="IRequest"/> for updating the underline property of a <see cref="CONTRACT.OverheadCostScheduleItem"/>.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class UpdateOverheadCostScheduleUnderlineRequest : IRequest
    {
        #region Properties
        /// <summary>
        /// The requests to update the underlines.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public List<UpdateOverheadCostScheduleItemUnderlineRequestDto> Requests { get; set; } = 
            new List<UpdateOverheadCostScheduleItemUnderlineRequestDto>();

        #endregion
    }
}
