using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    /// <summary>
    /// A <see cref="IRequest"/> for updating a subset of the itemNumber property of a <see cref="CONTRACT.CostScheduleItem"/>.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateOverheadCostScheduleItemNumberRequest : IRequest
    {
        #region Fields 
        // The requests to update the item numbers.
        [DataMember]
        [ProtoMember(1)]
        public List<UpdateOverheadCostScheduleItemItemNumberRequestDto> UpdateItemNumberRequests { get; set; } = 
            new List<UpdateOverheadCostScheduleItemItemNumberRequestDto>();
        #endregion // Fields 
    }
}
