/*
 * Tests converting a cost estimate from Production to Quantity mode and undoing it, using no
 * screen. A stub estimate answers the broker's requests for the lines and mode, and records the
 * mode the conversion sets. The convert and revert operation factories refer to each other, so
 * each operation can build its own reverse. The test runs the conversion, checks the line, then
 * runs the returned undo and checks that mode and line are back as before.
 */
using System;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.EstimateModeConversions;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Enums;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    public class CostEstimateModeConversionTests
    {
        /// <summary>
        /// Answers as the estimate screen does: its lines and mode, and takes the new mode.
        /// </summary>
        private sealed class Estimate : IHandle<CostEstimateLinesClientRequest>, IHandle<CostEstimateForModeChangeClientRequest>
        {
            public BindableCollectionEx<CostEstimateLineViewModel> Lines { get; } = new BindableCollectionEx<CostEstimateLineViewModel>(true);

            /// <summary>
            /// Starts in Production, the same mode the test's line is built with.
            /// </summary>
            public CostEstimateCalculationMode Mode { get; set; } = CostEstimateCalculationMode.Production;

            public void Handle(CostEstimateLinesClientRequest message)
            {
                // Hands over the test's own collection, so the conversion's changes show on the
                // line the test holds.
                message.Items = Lines;
                message.Mode = Mode;
                message.IsHandled = true;
            }

            public void Handle(CostEstimateForModeChangeClientRequest message)
            {
                // Keeps the requested mode so the test can check it after both the conversion and
                // its undo.
                Mode = message.Mode;
                message.IsHandled = true;
            }
        }

        [Fact]
        public void ConvertingToQuantityModeKeepsTheResourceQuantityAndItsUndoRestoresTheLine()
        {
            var broker = new ClientEventBroker(new IMessageInterceptor[0]);
            var estimate = new Estimate();
            broker.Subscribe(estimate);
            var lockScope = Guid.NewGuid();
            var line = new CostEstimateLineViewModel(lockScope,
                new CostEstimateLineDataModel(new CostEstimateLineDto { Id = Guid.NewGuid(), LineNumber = 1, Quantity = 100m, Production = 4m, Number = 2m }),
                CostEstimateCalculationMode.Production, false, false, null);
            estimate.Lines.Add(line);

            var converter = new CostEstimateModeConverter(broker);
            // Declared null first so the revert factory's lambda can capture it; the lambda reads
            // it only when called, which is after it is assigned below.
            ConvertEstimateModeOperation.Factory convert = null;
            RevertEstimateModeOperation.Factory revert = (scope, model) => new RevertEstimateModeOperation(broker, scope, converter, convert, model);
            convert = (scope, mode, factor) => new ConvertEstimateModeOperation(broker, scope, converter, revert, mode, factor);

            var undo = convert(lockScope, CostEstimateCalculationMode.Quantity, null).Execute().ReversibleOperation;

            // 100 / 4 * 2 = 50 as a plain quantity.
            Assert.Equal(CostEstimateCalculationMode.Quantity, estimate.Mode);
            Assert.Equal(50m, line.Quantity);
            // Quantity mode has no production rate, so it is cleared.
            Assert.Null(line.Production);

            undo.Execute();
            Assert.Equal(CostEstimateCalculationMode.Production, estimate.Mode);
            // The undo puts back all three original values, not just the quantity.
            Assert.Equal(new decimal?[] { 100m, 4m, 2m }, new[] { line.Quantity, line.Production, line.Number });
        }
    }
}
