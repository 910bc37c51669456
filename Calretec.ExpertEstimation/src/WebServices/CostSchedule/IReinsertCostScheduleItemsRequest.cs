/*
 * A settable request for reinserting items, generic over the per-item model, with formula models
 * carried alongside.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.WebServices.CostSchedule
{
    public interface IReinsertCostScheduleItemsRequest<TReinsertModel>
    {
        List<TReinsertModel> ReinsertRequests { get; set; }
        Guid? UndoableOperationId { get; set; }
        List<FormulaReinsertModel> FormulaReinsertModels { get; set; }
    }
}
