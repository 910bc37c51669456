using System;
using System.Linq;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates;

/// <summary>
/// Makes the cost estimate open under the lock scope represent its item's total or its rate and
/// scales the lines' entered quantities by the parent item's quantity, so the item's total stays
/// the same: a total becomes a rate per unit of the item (divided), a rate becomes a total
/// (multiplied). Without a parent quantity the lines are left as they are. Returns what the
/// estimate represented before.
/// </summary>
public class CostEstimateRepresentsConverter : ICostEstimateRepresentsConverter
{
    private readonly IClientEventBroker _clientEventBroker;

    public CostEstimateRepresentsConverter(IClientEventBroker clientEventBroker)
    {
        _clientEventBroker = clientEventBroker;
    }

    public EstimateRepresents Convert(Guid lockScope, EstimateRepresents estimateRepresents)
    {
        var request = new CostEstimateForEstimateRepresentsChangeClientRequest(lockScope) { EstimateRepresents = estimateRepresents };
        _clientEventBroker.PublishClientRequest(request, true);

        var previous = request.CostEstimate?.EstimateRepresents ?? estimateRepresents;
        var parentQuantity = request.ParentScheduleItemQuantity;
        if (previous == estimateRepresents || parentQuantity.GetValueOrDefault() == 0)
        {
            return previous;
        }

        var linesRequest = new CostEstimateLinesClientRequest(lockScope);
        _clientEventBroker.PublishClientRequest(linesRequest, true);
        foreach (var line in (linesRequest.Items ?? Enumerable.Empty<CostEstimateLineViewModel>()).ToArray())
        {
            if (line.Quantity == null)
            {
                continue;
            }

            line.Quantity = estimateRepresents == EstimateRepresents.Rate
                ? line.Quantity / parentQuantity
                : line.Quantity * parentQuantity;
            line.NotifyOfPropertyChange(nameof(CostEstimateLineViewModel.Quantity));
        }

        return previous;
    }
}
