/*
 * Updates code units as a reversible operation on top of UpdateCodeBaseOperations. The class
 * provides the service call that sends the unit requests and a factory for the undo step. The undo
 * step is the same operation type with its requests and undo requests swapped, so each undo
 * produces its own redo.
 */
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.WebServices.Code;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Shared;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeDetail.Operations
{
	public class UpdateCodeUnitOperation : UpdateCodeBaseOperations<UpdateCodeUnitRequestDto>
	{
		public delegate UpdateCodeUnitOperation Factory(Guid lockScope,
			IReadOnlyList<UpdateCodeUnitRequestDto> requests,
			IEnumerable<UpdateCodeUnitRequestDto> undoRequests);

		private readonly Factory _updateOperationFactory;

		public UpdateCodeUnitOperation(ILockManager lockManager,
			ICodeCommandService commandService,
			Factory updateOperationFactory,
			Guid lockScope, IReadOnlyList<UpdateCodeUnitRequestDto> requests, 
			IEnumerable<UpdateCodeUnitRequestDto> undoRequests)
			: base(lockManager, lockScope, commandService, requests, undoRequests)
		{
			_updateOperationFactory = updateOperationFactory;
		}

		protected override ResponseBase GetUpdateResponse()
		{
			// The requests are copied into a list for the units request.
			return CodeCommandService.UpdateUnits(new UpdateUnitsRequest
			{
				Requests = Requests.ToList()
			});
		}

		protected override IReversibleOperation GetUndoOperation()
		{
			// Swapping the two lists turns this update into its own reverse.
			return _updateOperationFactory(LockScope, UndoRequests, Requests);
		}
	}
}
