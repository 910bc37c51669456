using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    /// <summary>
    /// Request for reverting a cost estimate clear request.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class RevertOverheadCostScheduleClearCostEstimateLinesRequest : IRequest
    {
        #region Properties 
        /// <summary>
        /// The cost estimates that need to be restored (per cost schedule item)
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Dictionary<Guid, CostEstimateDto> RestoreEstimatePerItem { get; set; } =
            new Dictionary<Guid, CostEstimateDto>();
        #endregion // Properties
    }
}
