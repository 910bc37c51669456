using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    /// <summary>
    /// A <see cref="IRequest"/> for updating the item indent property of a <see cref="CONTRACT.CostScheduleItem"/>.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateOverheadCostScheduleIndentRequest : IRequest
    {
        #region Properties
        /// <summary>
        /// The identifiers of the items that will be indented.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public List<Guid> IndentItemIds { get; set; } = new List<Guid>();
        
        /// <summary>
        /// The undobale operation id.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public Guid? UndoableOperationId { get; set; } 
        #endregion
    }
}
