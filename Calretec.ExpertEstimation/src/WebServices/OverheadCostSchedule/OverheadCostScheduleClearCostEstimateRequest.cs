using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    /// <summary>
    /// Represents a request to clear cost estimates for given overhead cost schedule items.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class OverheadCostScheduleClearCostEstimateRequest : IRequest
    {
        #region Properties

        /// <summary>
        /// Gets or sets a collection of overhead cost schedule item identifiers.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public List<Guid> ScheduleItemIds { get; set; } = new List<Guid>();

        #endregion // Properties
    }
}
