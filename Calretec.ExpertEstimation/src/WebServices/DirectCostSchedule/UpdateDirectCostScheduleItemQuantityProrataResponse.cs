/*
 * Response built from a list of item DTOs and an undo operation id passed to its public
 * constructor. It also carries a map of items updated with warnings and the failed-item map. The
 * protected constructor creates it without those values.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule
{
    [ProtoBuf.ProtoContract]
    [DataContract(IsReference = true)]
    public class UpdateDirectCostScheduleItemQuantityProrataResponse :
        SaveWithIdsThatFailedResponseBase
    {

        #region Constructors

        protected UpdateDirectCostScheduleItemQuantityProrataResponse()
        {
        }

        /// <summary>
        /// Both values are fixed here. The argument list replaces the empty default set by the
        /// initializer, and a null argument leaves the property null.
        /// </summary>
        public UpdateDirectCostScheduleItemQuantityProrataResponse(
        List<DirectCostScheduleItemPreviousStateForQuantityProrataDto> originalCostScheduleItems, Guid undoableOperationId)
        {
            OriginalCostScheduleItems = originalCostScheduleItems;
            UndoableOperationId = undoableOperationId;
        }

        #endregion

        #region Properties

        [ProtoBuf.ProtoMember(1)]
        [DataMember]
        public List<DirectCostScheduleItemPreviousStateForQuantityProrataDto> OriginalCostScheduleItems { get; set; } =
            new List<DirectCostScheduleItemPreviousStateForQuantityProrataDto>();

        [ProtoBuf.ProtoMember(2)]
        [DataMember]
        public Dictionary<Guid, string[]> UpdatedItemsWithWarnings { get; set; } =
            new Dictionary<Guid, string[]>();

        /// <summary>
        /// Because the setter is private, within this class only the public constructor assigns
        /// this value; serializers still write it when reading a message.
        /// </summary>
        [ProtoBuf.ProtoMember(3)]
        [DataMember]
        public Guid UndoableOperationId { get; private set; }

        [ProtoBuf.ProtoMember(1000)]
        [DataMember]
        public override Dictionary<Guid, string[]> FailedUpdatedItems { get; set; }

        #endregion
    }
}
