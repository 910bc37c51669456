using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    /// <summary>
    /// A <see cref="IRequest"/> for updating a the estimated quantity property of a <see cref="CONTRACT.CostScheduleItem"/>.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateOverheadCostScheduleEstimatedQuantityRequest : IRequest
    {
        #region Fields 
        // The requests to update the estimated quantities.
        [DataMember]
        [ProtoMember(1)]
        public List<UpdateOverheadCostScheduleItemEstimatedQuantityRequestDto> UpdateEstimatedQuantityRequests { get; set; } =
            new List<UpdateOverheadCostScheduleItemEstimatedQuantityRequestDto>();
        #endregion // Fields 
    }
}
