/*
 * Removes all allocations of the given codes through the code command service and returns a
 * restore operation as its undo. The restore needs only the undoable operation id from the
 * server's response, so the client keeps no copy of what was removed. Empty input or a failed
 * request ends with Stop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.WebServices.Code;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeDetail.Operations
{
	/// <summary>
	/// Removes every allocation of the given codes. The server keeps what it removed under an
	/// undoable operation id; the undo restores them from it.
	/// </summary>
	public class RemoveCodeAllocationsOperation : ReversibleCodeOperation
	{
		/// <summary>
		/// Lets the container create the operation with its services filled in; the caller gives
		/// the scope, the code set and the codes.
		/// </summary>
		public delegate RemoveCodeAllocationsOperation Factory(Guid lockScope, Guid codeSetId, Guid[] codesToRemove);

		private readonly Guid _codeSetId;
		private readonly Guid[] _codesToRemove;

		public RemoveCodeAllocationsOperation(ILockManager lockManager,
			ICodeCommandService codeCommandService,
			Guid lockScope,
			Guid codeSetId,
			Guid[] codesToRemove)
			: base(lockManager, lockScope, codeCommandService)
		{
			_codeSetId = codeSetId;
			_codesToRemove = codesToRemove;
		}

		/// <summary>
		/// The codes whose allocations change are the ones locked for the request.
		/// </summary>
		protected override IReadOnlyCollection<Guid> IdsToLock => _codesToRemove;

		protected override IReversibleOperation ExecuteWithLocks()
		{
			if (!_codesToRemove.Any())
			{
				return Stop;
			}

			var response = CodeCommandService.RemoveCodeAllocations(new RemoveCodeAllocationsRequest
			{
				CodeSetId = _codeSetId,
				CodesToRemove = _codesToRemove.ToList()
			});

			if (!response.Success)
			{
				AlertUserOfErrors(response);
				return Stop;
			}

			// The restore is built directly rather than through a factory, and it carries the same
			// lock scope.
			return new RestoreCodeAllocationsOperation(CodeCommandService, LockScope, response.UndoableOperationId);
		}

		private sealed class RestoreCodeAllocationsOperation : ReversibleOperationBase
		{
			private readonly ICodeCommandService _codeCommandService;
			/// <summary>
			/// The key the server returned for the removed allocations; the restore sends only this
			/// key.
			/// </summary>
			private readonly Guid _undoableOperationId;

			public RestoreCodeAllocationsOperation(ICodeCommandService codeCommandService, Guid lockScope, Guid undoableOperationId) : base(lockScope)
			{
				_codeCommandService = codeCommandService;
				_undoableOperationId = undoableOperationId;
			}

			/// <summary>
			/// On failure, the server's error messages are joined one per line into the failed
			/// result.
			/// </summary>
			public override ReversibleOperationResult OnExecute()
			{
				var response = _codeCommandService.RestoreCodeAllocations(new RestoreCodeAllocations { UndoableOperationId = _undoableOperationId });

				// The restore cannot itself be undone: the server gives no new operation id.
				return response.Success
					? ReversibleOperationResult.Stop
					: new ReversibleOperationResult(string.Join("\n", response.ErrorMessages.Select(m => m.ErrorMessage)));
			}
		}
	}
}
