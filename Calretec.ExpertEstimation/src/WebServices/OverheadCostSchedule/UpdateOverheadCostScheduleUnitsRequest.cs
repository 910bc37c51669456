using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    /// <summary>
    /// A <see cref="IRequest"/> for updating a the units property of a <see cref="CONTRACT.CostScheduleItem"/>.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateOverheadCostScheduleUnitsRequest : IRequest
    {
        #region Fields 
        // The requests to update the units.
        [DataMember]
        [ProtoMember(1)]
        public List<UpdateOverheadCostScheduleItemUnitsRequestDto> UpdateUnitsRequests { get; set; } = 
            new List<UpdateOverheadCostScheduleItemUnitsRequestDto>();
        #endregion // Fields 
    }
}
