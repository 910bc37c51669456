using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    /// <summary>
    /// A <see cref="IRequest"/> for updating a the item type property of a <see cref="CONTRACT.CostScheduleItem"/>.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateOverheadCostScheduleItemTypesRequest : IRequest
    {
        #region Fields 
        // The requests to update the item types.
        [DataMember]
        [ProtoMember(1)]
        public List<UpdateOverheadCostScheduleItemItemTypesRequestDto> UpdateItemTypesRequests { get; set; } =
            new List<UpdateOverheadCostScheduleItemItemTypesRequestDto>();
        #endregion // Fields 
    }
}
