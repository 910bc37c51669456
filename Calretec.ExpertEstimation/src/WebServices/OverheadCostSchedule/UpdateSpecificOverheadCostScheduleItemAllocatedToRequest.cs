using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    /// <summary>
    /// A <see cref="IRequest"/> for updating a a AllocatedTo property of a <see cref="CONTRACT.OverheadCostScheduleItem"/>.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateSpecificOverheadCostScheduleItemAllocatedToRequest : IRequest
    {
        #region Fields 
        // The requests to update the allocated to.
        [DataMember]
        [ProtoMember(1)]
        public List<UpdateSpecificOverheadCostScheduleItemAllocatedToRequestDto> DirectAllocatedToRequests { get; set; } = 
            new List<UpdateSpecificOverheadCostScheduleItemAllocatedToRequestDto>();
        #endregion // Fields 
    }
}
