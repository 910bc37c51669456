using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    /// <summary>
    /// A <see cref="IRequest"/> for updating the bold property of a <see cref="CONTRACT.OverheadCostScheduleItem"/>.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class UpdateOverheadCostScheduleBoldRequest : IRequest
    {
        #region Properties
        /// <summary>
        /// The requests to update the bold.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public List<UpdateOverheadCostScheduleItemBoldRequestDto> Requests { get; set; } = 
            new List<UpdateOverheadCostScheduleItemBoldRequestDto>();
        #endregion
    }
}
