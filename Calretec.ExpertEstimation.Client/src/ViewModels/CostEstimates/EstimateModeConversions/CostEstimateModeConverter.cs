using System;
using System.Linq;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.EstimateModeConversions
{
    /// <summary>
    /// Converts the lines of the cost estimate open under the lock scope to another calculation
    /// mode so each line keeps its resource quantity (quantity / production * number), then gives
    /// the estimate the new mode. Lines converted into production mode take the conversion factor
    /// (1 when none is given) as their production. The returned model keeps the lines' values from
    /// before, so Revert puts them and the mode back.
    /// </summary>
    public class CostEstimateModeConverter : ICostEstimateModeConverter
    {
        private readonly IClientEventBroker _clientEventBroker;

        public CostEstimateModeConverter(IClientEventBroker clientEventBroker)
        {
            _clientEventBroker = clientEventBroker;
        }

        public CostEstimateModeConversionModel? Convert(Guid lockScope, CostEstimateCalculationMode mode, decimal? conversionFactor)
        {
            var request = new CostEstimateLinesClientRequest(lockScope);
            _clientEventBroker.PublishClientRequest(request, true);
            if (request.Items == null || request.Mode == mode || mode == CostEstimateCalculationMode.Mixed)
            {
                return null;
            }

            var model = new CostEstimateModeConversionModel(request.Mode, mode, conversionFactor);
            foreach (var line in request.Items.ToArray())
            {
                model.PreviousLineValues[line.Id] = new CostEstimateLineModeValues(line.Quantity, line.Production, line.Number, line.Formula);
                if (line.Quantity == null)
                {
                    continue;
                }

                var resourceQuantity = ResourceQuantity(request.Mode, line.Quantity, line.Production, line.Number);
                switch (mode)
                {
                    case CostEstimateCalculationMode.Quantity:
                        Apply(line, resourceQuantity, null, null);
                        break;
                    case CostEstimateCalculationMode.Production:
                        var production = conversionFactor.GetValueOrDefault() == 0 ? 1m : conversionFactor.Value;
                        Apply(line, resourceQuantity * production, production, 1m);
                        break;
                    case CostEstimateCalculationMode.Time:
                        // Time mode reads production as 1: quantity times number.
                        Apply(line, resourceQuantity, null, 1m);
                        break;
                }
            }

            ApplyMode(lockScope, mode);
            return model;
        }

        public CostEstimateModeConversionModel? Revert(Guid lockScope, CostEstimateModeConversionModel model)
        {
            if (model == null)
            {
                return null;
            }

            var request = new CostEstimateLinesClientRequest(lockScope);
            _clientEventBroker.PublishClientRequest(request, true);
            if (request.Items == null)
            {
                return null;
            }

            var reverted = new CostEstimateModeConversionModel(request.Mode, model.PreviousMode, model.ConversionFactor);
            foreach (var line in request.Items.ToArray())
            {
                if (!model.PreviousLineValues.TryGetValue(line.Id, out var values))
                {
                    continue;
                }

                reverted.PreviousLineValues[line.Id] = new CostEstimateLineModeValues(line.Quantity, line.Production, line.Number, line.Formula);
                Apply(line, values.Quantity, values.Production, values.Number);
                if (line.Formula != values.Formula)
                {
                    line.Formula = values.Formula;
                    line.AssignFormula();
                }
            }

            ApplyMode(lockScope, model.PreviousMode);
            return reverted;
        }

        /// <summary>
        /// The resource quantity the entered values give in a mode, as the line calculator works
        /// it out (quantity mode reads production and number as 1, time mode production as 1).
        /// </summary>
        public static decimal? ResourceQuantity(CostEstimateCalculationMode mode, decimal? quantity, decimal? production, decimal? number)
        {
            switch (mode)
            {
                case CostEstimateCalculationMode.Quantity:
                    return quantity;
                case CostEstimateCalculationMode.Time:
                    return quantity * number;
                default:
                    return production.GetValueOrDefault() == 0 ? 0 : quantity / production * number;
            }
        }

        private static void Apply(CostEstimateLineViewModel line, decimal? quantity, decimal? production, decimal? number)
        {
            line.Quantity = quantity;
            line.Production = production;
            line.Number = number;
            line.NotifyOfPropertyChange(nameof(CostEstimateLineViewModel.Quantity));
            line.NotifyOfPropertyChange(nameof(CostEstimateLineViewModel.Production));
            line.NotifyOfPropertyChange(nameof(CostEstimateLineViewModel.Number));
        }

        private void ApplyMode(Guid lockScope, CostEstimateCalculationMode mode)
        {
            _clientEventBroker.PublishClientRequest(new CostEstimateForModeChangeClientRequest(lockScope) { Mode = mode }, true);
        }
    }
}
