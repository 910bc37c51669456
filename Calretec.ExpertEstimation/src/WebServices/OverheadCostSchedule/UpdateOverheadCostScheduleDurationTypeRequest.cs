using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    /// <summary>
    /// A <see cref="IRequest"/> for updating the duration type of a <see cref="CONTRACT.OverheadCostScheduleItem"/>.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateOverheadCostScheduleDurationTypeRequest : IRequest
    {
        #region Fields 
        // The requests to update the duration type.
        [DataMember]
        [ProtoMember(1)]
        public List<UpdateOverheadCostScheduleItemDurationTypeRequestDto> Requests { get; set; } = 
            new List<UpdateOverheadCostScheduleItemDurationTypeRequestDto>();
        #endregion // Fields 
    }
}
