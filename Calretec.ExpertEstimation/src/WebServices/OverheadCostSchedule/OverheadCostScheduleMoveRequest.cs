using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    /// <summary>
    /// A <see cref="IRequest"/> for moving <see cref="CONTRACT.CostScheduleItem"/>s.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class OverheadCostScheduleMoveRequest : IRequest
    {
        #region Properties
        /// <summary>
        /// The line number of the <see cref="CONTRACT.CostScheduleItem"/> that
        /// will be the parent of the items to move.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public int LineNumber { get; set; }

        /// <summary>
        /// The ids of the items to move.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public List<Guid> CostScheduleItemIds { get; set; } = new List<Guid>();
        #endregion // Properties
    }
}
