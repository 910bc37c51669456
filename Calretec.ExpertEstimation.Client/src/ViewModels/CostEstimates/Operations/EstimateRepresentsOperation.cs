using System;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations
{
    /// <summary>
    /// Makes the estimate represent its item's total or its rate. The converter returns what the
    /// estimate represented before, and the undo step switches back to it.
    /// </summary>
    public class EstimateRepresentsOperation : CostEstimateReversibleOperation
    {
        public delegate EstimateRepresentsOperation Factory(Guid lockScope, EstimateRepresents estimateRepresents);

        private readonly ICostEstimateRepresentsConverter _converter;
        private readonly Factory _factory;
        private readonly EstimateRepresents _estimateRepresents;

        public EstimateRepresentsOperation(IClientEventBroker clientEventBroker, Guid lockScope,
            ICostEstimateRepresentsConverter converter, Factory factory, EstimateRepresents estimateRepresents)
            : base(clientEventBroker, lockScope)
        {
            _converter = converter;
            _factory = factory;
            _estimateRepresents = estimateRepresents;
        }

        public override ReversibleOperationResult OnExecute()
        {
            var previous = _converter.Convert(LockScope, _estimateRepresents);
            return new ReversibleOperationResult(_factory(LockScope, previous));
        }
    }
}
