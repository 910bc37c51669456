using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    /// <summary>
    /// Represents a request to restore old quantities to overhead items. This request is used to restore quantities after undo/redo.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class OverheadCostScheduleItemQuantityRestoreRequest : IRequest
    {
        #region Properties

        /// <summary>
        /// Gets or sets a collection of restore quantity requests.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public List<OverheadCostScheduleItemQuantityRestoreDto> RestoreQuantityRequests { get; set; } = 
            new List<OverheadCostScheduleItemQuantityRestoreDto>();

        /// <summary>
        /// Gets or sets the undoable operation id associated with this request.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public Guid UndoableOperationId { get; set; }

        #endregion // Properties
    }
}
