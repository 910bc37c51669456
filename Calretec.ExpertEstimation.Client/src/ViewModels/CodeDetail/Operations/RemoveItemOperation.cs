/*
 * Removes a list of codes from one code set through the code command service while those codes are
 * locked, and returns the step that undoes it. A successful removal yields a
 * ReinsertCodesOperation that holds the models and undoable operation id the server sent back.
 * Running that step puts the codes back and uses the injected Factory to build a new
 * RemoveItemOperation for the reinserted ids, so undo and redo keep alternating. An empty id list
 * or a refused removal ends the chain with Stop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.WebServices.Code;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeDetail.Operations
{
	/// <summary>
	/// Removes codes from a code set. Its undo re-inserts the codes the server returned, and undoing
	/// that removes them again.
	/// </summary>
	public class RemoveItemOperation : ReversibleCodeOperation
	{
		/// <summary>
		/// Used by ReinsertCodesOperation to build the removal that undoes a reinsert, with the
		/// same lock scope and code set and the ids the server reported.
		/// </summary>
		public delegate RemoveItemOperation Factory(Guid lockScope, List<Guid> codeIds, Guid codeSetId);

		private readonly Factory _factory;
		private readonly List<Guid> _codeIds;
		private readonly Guid _codeSetId;

		public RemoveItemOperation(ILockManager lockManager,
			ICodeCommandService codeCommandService,
			Factory factory,
			Guid lockScope,
			List<Guid> codeIds,
			Guid codeSetId)
			: base(lockManager, lockScope, codeCommandService)
		{
			_factory = factory;
			_codeIds = codeIds;
			_codeSetId = codeSetId;
		}

		protected override IReadOnlyCollection<Guid> IdsToLock => _codeIds;

		protected override IReversibleOperation ExecuteWithLocks()
		{
			// With nothing to remove, no server call is made and no undo step is offered.
			if (!_codeIds.Any())
			{
				return Stop;
			}

			// ToList sends a copy, so the request does not share the list this operation keeps for
			// its locks.
			var response = CodeCommandService.RemoveCodes(new RemoveCodesRequest
			{
				CodeSetId = _codeSetId,
				CodesToRemove = _codeIds.ToList()
			});

			if (!response.Success)
			{
				// All rejection reasons go into one alert, one reason per line.
				Alert.OfError("Remove Code", string.Join("\n", response.ReasonsWhyDeleteWasRejected));
				return Stop;
			}

			// The server's ReInsertModels and UndoableOperationId are carried unchanged into the
			// undo step, which sends them back in its ReinsertCodesRequest.
			return new ReinsertCodesOperation(CodeCommandService, _factory, LockScope, _codeSetId, response.ReInsertModels, response.UndoableOperationId);
		}

		/// <summary>
		/// Puts removed codes back; the new code ids are not locked because they do not exist yet.
		/// </summary>
		private sealed class ReinsertCodesOperation : ReversibleOperationBase
		{
			private readonly ICodeCommandService _codeCommandService;
			private readonly Factory _removeFactory;
			private readonly Guid _codeSetId;
			private readonly List<CodeDto> _codes;
			private readonly Guid? _undoableOperationId;

			public ReinsertCodesOperation(ICodeCommandService codeCommandService, Factory removeFactory, Guid lockScope, Guid codeSetId,
				List<CodeDto> codes, Guid? undoableOperationId) : base(lockScope)
			{
				_codeCommandService = codeCommandService;
				_removeFactory = removeFactory;
				_codeSetId = codeSetId;
				_codes = codes;
				_undoableOperationId = undoableOperationId;
			}

			public override ReversibleOperationResult OnExecute()
			{
				var response = _codeCommandService.ReInsertCodes(new ReinsertCodesRequest
				{
					CodeSetId = _codeSetId,
					CodesToInsert = _codes,
					UndoableOperationId = _undoableOperationId
				});

				if (!response.Success)
				{
					// A failed reinsert yields a result made of the joined error messages instead
					// of a follow-up operation.
					return new ReversibleOperationResult(string.Join("\n", response.ErrorMessages.Select(m => m.ErrorMessage)));
				}

				// If the server reports no reinserted ids, the ids of the models sent are used
				// instead. For example, sending models A and B and getting an empty list back
				// makes the next removal target A and B.
				var reinsertedIds = response.ReinsertedCodeIds.Any() ? response.ReinsertedCodeIds : _codes.Select(c => c.Id).ToList();
				return new ReversibleOperationResult(_removeFactory(LockScope, reinsertedIds, _codeSetId));
			}
		}
	}
}
