/*
 * A read-only view of the result of reinserting cost schedule items, pairing outcome lists with an
 * optional id for undoing the operation.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos;

namespace Calretec.ExpertEstimation.WebServices.CostSchedule
{
    public interface IReinsertCostScheduleItemResponse
    {
        List<ResponseMessage> ErrorMessages { get; }
        List<Guid> InsertedIds { get; }
        List<string> ReasonsWhyDeleteWasRejected { get; }
        /// <summary>
        /// Nullable, so a response may carry no undoable operation.
        /// </summary>
        Guid? UndoableOperationId { get; }
    }
}
