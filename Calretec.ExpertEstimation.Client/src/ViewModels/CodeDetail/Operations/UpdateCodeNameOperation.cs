/*
 * Sends a batch of code name changes through UpdateNames, while the base class locks the distinct
 * code ids, alerts on failures and drops undo entries for codes that failed. The reversing step is
 * built by the injected Factory with the request and undo lists swapped. Each run of that chain
 * therefore flips the names between the two lists.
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
	/// Reversible batch update of code names; undo swaps the request and undo lists.
	/// </summary>
	public class UpdateCodeNameOperation : UpdateCodeBaseOperations<UpdateCodeNameRequestDto>
	{
		public delegate UpdateCodeNameOperation Factory(Guid lockScope,
			IReadOnlyList<UpdateCodeNameRequestDto> requests,
			IEnumerable<UpdateCodeNameRequestDto> undoRequests);

		private readonly Factory _updateOperationFactory;

		public UpdateCodeNameOperation(ILockManager lockManager,
			ICodeCommandService commandService,
			Factory updateOperationFactory,
			Guid lockScope,
			IReadOnlyList<UpdateCodeNameRequestDto> requests,
			IEnumerable<UpdateCodeNameRequestDto> undoRequests)
			: base(lockManager, lockScope, commandService, requests, undoRequests)
		{
			_updateOperationFactory = updateOperationFactory;
		}

		protected override ResponseBase GetUpdateResponse()
		{
			return CodeCommandService.UpdateNames(new UpdateNamesRequest
			{
				Requests = Requests.ToList()
			});
		}

		protected override IReversibleOperation GetUndoOperation()
		{
			// Previous names go in as the requests and the names just sent as the undo requests.
			return _updateOperationFactory(LockScope, UndoRequests, Requests);
		}
	}
}
