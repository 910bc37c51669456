/*
 * Applies quantity updates for activities on single dates in one server call and returns the
 * operation that reverses it. The nested Factory builds the reverse with the old and new arrays
 * swapped, so running the reverse yields an operation that reapplies the original updates.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Dtos.Activities;
using Calretec.ExpertEstimation.WebServices.Cashflow;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.QuantitiesOverTime.Operations
{
    /// <summary>
    /// Sends quantities of activities on dates to the server. The undo sets the old quantities: the
    /// ones given, or, where none were given, the ones the server reports it replaced.
    /// </summary>
    public class UpdateQuantityOperation : ReversibleOperationBase
    {
        private readonly ICashFlowCommandService _cashFlowCommandService;
        private readonly Factory _factory;
        private readonly UpdateQuantityRequestDto[] _updates;
        private readonly UpdateQuantityRequestDto[] _oldQuantities;

        public UpdateQuantityOperation(ICashFlowCommandService cashFlowCommandService, Factory factory, Guid lockScope,
            UpdateQuantityRequestDto[] updates, UpdateQuantityRequestDto[] oldQuantities)
            : base(lockScope)
        {
            _cashFlowCommandService = cashFlowCommandService;
            _factory = factory;
            _updates = updates ?? Array.Empty<UpdateQuantityRequestDto>();
            // Null arrays become empty; an empty old-quantities array means the server's reply
            // decides the undo values.
            _oldQuantities = oldQuantities ?? Array.Empty<UpdateQuantityRequestDto>();
        }

        public override ReversibleOperationResult OnExecute()
        {
            var response = _cashFlowCommandService.UpdateActivityQuantity(new UpdateActivityQuantityRequest
            {
                UpdateQuantityRequestDtos = _updates.ToList()
            });

            if (!response.Success)
            {
                return new ReversibleOperationResult(string.Join(Environment.NewLine, response.ErrorMessages.Select(m => m.ToString())));
            }

            // Caller-given old quantities are used only when there is at least one and none is
            // null; otherwise the server's report is used. For example, one null entry among three
            // discards all three.
            var undos = _oldQuantities.Length > 0 && _oldQuantities.All(q => q != null)
                ? _oldQuantities
                : response.UpdateQuantityRequestDtos.ToArray();

            // The arrays swap roles: the undo applies undos and keeps _updates as its own old
            // quantities, so its reverse is exactly this update again.
            return new ReversibleOperationResult(_factory(LockScope, undos, _updates));
        }

        public delegate UpdateQuantityOperation Factory(Guid lockScope, UpdateQuantityRequestDto[] updates, UpdateQuantityRequestDto[] oldQuantities);
    }
}
