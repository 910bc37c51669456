/*
 * Decides whether a cost schedule item may take part in a subcontractor comparison. The checks run
 * in order, and the first one that fails returns false. They reject a locked schedule, an unquoted
 * item in a read-only state, a resource-backed item, text-only or formula mode, a zero or missing
 * quantity, and a matrix item. An item already in a comparison passes only when comparisonId names
 * that same comparison.
 */
using System;
using Calretec.ExpertEstimation.Client.HelperServices.CostEstimates;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.HelperServices.SubcontractorComparison;

public class SubcontractorComparisonHelperService : ISubcontractorComparisonHelperService
{
    private readonly ISubcontractorComparisonProvider _subcontractorComparisonProvider;
    private readonly ICostEstimateClientHelperService _costEstimateClientHelperService;

    public SubcontractorComparisonHelperService(
        ISubcontractorComparisonProvider subcontractorComparisonProvider,
        ICostEstimateClientHelperService costEstimateClientHelperService)
    {
        _subcontractorComparisonProvider = subcontractorComparisonProvider;
        _costEstimateClientHelperService = costEstimateClientHelperService;
    }

    public bool IsItemEligibleForSubcontractorComparison(Guid? comparisonId, bool isLocked, CostScheduleItemDataModel model)
    {
        if (isLocked) return false;

        // Quoted items skip the read-only state check, so they stay eligible in states that would
        // otherwise block them.
        if (!model.IsQuoted && _costEstimateClientHelperService.IsReadOnlyForState(model.ItemState)) return false;

        if (model.ResourceId.HasValue) return false;

        if (model.Mode == CostScheduleItemMode.TextOnly) return false;

        if (model.Quantity.GetValueOrDefault(decimal.Zero) == decimal.Zero) return false;

        if (model.Mode == CostScheduleItemMode.Formula) return false;

        if (model.Mode == CostScheduleItemMode.Formula && model.IsSummationFormula) return false;

        if (model is IHaveAMatrixIdentifier { MatrixItemIdentifier: not null }) return false;

        var hasComparison = _subcontractorComparisonProvider.TryGetComparisonByScheduleItemId(model.Id, out var comparisonDataModel);
        // An item already in a comparison needs a comparison id. Without one, the item cannot be
        // claimed by a new comparison.
        if (hasComparison && !comparisonId.HasValue) return false;

        if (hasComparison && comparisonId!.Value != comparisonDataModel!.Id) return false;

        return true;
    }
}
