using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    /// <summary>
    /// A <see cref="IRequest"/> for updating a subset of the description and detail properties of a <see cref="CONTRACT.CostScheduleItem"/>.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateOverheadCostScheduleDescriptionRequest : IRequest
    {
        #region Fields 
        // The requests to update the descriptions.
        [DataMember]
        [ProtoMember(1)]
        public List<UpdateOverheadCostScheduleItemDescriptionRequestDto> UpdateDescriptionRequests { get; set; } =
            new List<UpdateOverheadCostScheduleItemDescriptionRequestDto>();
        #endregion // Fields 
    }
}
