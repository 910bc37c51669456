/*
 * Switches the cost estimate to another calculation mode and returns an undo step for the switch.
 * OnExecute first broadcasts the target mode for this lock scope on the event broker. It then lets
 * the mode converter do the conversion, using the target mode and the optional conversion factor.
 * The model the converter returns goes to a revert operation, which becomes the reversible result.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.EstimateModeConversions;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations
{
    public class ConvertEstimateModeOperation : CostEstimateReversibleOperation
    {
        public delegate ConvertEstimateModeOperation Factory(Guid lockScope, CostEstimateCalculationMode changeToMode,
            decimal? conversionFactor);

        private readonly CostEstimateCalculationMode _changeToMode;
        private readonly decimal? _conversionFactor;
        private readonly ICostEstimateModeConverter _costEstimateCalculationModeConverter;
        private readonly RevertEstimateModeOperation.Factory _revertModeOperationFactory;

        public ConvertEstimateModeOperation(IClientEventBroker clientEventBroker, Guid lockScope,
            ICostEstimateModeConverter costEstimateCalculationModeConverter,
            RevertEstimateModeOperation.Factory revertModeOperationFactory,
            CostEstimateCalculationMode changeToMode, decimal? conversionFactor) : base(clientEventBroker, lockScope)
        {
            _costEstimateCalculationModeConverter = costEstimateCalculationModeConverter;
            _revertModeOperationFactory = revertModeOperationFactory;
            _changeToMode = changeToMode;
            _conversionFactor = conversionFactor;
        }

        public override ReversibleOperationResult OnExecute()
        {
            // The message goes out before the converter runs, so any handlers have been told of
            // the target mode before conversion starts.
            ClientEventBroker.PublishClientMessage(
                new CostEstimateModeChangingClientMessage(LockScope,
                    _changeToMode));
            var costEstimateModeConversionModel =
                _costEstimateCalculationModeConverter.Convert(LockScope, _changeToMode, _conversionFactor);

            // Apart from the lock scope, the revert operation receives only the model returned by
            // the converter, so undo depends entirely on what that model holds.
            return new ReversibleOperationResult(
                _revertModeOperationFactory(LockScope, costEstimateModeConversionModel));
        }
    }
}
