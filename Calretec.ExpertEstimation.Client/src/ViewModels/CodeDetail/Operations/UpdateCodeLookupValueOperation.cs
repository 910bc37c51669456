/*
 * Sends a batch of code lookup value changes through UpdateLookupValues, with locking, alerts and
 * undo trimming left to the base class. The step that reverses it comes from the injected Factory
 * with the two request lists swapped. Running that reversal builds, in turn, an operation that
 * sends the original values again, so undo and redo alternate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.WebServices.Code;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeDetail.Operations
{
	/// <summary>
	/// Reversible batch update of code lookup values; undo swaps the request and undo lists.
	/// </summary>
	public class UpdateCodeLookupValueOperation : UpdateCodeBaseOperations<UpdateCodeLookupValueRequestDto>
	{
		public delegate UpdateCodeLookupValueOperation Factory(Guid lockScope,
			IReadOnlyList<UpdateCodeLookupValueRequestDto> requests,
			IEnumerable<UpdateCodeLookupValueRequestDto> undoRequests);

		private readonly Factory _updateOperationFactory;

		public UpdateCodeLookupValueOperation(ILockManager lockManager,
			ICodeCommandService commandService,
			Factory updateOperationFactory,
			Guid lockScope,
			IReadOnlyList<UpdateCodeLookupValueRequestDto> requests,
			IEnumerable<UpdateCodeLookupValueRequestDto> undoRequests)
			: base(lockManager, lockScope, commandService, requests, undoRequests)
		{
			_updateOperationFactory = updateOperationFactory;
		}

		protected override ResponseBase GetUpdateResponse()
		{
			return CodeCommandService.UpdateLookupValues(new UpdateLookupValuesRequest
			{
				Requests = Requests.ToList()
			});
		}

		protected override IReversibleOperation GetUndoOperation()
		{
			// UndoRequests hold the earlier lookup values and are passed as the new requests;
			// Requests become the list that undoes the reversal.
			return _updateOperationFactory(LockScope, UndoRequests, Requests);
		}
	}
}
