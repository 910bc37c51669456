using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    /// <summary>
    /// A <see cref="IRequest"/> for reverting the move of <see cref="CONTRACT.CostScheduleItem"/>s.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class OverheadCostScheduleRevertMoveRequest : IRequest
    {
        #region Properties
        /// <summary>
        /// The line number of the <see cref="CONTRACT.CostScheduleItem"/> that
        /// is currently the parent of the items to move.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public int LineNumber { get; set; }
        
        /// <summary>
        /// The detailed item properties of the items before they were moved.
        /// The key is the id of the item as it is now (after it was moved).
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public Dictionary<Guid, RevertMoveItemDetailsDto> ItemProperties { get; set; } = 
            new Dictionary<Guid, RevertMoveItemDetailsDto>();

        /// <summary>
        /// The ids of the items as they were before the move. This is used
        /// for recording the property changes to properties of the moved items.
        /// </summary>
        [DataMember]
        [ProtoMember(3)]
        public List<Guid> OriginalMovedCostScheduleItemIds { get; set; } = new List<Guid>();
        #endregion // Properties
    }
}
