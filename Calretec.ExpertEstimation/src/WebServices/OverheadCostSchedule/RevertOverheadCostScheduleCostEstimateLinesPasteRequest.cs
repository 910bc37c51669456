using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    /// <summary>
    /// Request for reverting a paste request.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class RevertOverheadCostScheduleCostEstimateLinesPasteRequest : IRequest
    {
        #region Properties 
        /// <summary>
        /// The cost estimates that need to be restored (per cost schedule item)
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Dictionary<Guid, CostEstimateDto> RestoreEstimatePerItem { get; set; } =
            new Dictionary<Guid, CostEstimateDto>();

        /// <summary>
        /// The lines that must be removed when reverting. They are mapped per <see cref="CONTRACT.OverheadCostScheduleItem"/>.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public Dictionary<Guid, Guid[]> LineIdsToRemovePerScheduleItem { get; set; } =
            new Dictionary<Guid, Guid[]>();
        #endregion // Properties
    }
}
