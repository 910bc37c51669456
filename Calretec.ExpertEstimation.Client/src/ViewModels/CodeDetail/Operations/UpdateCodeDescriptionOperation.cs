/*
 * Sends a batch of code description changes to the code command service. The base class handles
 * locking, error alerts and dropping undo entries for codes that failed. The undo step is a new
 * operation of the same kind built by the injected Factory, with the undo requests as its new
 * values and these requests as its undo list. Undoing that undo therefore sends the same
 * descriptions again.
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
	/// Reversible batch update of code descriptions; undo swaps the request and undo lists.
	/// </summary>
	public class UpdateCodeDescriptionOperation : UpdateCodeBaseOperations<UpdateCodeDescriptionRequestDto>
	{
		public delegate UpdateCodeDescriptionOperation Factory(Guid lockScope,
			IReadOnlyList<UpdateCodeDescriptionRequestDto> requests,
			IEnumerable<UpdateCodeDescriptionRequestDto> undoRequests);

		private readonly Factory _updateOperationFactory;

		public UpdateCodeDescriptionOperation(ILockManager lockManager,
			ICodeCommandService commandService,
			Factory updateOperationFactory,
			Guid lockScope,
			IReadOnlyList<UpdateCodeDescriptionRequestDto> requests,
			IEnumerable<UpdateCodeDescriptionRequestDto> undoRequests)
			: base(lockManager, lockScope, commandService, requests, undoRequests)
		{
			_updateOperationFactory = updateOperationFactory;
		}

		protected override ResponseBase GetUpdateResponse()
		{
			return CodeCommandService.UpdateDescriptions(new UpdateDescriptionsRequest
			{
				Requests = Requests.ToList()
			});
		}

		protected override IReversibleOperation GetUndoOperation()
		{
			// The arguments are swapped: the previous descriptions become the requests, and the
			// ones just sent become the undo requests.
			return _updateOperationFactory(LockScope, UndoRequests, Requests);
		}
	}
}
