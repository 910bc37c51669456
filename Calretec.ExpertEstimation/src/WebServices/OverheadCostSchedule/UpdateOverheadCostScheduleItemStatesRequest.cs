using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    /// <summary>
    /// A <see cref="IRequest"/> for updating a the item state property of a <see cref="CONTRACT.CostScheduleItem"/>.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateOverheadCostScheduleItemStatesRequest : IRequest
    {
        #region Fields 
        // The requests to update the item states.
        [DataMember]
        [ProtoMember(1)]
        public List<UpdateOverheadCostScheduleItemItemStatesRequestDto> UpdateItemStatesRequests { get; set; } =
            new List<UpdateOverheadCostScheduleItemItemStatesRequestDto>();
        #endregion // Fields 
    }
}
