using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    /// <summary>
    /// A <see cref="IRequest"/> for updating a subset Resources properties of a <see cref="CONTRACT.CostScheduleItem"/>.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateOverheadCostScheduleResourcesRequest : IRequest
    {
        #region Fields 
        // The requests to update the resources.
        [DataMember]
        [ProtoMember(1)]
        public List<UpdateOverheadCostScheduleItemResourcesRequestDto> UpdateResourceRequests { get; set; } = 
            new List<UpdateOverheadCostScheduleItemResourcesRequestDto>();
        #endregion // Fields 
    }
}
