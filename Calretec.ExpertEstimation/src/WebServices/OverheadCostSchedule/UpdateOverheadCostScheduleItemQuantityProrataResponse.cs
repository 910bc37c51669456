/*
 * Response to a quantity prorata update of overhead cost schedule items. Besides the failed-items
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
    public class UpdateOverheadCostScheduleItemQuantityProrataResponse : SaveWithIdsThatFailedResponseBase
    {
        [ProtoMember(1000)]
        [DataMember]
        public override Dictionary<Guid, String[]> FailedUpdatedItems { get; set; }

        public UpdateOverheadCostScheduleItemQuantityProrataResponse()
        {
            OriginalCostScheduleItems = new List<OverheadCostScheduleItemPreviousStateForQuantityProrataDto>();
        }

        /// <summary>
        /// Keeps the list exactly as passed, so a null argument leaves OriginalCostScheduleItems
        /// null. The parameterless constructor creates an empty list instead.
        /// </summary>
        public UpdateOverheadCostScheduleItemQuantityProrataResponse(
            List<OverheadCostScheduleItemPreviousStateForQuantityProrataDto> originalCostScheduleItems,
            Guid undoableOperationId)
        {
            OriginalCostScheduleItems = originalCostScheduleItems;
            UndoableOperationId = undoableOperationId;
        }
        [DataMember]
        [ProtoMember(1)]
        public List<OverheadCostScheduleItemPreviousStateForQuantityProrataDto> OriginalCostScheduleItems { get; set; }

        /// <summary>
        /// Because of the private setter, code outside the class can set this only through the
        /// two-argument constructor; otherwise it is Guid.Empty.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public Guid UndoableOperationId { get; private set; }
    }
}
