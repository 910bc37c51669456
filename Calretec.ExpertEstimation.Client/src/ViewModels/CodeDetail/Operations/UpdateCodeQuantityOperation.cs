/*
 * Updates code quantities as a reversible operation built on UpdateCodeBaseOperations. The class
 * supplies two pieces to the base: the service call that sends the quantity requests, and the
 * factory for the undo step. The undo step is an operation of the same type with the requests and
 * undo requests swapped, so undo and redo keep alternating between the two lists.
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
	public class UpdateCodeQuantityOperation : UpdateCodeBaseOperations<UpdateCodeQuantityRequestDto>
	{
		public delegate UpdateCodeQuantityOperation Factory(Guid lockScope,
			IReadOnlyList<UpdateCodeQuantityRequestDto> requests,
			IEnumerable<UpdateCodeQuantityRequestDto> undoRequests);

		private readonly Factory _updateOperationFactory;

		public UpdateCodeQuantityOperation(ILockManager lockManager,
			ICodeCommandService commandService,
			Factory updateOperationFactory,
			Guid lockScope,
			IReadOnlyList<UpdateCodeQuantityRequestDto> requests,
			IEnumerable<UpdateCodeQuantityRequestDto> undoRequests)
			: base(lockManager, lockScope, commandService, requests, undoRequests)
		{
			_updateOperationFactory = updateOperationFactory;
		}

		protected override ResponseBase GetUpdateResponse()
		{
			// The requests are copied into a list for the service request object.
			return CodeCommandService.UpdateQuantities(new UpdateQuantityRequest
			{
				Requests = Requests.ToList()
			});
		}

		protected override IReversibleOperation GetUndoOperation()
		{
			// The undo requests become the forward requests, and the current requests become the
			// new undo list.
			return _updateOperationFactory(LockScope, UndoRequests, Requests);
		}
	}
}
