/*
 * Moves codes to new parents through the code command service while holding locks on the moved
 * codes. On success it writes the parents the server reports as previous into the undo DTO. It
 * then returns a new operation of the same type with the request and undo DTOs swapped, so the
 * returned operation reverses this one. An empty mapping, a failed response or an empty undo
 * mapping returns Stop instead.
 */
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.WebServices.Code;
using Calretec.ExpertEstimation.WebServices.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeDetail.Operations
{
	public class UpdateCodeParentIdOperation : ReversibleCodeOperation
	{
		public delegate UpdateCodeParentIdOperation Factory(Guid lockScope, UpdateCodeParentsIdRequestDto request,
			UpdateCodeParentsIdRequestDto undoRequest, Guid? undoableOperationId);

		private readonly Factory _updateOperationFactory;

		private readonly UpdateCodeParentsIdRequestDto _requests;
		private readonly UpdateCodeParentsIdRequestDto _undoRequests;
		private readonly Guid? _undoableOperationId;

		public UpdateCodeParentIdOperation(ILockManager lockManager,
			ICodeCommandService commandService,
			Factory updateOperationFactory,
			Guid lockScope,
			UpdateCodeParentsIdRequestDto request,
			UpdateCodeParentsIdRequestDto undoRequest,
			Guid? undoableOperationId)
			: base(lockManager, lockScope, commandService)
		{
			_updateOperationFactory = updateOperationFactory;

			_requests = request;
			_undoRequests = undoRequest;
			_undoableOperationId = undoableOperationId;
		}

		/// <summary>
		/// The locked ids are the mapping's keys, meaning the codes being moved.
		/// </summary>
		protected override IReadOnlyCollection<Guid> IdsToLock => _requests.ParentMapping
			.Select(r => r.Key).ToArray();

		protected override IReversibleOperation ExecuteWithLocks()
		{
			if (!_requests.ParentMapping.Any())
			{
				// With nothing to move, no service call is made.
				return ReversibleOperationBase.Stop;
			}

			var updateResponse = CodeCommandService.UpdateParentIds(new UpdateParentIdsRequest
			{
				UpdateCodeParentIdRequest = _requests,
				UndoableOperationId = _undoableOperationId
			});

			if (!updateResponse.Success)
			{
				AlertUserOfErrors(updateResponse);
				return ReversibleOperationBase.Stop;
			}

			foreach (var requestUndo in updateResponse.PreviousParentIdMapping)
			{
				// This writes into the undo DTO given at construction, and the indexer overwrites
				// any entry already present for that code.
				_undoRequests.ParentMapping[requestUndo.Key] = requestUndo.Value;
			}

			if (!_undoRequests.ParentMapping.Any())
			{
				return ReversibleOperationBase.Stop;
			}

			// Swapping the two DTOs makes the undo step move codes back, and the response's
			// undoable-operation id is carried into that next operation.
			return _updateOperationFactory(LockScope, _undoRequests, _requests, updateResponse.UndoableOperationId);
		}
	}
}
