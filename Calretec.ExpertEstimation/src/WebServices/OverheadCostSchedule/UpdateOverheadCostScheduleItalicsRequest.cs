using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    /// <summary>
    /// A <see cref="IRequest"/> for updating the italics property of a <see cref="CONTRACT.OverheadCostScheduleItem"/>.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class UpdateOverheadCostScheduleItalicsRequest : IRequest
    {
        #region Properties
        /// <summary>
        /// The requests to update the italics.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public List<UpdateOverheadCostScheduleItemItalicsRequestDto> Requests { get; set; } =
            new List<UpdateOverheadCostScheduleItemItalicsRequestDto>();
        #endregion
    }
}
