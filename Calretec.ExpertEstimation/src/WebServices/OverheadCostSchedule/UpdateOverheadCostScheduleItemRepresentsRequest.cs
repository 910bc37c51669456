using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.CostSchedule;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule

{
    /// <summary>
    /// A <see cref="IRequest"/> for updating a the represents property of a <see cref="CONTRACT.OverheadCostScheduleItem"/>.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateOverheadCostScheduleItemRepresentsRequest : IRequest
    {
        #region Properties

        /// <summary>
        /// The requests to update the reprents property.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<UpdateCostScheduleItemRepresentsRequestDto> Requests { get; set; } = 
            new List<UpdateCostScheduleItemRepresentsRequestDto>();

        #endregion
    }
}
