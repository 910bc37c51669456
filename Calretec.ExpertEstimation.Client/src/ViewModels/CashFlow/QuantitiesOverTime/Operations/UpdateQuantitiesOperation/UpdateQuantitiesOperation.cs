/*
 * Applies a batch of per-date quantity updates for several activities in one server call. On
 * success it builds its own reverse from the server's reply. Factory, declared at namespace level,
 * creates that reverse with the same lock scope, so undo and redo both go through this same type.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Dtos.Activities;
using Calretec.ExpertEstimation.WebServices.Cashflow;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.QuantitiesOverTime.Operations.UpdateQuantitiesOperation
{
    public delegate UpdateQuantitiesOperation Factory(Guid lockScope, UpdateQuantitiesRequestDtos[] updates);

    /// <summary>
    /// Sends quantities of activities on several dates to the server. The undo sets back the
    /// quantities the server reports it replaced.
    /// </summary>
    public class UpdateQuantitiesOperation : ReversibleOperationBase
    {
        private readonly ICashFlowCommandService _cashFlowCommandService;
        private readonly Factory _factory;
        private readonly UpdateQuantitiesRequestDtos[] _updates;

        public UpdateQuantitiesOperation(ICashFlowCommandService cashFlowCommandService, Factory factory, Guid lockScope,
            UpdateQuantitiesRequestDtos[] updates)
            : base(lockScope)
        {
            _cashFlowCommandService = cashFlowCommandService;
            _factory = factory;
            // A null batch becomes empty and is still sent, as an empty list.
            _updates = updates ?? Array.Empty<UpdateQuantitiesRequestDtos>();
        }

        public override ReversibleOperationResult OnExecute()
        {
            var response = _cashFlowCommandService.UpdateActivityQuantities(new UpdateActivityQuantitiesRequest
            {
                UpdateQuantitiesRequestDtos = _updates.ToList()
            });

            if (!response.Success)
            {
                // On failure the server's messages, one per line, become the result and no reverse
                // is built.
                return new ReversibleOperationResult(string.Join(Environment.NewLine, response.ErrorMessages.Select(m => m.ToString())));
            }

            // The reply's dtos carry the values the server replaced. Because the reverse does the
            // same thing when it runs, its own result restores this batch, so undo and redo keep
            // alternating.
            return new ReversibleOperationResult(_factory(LockScope, response.UpdateQuantitiesRequestDtos.ToArray()));
        }
    }
}
