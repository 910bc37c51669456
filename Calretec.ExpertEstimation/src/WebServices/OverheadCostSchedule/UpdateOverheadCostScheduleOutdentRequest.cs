using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    /// <summary>
    /// A <see cref="IRequest"/> for updating the item outdent property of a <see cref="CONTRACT.CostScheduleItem"/>.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateOverheadCostScheduleOutdentRequest : IRequest
    {
        #region Properties
        /// <summary>
        /// The identifiers of the items that will be outdented.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public List<Guid> OutdentItemIds { get; set; } = new List<Guid>();
        #endregion
    }
}
