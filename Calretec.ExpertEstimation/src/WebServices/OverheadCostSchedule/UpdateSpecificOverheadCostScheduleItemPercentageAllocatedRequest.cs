using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    /// <summary>
    /// A <see cref="IRequest"/> for updating a a PercentageAllocated property of a <see cref="CONTRACT.OverheadCostScheduleItem"/>.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateSpecificOverheadCostScheduleItemPercentageAllocatedRequest : IRequest
    {
        #region Fields 
        // The requests to update the percentage allocated.
        [DataMember]
        [ProtoMember(1)]
        public List<UpdateSpecificOverheadCostScheduleItemPercentageAllocatedRequestDto> DirectPercentageAllocatedRequests { get; set; } = 
            new List<UpdateSpecificOverheadCostScheduleItemPercentageAllocatedRequestDto>();
        #endregion // Fields 
    }
}
