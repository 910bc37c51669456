using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    /// <summary>
    /// A <see cref="IRequest"/> for updating a total percentage allocated property of a <see cref="CONTRACT.OverheadCostScheduleItem"/>.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateSpecificOverheadCostScheduleItemTotalPercentageAllocatedRequest : IRequest
    {
        #region Fields 
        // The requests to update the percentage allocated.
        [DataMember]
        [ProtoMember(1)]
        public List<UpdateSpecificOverheadCostScheduleItemTotalPercentageAllocatedRequestDto> TotalPercentageAllocatedRequests { get; set; } = 
            new List<UpdateSpecificOverheadCostScheduleItemTotalPercentageAllocatedRequestDto>();
        #endregion // Fields 
    }
}
