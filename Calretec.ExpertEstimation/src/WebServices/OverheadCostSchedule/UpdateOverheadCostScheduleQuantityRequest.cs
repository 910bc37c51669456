using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    /// <summary>
    /// A <see cref="IRequest"/> for updating a the quantity property of a <see cref="CONTRACT.CostScheduleItem"/>.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateOverheadCostScheduleQuantityRequest : IRequest
    {
        #region Fields 
        // The requests to update the quantities.
        [DataMember]
        [ProtoMember(1)]
        public List<UpdateQuantityRequestDto> UpdateQuantityRequests { get; set; } =
            new List<UpdateQuantityRequestDto>();
        #endregion // Fields 
    }
}
