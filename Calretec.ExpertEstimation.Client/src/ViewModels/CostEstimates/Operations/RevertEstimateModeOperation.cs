/*
 * Reverts a previous estimate-mode conversion described by a conversion model and returns, as its
 * inverse, an operation that repeats the conversion. Listeners in the lock scope are told of the
 * mode change first, with the mode being returned to, and only then does the converter restore the
 * estimate. A missing conversion model makes the operation a no-op without an inverse.
 */
using System;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.EstimateModeConversions;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations
{
    /// <summary>
    /// Undoes a change of estimate mode: the estimate goes back to the previous mode with the
    /// lines' old values. Its own undo converts again.
    /// </summary>
    public class RevertEstimateModeOperation : CostEstimateReversibleOperation
    {
        /// <summary>
        /// The factory lets callers create this operation with only a scope and a model.
        /// </summary>
        public delegate RevertEstimateModeOperation Factory(Guid lockScope, CostEstimateModeConversionModel conversionModel);

        private readonly ICostEstimateModeConverter _costEstimateModeConverter;
        private readonly ConvertEstimateModeOperation.Factory _convertOperationFactory;
        private readonly CostEstimateModeConversionModel _conversionModel;

        public RevertEstimateModeOperation(IClientEventBroker clientEventBroker, Guid lockScope,
            ICostEstimateModeConverter costEstimateModeConverter,
            ConvertEstimateModeOperation.Factory convertOperationFactory,
            CostEstimateModeConversionModel conversionModel) : base(clientEventBroker, lockScope)
        {
            _costEstimateModeConverter = costEstimateModeConverter;
            _convertOperationFactory = convertOperationFactory;
            _conversionModel = conversionModel;
        }

        public override ReversibleOperationResult OnExecute()
        {
            // Without a conversion there is nothing to revert.
            if (_conversionModel == null)
            {
                // The cast picks the result constructor that takes an operation, giving a result
                // with no inverse.
                return new ReversibleOperationResult((IReversibleOperation)null);
            }

            // The changing message goes out before Revert runs, carrying PreviousMode because that
            // is the mode the estimate ends up in.
            ClientEventBroker.PublishClientMessage(new CostEstimateModeChangingClientMessage(LockScope, _conversionModel.PreviousMode));
            _costEstimateModeConverter.Revert(LockScope, _conversionModel);

            // Redo converts again with the model's Mode and ConversionFactor, the same inputs as
            // the conversion being undone.
            return new ReversibleOperationResult(
                _convertOperationFactory(LockScope, _conversionModel.Mode, _conversionModel.ConversionFactor));
        }
    }
}
