using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    /// <summary>
    /// A <see cref="IRequest"/> for updating a a ItemWeighting property of a <see cref="CONTRACT.OverheadCostScheduleItem"/>.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateSpecificOverheadCostScheduleItemItemWeightingRequest : IRequest
    {
        #region Fields 
        // The requests to update the item weighting.
        [DataMember]
        [ProtoMember(1)]
        public List<UpdateSpecificOverheadCostScheduleItemItemWeightingRequestDto> ItemWeightingRequests { get; set; } = 
            new List<UpdateSpecificOverheadCostScheduleItemItemWeightingRequestDto>();
        #endregion // Fields 
    }
}
