/*
 * Response to a formula prorata update of overhead cost schedule items. Besides the failed-items
 * dictionary tagged 1000, it carries the items' previous-state dtos and an undoable operation id.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    [DataContract]
    [ProtoContract]
    public class UpdateOverheadCostScheduleItemFormulaProrataResponse : SaveWithIdsThatFailedResponseBase
    {
        [ProtoMember(1000)]
        [DataMember]
        public override Dictionary<Guid, String[]> FailedUpdatedItems { get; set; }

        public UpdateOverheadCostScheduleItemFormulaProrataResponse()
        {
            OriginalCostScheduleItems = new List<OverheadCostScheduleItemPreviousStateForFormulaProrataDto>();
        }

        /// <summary>
        /// Stores the list as passed, null included, whereas the parameterless constructor creates
        /// an empty list. Neither constructor sets FailedUpdatedItems.
        /// </summary>
        public UpdateOverheadCostScheduleItemFormulaProrataResponse(
            List<OverheadCostScheduleItemPreviousStateForFormulaProrataDto> originalCostScheduleItems,
            Guid undoableOperationId)
        {
            OriginalCostScheduleItems = originalCostScheduleItems;
            UndoableOperationId = undoableOperationId;
        }

        [ProtoMember(1)]
        [DataMember]
        public List<OverheadCostScheduleItemPreviousStateForFormulaProrataDto> OriginalCostScheduleItems { get; set; }

        /// <summary>
        /// Because of the private setter, code outside the class can set this only through the
        /// two-argument constructor; the parameterless one leaves Guid.Empty.
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public Guid UndoableOperationId { get; private set; }
    }
}
