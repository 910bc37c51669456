using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.CostEstimateLineEscalationValue;

/// <summary>
/// Calculates the escalation value for a given cost estimate line based on the resource usage and markup.
/// </summary>
/// <remarks>
/// This class is responsible for determining the escalation value for a cost estimate line by considering
/// the resource usage, resource escalation value, cost estimate resource quantity, and markup.
/// It uses the provided context to retrieve the necessary calculation parameters and then calculates
/// the escalation value using the formula: totalResourceEscalationValue * ((costEstimateResourceQuantity + markupQty) / totalResourceUsage).
/// </remarks>
public class CostEstimateLineEscalationValueCalculator : ICostEstimateLineEscalationValueCalculator
{
    /// <summary>
    /// Calculates the escalation value for a given cost estimate line based on the resource usage and markup.
    /// </summary>
    /// <param name="itemContext">The calculation context containing resource usage and escalation value information.</param>
    /// <param name="celContext">The cost estimate line context containing resource and markup information.</param>
    /// <param name="costEstimateResourceQuantity">The quantity of resources allocated to the cost estimate line.</param>
    public void Calculate(ICodeSetScheduleItemCalculatorContext itemContext, ICodeSetCostEstimateLineCalculatorContext celContext, decimal costEstimateResourceQuantity)
    {
        // Both totals are looked up by the line's resource id. The line's share is therefore
        // measured against everything the schedule item uses of that same resource.
        var totalResourceEscalationValue = itemContext.ScheduleItemCalculationModel.GetResourceEscalationValue(celContext.Resource.Id);
        var totalResourceUsage = itemContext.ScheduleItemCalculationModel.ResourceUsage.GetResourceQuantityForResourceId(celContext.Resource.Id);

        //Note, as at this stage of the log, we actually filter out Markups with Zero qty's so the Markup Qty will potentially be 0 even when there is actually a Markup.
        var markups = celContext.Markups;
        // A missing markup dictionary counts as no markup. A resource with no entry presumably
        // gets the default of 0, so the line falls back to its own quantity alone.
        var markupQty = markups == null ? 0 : markups.GetValueOrDefault(celContext.Resource.Id);

        // The line's share is its own quantity plus markup over the resource's total usage,
        // applied to the resource's total escalation. For example, total escalation 1000, total
        // usage 50, line quantity 8 and markup 2 give 1000 * (10 / 50) = 200.
        var lineEscalationValue = CalculateLineEscalationValue(totalResourceUsage, totalResourceEscalationValue, costEstimateResourceQuantity, markupQty);
        // The result is stored on the line context rather than returned. Callers read it back from
        // that context.
        celContext.SetLineEscalationValue(lineEscalationValue);
    }

    /// <summary>
    /// Calculates the escalation value for a given cost estimate line based on the resource usage and markup.
    /// </summary>
    /// <remarks>
    /// This method calculates the escalation value by determining the proportion of the total resource usage that is allocated to the cost estimate line,
    /// considering the markup and resource escalation value.
    /// </remarks>
    /// <param name="totalResourceUsage">The total quantity of resources used.</param>
    /// <param name="totalResourceEscalationValue">The total escalation value of the resources.</param>
    /// <param name="costEstimateResourceQuantity">The quantity of resources allocated to the cost estimate line.</param>
    /// <param name="markupQty">The quantity of markups applied to the resources.</param>
    /// <returns>The escalation value for the cost estimate line.</returns>
    private decimal CalculateLineEscalationValue(decimal totalResourceUsage, decimal totalResourceEscalationValue, decimal costEstimateResourceQuantity, decimal markupQty)
        => totalResourceUsage.IsZero()
            ? 0
            : totalResourceEscalationValue * ((costEstimateResourceQuantity + markupQty) / totalResourceUsage);
}
