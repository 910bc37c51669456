/*
 * Applies edits to the codes in a project's code sets: moving codes under new parents, changing
 * names, lookup values, descriptions, units and quantities, and clearing or restoring code
 * allocations. Each public method loads the project's CodeSets aggregate for writing through the
 * repository and the inherited UnitOfWork, then changes the codes in memory. Most rejected changes
 * are collected as ResponseMessage entries rather than thrown. Domain facts are raised so that
 * allocation and estimate data elsewhere can react. Clearing allocations first records a restore
 * step on the unit of work's undoable operation, which RestoreCodeAllocations or UpdateParentIds
 * can later undo through the operation manager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CodeAllocation;
using Calretec.ExpertEstimation.Domain.Facts.Codes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.UndoSteps.Codes;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using Calretec.ExpertEstimation.WebServices.Code;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
	/// <summary>
	/// The base class receives the unit of work in the constructor and exposes it as UnitOfWork,
	/// which every public method uses to load the aggregate and, for allocations, to record undo
	/// steps.
	/// </summary>
	public class CodeUpdateDomainService : DomainServiceThatWritesAggregates, ICodeUpdateDomainService
	{
		/// <summary>
		/// Public so callers can match the error text that UpdateParentIds returns when the
		/// requested code set id is not in the project.
		/// </summary>
		public const string ErrorCodeSetDoesNotExist = "Unable to move codes as the code set does not exist.";

		/// <summary>
		/// Collaborators are injected once and shared by all calls. Only UpdateParentIds uses the
		/// preprocessor and validator, and only the allocation methods use the allocation DTO
		/// service.
		/// </summary>
		private readonly ICodeSetRepository _codeSetRepository;
		private readonly ICodePreprocessorDomainService _codePreprocessor;
		private readonly ICodeValidatorDomainService _validator;
		private readonly IUndoableOperationManager _undoableOperationManager;
		private readonly ICodeAllocationDtoDomainService _codeAllocationDtoDomainService;

		public CodeUpdateDomainService(
			ICodeSetRepository codeSetRepository,
			ICodePreprocessorDomainService codePreprocessor,
			ICodeValidatorDomainService validator,
			IUndoableOperationManager undoableOperationManager,
			IUnitOfWork unitOfWork,
			ICodeAllocationDtoDomainService codeAllocationDtoDomainService)
			: base(unitOfWork)
		{
			_codeSetRepository = codeSetRepository;
			_codePreprocessor = codePreprocessor;
			_validator = validator;
			_undoableOperationManager = undoableOperationManager;
			_codeAllocationDtoDomainService = codeAllocationDtoDomainService;
		}

		/// <summary>
		/// Re-parents codes as one batch. If any validation message is produced, no code is moved.
		/// The response always carries the previous parent of each code in the request, plus any
		/// undoable operation id.
		/// </summary>
		public ParentIdUpdateResponse UpdateParentIds(
			Guid projectId,
			UpdateCodeParentsIdRequestDto request,
			Guid? undoableOperationId)
		{
			// Only this method checks its request for null. The list-based methods would fail on a
			// null list when they enumerate it.
			if (request == null)
			{
				throw new ArgumentNullException("request");
			}

			CodeSets codeSets = _codeSetRepository.GetForWrite(projectId, UnitOfWork);
			List<ResponseMessage> failedUpdates = new List<ResponseMessage>();
			List<KeyValuePair<ICode, Guid>> codeInfoToUpdate = new List<KeyValuePair<ICode, Guid>>();
			Guid codeSetId = request.CodeSetId;
			// SingleOrDefault throws if two code sets share the id, and returns null if none
			// match. Only the null case is reported as a message.
			var codeSetToUpdate = codeSets.Items.SingleOrDefault(i => i.Id == codeSetId);

			// With no code set, codeInfoToUpdate stays empty, so the previous-parent mapping is
			// empty and nothing is changed or raised.
			if (codeSetToUpdate == null)
			{
				failedUpdates.Add(new ResponseMessage
				{
					ErrorMessage = ErrorCodeSetDoesNotExist,
				});
			}
			else
			{
				var existingCodes = codeSetToUpdate.Items.ToList();
				// Each pair holds a code (Key) and its requested new parent id (Value). It is
				// built before validation because two validators need it.
				codeInfoToUpdate = _codePreprocessor.GetCodeUpdateInfo(request, existingCodes);
				// All four validators run and their messages accumulate, so one response can
				// report several different problems at once.
				failedUpdates.AddRange(_validator.ParentsExist(request, existingCodes));
				failedUpdates.AddRange(_validator.NoNamingConflict(_codePreprocessor.GetChildNames(request, existingCodes)));
				failedUpdates.AddRange(_validator.NoAssignmentToMisallocation(codeInfoToUpdate, existingCodes));
				failedUpdates.AddRange(_validator.NoReParentingMisallocationToRoot(codeInfoToUpdate));
			}

			// Captured before SetParentId runs below, so the ids are the parents as they were. The
			// mapping is returned even when validation fails.
			var previousParentIds = codeInfoToUpdate
				.Select(code => new KeyValuePair<Guid, Guid>(code.Key.Id, code.Key.ParentId)).ToList();
			// All-or-nothing: a single failure message skips every parent change and every fact.
			if (failedUpdates.None())
			{
				var allModifiedCodes = new HashSet<ICode>();
				foreach (var codeInfo in codeInfoToUpdate)
				{
					codeInfo.Key.SetParentId(codeInfo.Value);
					// Guid.Empty means the code moves to the root. There is no parent whose
					// allocations need clearing, so the loop skips ahead.
					if (codeInfo.Value == Guid.Empty)
					{
						continue;
					}

					// Single throws if the new parent id is absent from this code set or matches
					// more than one code.
					var newParent = codeSetToUpdate.Items.Single(c => c.Id == codeInfo.Value);
					// A parent that gains a child has its allocations cleared. It is recorded only
					// when ClearAllocations reports a change, and the HashSet keeps a parent once
					// even if, say, three codes move under it.
					if (newParent.ClearAllocations())
					{
						allModifiedCodes.Add(newParent);
					}
				}

				// The eight allocation facts below are raised only when some parent actually lost
				// allocations, and all of them carry the same array of cleared parents.
				if (allModifiedCodes.Any())
				{
					var allCodesUpdated = allModifiedCodes.ToArray();
					DomainFacts.Raise(
						new ResourceCodeAllocationUpdated(
							projectId,
							allCodesUpdated,
							codeSetToUpdate.Id));

					DomainFacts.Raise(
						new GroupResourceCostEstimateLineAllocationsUpdated(
							projectId,
							allCodesUpdated,
							codeSetId));

					DomainFacts.Raise(
						new DirectCostScheduleItemCodeAllocationsRemoved(
							projectId,
							allCodesUpdated,
							codeSetId));

					DomainFacts.Raise(
						new DirectScheduleCostEstimateLineAllocationsUpdated(
							projectId,
							allCodesUpdated,
							codeSetId));

					DomainFacts.Raise(
						new OverheadCostScheduleItemCodeAllocationsRemoved(
							projectId,
							allCodesUpdated,
							codeSetId));

					DomainFacts.Raise(
						new OverheadScheduleCostEstimateLineAllocationsUpdated(
							projectId,
							allCodesUpdated,
							codeSetId));

					DomainFacts.Raise(
						new MatrixTemplateCodeAllocationUpdated(
							projectId,
							allCodesUpdated,
							codeSetToUpdate.Id));

					DomainFacts.Raise(
						new MatrixTemplateCostEstimateLineAllocationsUpdated(
							projectId,
							allCodesUpdated,
							codeSetToUpdate.Id));
				}

				// Raise Fact:
				DomainFacts.Raise(
					new CodesUpdated(
						projectId,
						request.CodeSetId,
						codeInfoToUpdate.Select(i => i.Key).ToArray()));
			}

			// This earlier operation is undone after this method's own changes, and even when
			// validation failed. The result of Undo is not checked.
			if (undoableOperationId != null)
			{
				_undoableOperationManager.Undo(undoableOperationId.Value);
			}


			// An undo id is returned only when the current undoable operation recorded at least
			// one step; otherwise the value is a null Guid?.
			return new ParentIdUpdateResponse
			{
				ErrorMessages = failedUpdates.ToList(),
				PreviousParentIdMapping = previousParentIds,
				UndoableOperationId = UnitOfWork.UndoableOperation.HasSteps
					? UnitOfWork.UndoableOperation.Id
					: new Guid?()
			};
		}

		/// <summary>
		/// Each request is handled on its own, so valid renames are applied even when others in the
		/// list fail.
		/// </summary>
		public UpdateNamesResponse UpdateNames(
			Guid projectId,
			List<UpdateCodeNameRequestDto> requests)
		{
			CodeSets codeSets = _codeSetRepository.GetForWrite(projectId, UnitOfWork);
			List<ICode> updatedItems = new List<ICode>();
			List<ResponseMessage> failedUpdates = new List<ResponseMessage>();
			foreach (UpdateCodeNameRequestDto request in requests)
			{
				// updatedItems is shared across iterations, and UpdateName raises CodesUpdated
				// with the whole list each time. With requests A and B both succeeding, the first
				// fact carries A and the second carries A and B.
				UpdateName(projectId, codeSets, request, failedUpdates, updatedItems);
			}

			return new UpdateNamesResponse { ErrorMessages = failedUpdates.ToList(), };
		}

		/// <summary>
		/// Unlike the other list updates, this method raises one fact at the end rather than one
		/// per request.
		/// </summary>
		public UpdateLookupValuesResponse UpdateLookupValues(
			Guid projectId,
			IReadOnlyCollection<UpdateCodeLookupValueRequestDto> requests)
		{
			var codeSets = _codeSetRepository.GetForWrite(projectId, UnitOfWork);
			var updatedItems = new List<ICode>();
			var failedUpdates = new List<ResponseMessage>();
			foreach (var request in requests)
			{
				UpdateLookUpValue(projectId, codeSets, request, updatedItems, failedUpdates);
			}

			if (updatedItems.Any())
			{
				// requests.First() cannot fail here because updatedItems is non-empty only if at
				// least one request was processed. The fact uses the first request's code set id
				// for every updated code.
				DomainFacts.Raise(new CodeLookupValuesUpdated(projectId, requests.First().CodeSetId, updatedItems.ToArray()));
			}

			return new UpdateLookupValuesResponse { ErrorMessages = failedUpdates.ToList(), };
		}

		/// <summary>
		/// Follows the same per-request pattern as UpdateNames, including the cumulative
		/// updatedItems list passed to each fact.
		/// </summary>
		public UpdateDescriptionsResponse UpdateDescriptions(
			Guid projectId,
			List<UpdateCodeDescriptionRequestDto> requests)
		{
			CodeSets codeSets = _codeSetRepository.GetForWrite(projectId, UnitOfWork);
			List<ICode> updatedItems = new List<ICode>();
			List<ResponseMessage> failedUpdates = new List<ResponseMessage>();
			foreach (UpdateCodeDescriptionRequestDto request in requests)
			{
				UpdateDescription(projectId, codeSets, request, updatedItems, failedUpdates);
			}

			return new UpdateDescriptionsResponse { ErrorMessages = failedUpdates.ToList(), };
		}

		/// <summary>
		/// Follows the same per-request pattern. Failures for one unit do not stop the remaining
		/// requests.
		/// </summary>
		public UpdateUnitsResponse UpdateUnits(
			Guid projectId,
			List<UpdateCodeUnitRequestDto> requests)
		{
			CodeSets codeSets = _codeSetRepository.GetForWrite(projectId, UnitOfWork);
			List<ICode> updatedItems = new List<ICode>();
			List<ResponseMessage> failedUpdates = new List<ResponseMessage>();
			foreach (UpdateCodeUnitRequestDto request in requests)
			{
				UpdateUnit(projectId, codeSets, request, updatedItems, failedUpdates);
			}

			return new UpdateUnitsResponse { ErrorMessages = failedUpdates.ToList(), };
		}

		/// <summary>
		/// Follows the same per-request pattern. UpdateQuantity adds a found code to updatedItems
		/// whether or not its quantity changed.
		/// </summary>
		public UpdateQuantitiesResponse UpdateQuantities(
			Guid projectId,
			List<UpdateCodeQuantityRequestDto> requests)
		{
			CodeSets codeSets = _codeSetRepository.GetForWrite(projectId, UnitOfWork);
			List<ICode> updatedItems = new List<ICode>();
			List<ResponseMessage> failedUpdates = new List<ResponseMessage>();
			foreach (UpdateCodeQuantityRequestDto request in requests)
			{
				UpdateQuantity(projectId, codeSets, request, updatedItems, failedUpdates);
			}

			return new UpdateQuantitiesResponse { ErrorMessages = failedUpdates.ToList(), };
		}

		/// <summary>
		/// Clears all allocations of the listed codes in one code set and records what was removed
		/// so it can be undone. Ids that match no code in the set are ignored.
		/// </summary>
		public RemoveCodeAllocationsResponse RemoveCodeAllocations(
			Guid projectId,
			Guid codeSetId,
			List<Guid> codeIds)
		{
			CodeSets codeSets = _codeSetRepository.GetForWrite(projectId, UnitOfWork);
			// Single throws if the code set id is missing, unlike UpdateParentIds, which reports
			// that case as a message.
			ICode[] codesToRemove = codeSets.Items
				.Single(cs => cs.Id == codeSetId)
				.Items
				.Where(c => codeIds.Contains(c.Id))
				.ToArray();

			// Each allocation category is snapshotted before ClearAllocations runs below.
			// Snapshots taken after clearing would leave the restore step nothing to restore.
			ResourceCodeAllocationDto[] resourceAllocations = _codeAllocationDtoDomainService.GetResourceAllocations(codesToRemove);
			GroupResourceCostEstimateLineAllocationsForCodeDto[] groupResourceCostEstimateLineAllocations =
				_codeAllocationDtoDomainService.GetGroupResourceCostEstimateLineAllocations(codesToRemove);

			CodeDirectScheduleItemAllocationsDto[] directCostScheduleItemAllocations =
				_codeAllocationDtoDomainService.GetDirectCostScheduleItemAllocations(codesToRemove);

			OverheadCostScheduleItemAllocationsForCodeDto[] overheadCostScheduleItemAllocations =
				_codeAllocationDtoDomainService.GetOverheadCostScheduleItemAllocations(codesToRemove);

			DirectScheduleCostEstimateLineAllocationsForCodeDto[] directCostEstimateLineAllocations =
				_codeAllocationDtoDomainService.GetDirectScheduleCostEstimateLineAllocations(codesToRemove);

			ScheduleCostEstimateLineAllocationsForCodeDto[] overheadCostEstimateLineAllocations =
				_codeAllocationDtoDomainService.GetOverheadScheduleCostEstimateLineAllocations(codesToRemove);

			MatrixCodeAllocationsDto[] matrixTemplateAllocations =
				_codeAllocationDtoDomainService.GetMatrixCodeAllocations(codesToRemove);

			CostEstimateLineAllocationsForCodeDto[] matrixTemplateCostEstimateLineAllocations =
				_codeAllocationDtoDomainService.GetMatrixTemplateCostEstimateLineAllocations(codesToRemove);

			// Registers a RestoreCodeAllocationsStep on the current undoable operation, filled
			// with the snapshots, so RestoreCodeAllocations can later put them back.
			UnitOfWork.UndoableOperation.Include<RestoreCodeAllocationsStep>(step =>
			{
				step.ProjectId = projectId;
				step.CodeSetId = codeSetId;
				step.ResourceAllocations = resourceAllocations;
				step.GroupResourceCostEstimateLineAllocations = groupResourceCostEstimateLineAllocations;
				step.DirectCostScheduleItemAllocations = directCostScheduleItemAllocations;
				step.DirectCostEstimateLineAllocations = directCostEstimateLineAllocations;
				step.OverheadCostScheduleItemAllocations = overheadCostScheduleItemAllocations;
				step.OverheadCostEstimateLineAllocations = overheadCostEstimateLineAllocations;
				step.MatrixTemplateAllocations = matrixTemplateAllocations;
				step.MatrixTemplateCostEstimateLineAllocations = matrixTemplateCostEstimateLineAllocations;
			});

			codesToRemove.ForEach(code => code.ClearAllocations());

			// Each fact is raised only if its snapshot was non-empty. A category with no
			// allocations on these codes produces no notification.
			if (resourceAllocations.Any())
			{
				DomainFacts.Raise<ResourceCodeAllocationUpdated>(new ResourceCodeAllocationUpdated(projectId, codesToRemove, codeSetId));
			}

			if (groupResourceCostEstimateLineAllocations.Any())
			{
				DomainFacts.Raise<GroupResourceCostEstimateLineAllocationsUpdated>(
					new GroupResourceCostEstimateLineAllocationsUpdated(projectId, codesToRemove, codeSetId));
			}

			if (directCostScheduleItemAllocations.Any())
			{
				DomainFacts.Raise(
					new DirectCostScheduleItemCodeAllocationsRemoved(
						projectId,
						codesToRemove,
						codeSetId));
			}

			if (overheadCostScheduleItemAllocations.Any())
			{
				DomainFacts.Raise(
					new OverheadCostScheduleItemCodeAllocationsRemoved(
						projectId,
						codesToRemove,
						codeSetId));
			}

			if (directCostEstimateLineAllocations.Any())
			{
				DomainFacts.Raise(
					new DirectScheduleCostEstimateLineAllocationsUpdated(
						projectId,
						codesToRemove,
						codeSetId));
			}

			if (overheadCostEstimateLineAllocations.Any())
			{
				DomainFacts.Raise(
					new OverheadScheduleCostEstimateLineAllocationsUpdated(
						projectId,
						codesToRemove,
						codeSetId));
			}

			if (matrixTemplateAllocations.Any())
			{
				DomainFacts.Raise(
					new MatrixTemplateCodeAllocationUpdated(
						projectId,
						codesToRemove,
						codeSetId));
			}

			if (matrixTemplateCostEstimateLineAllocations.Any())
			{
				DomainFacts.Raise(
					new MatrixTemplateCostEstimateLineAllocationsUpdated(
						projectId,
						codesToRemove,
						codeSetId));
			}

			// Returns the undoable operation id without checking HasSteps, unlike UpdateParentIds.
			// The restore step registered above is part of that operation.
			return new RemoveCodeAllocationsResponse { UndoableOperationId = UnitOfWork.UndoableOperation.Id, };
		}

		/// <summary>
		/// Undo returns false when it cannot restore the operation. That case becomes a single
		/// error message, and success returns an empty list.
		/// </summary>
		public RestoreCodeAllocationsResponse RestoreCodeAllocations(Guid projectId, Guid undoableOperationId)
		{
			return new RestoreCodeAllocationsResponse
			{
				ErrorMessages =
					_undoableOperationManager.Undo(undoableOperationId)
						? new List<ResponseMessage>()
						: new List<ResponseMessage> { new ResponseMessage { ErrorMessage = "Error restoring Code Allocations." }, }
			};
		}


		/// <summary>
		/// Changes one description only when the code set and code exist and the text differs;
		/// ordinal string inequality also treats null and empty as different.
		/// </summary>
		private static void UpdateDescription(
			Guid projectId,
			CodeSets codeSets,
			UpdateCodeDescriptionRequestDto request,
			List<ICode> updatedItems,
			List<ResponseMessage> failedUpdates)
		{
			ICodeSet codeSet = codeSets.Items.SingleOrDefault(cs => cs.Id == request.CodeSetId);
			if (codeSet != null)
			{
				Guid codeId = request.Id;
				ICode code = codeSet.Items.SingleOrDefault(c => c.Id == codeId);
				if (code != null)
				{
					string newDescription = request.Description;
					if (code.Description != newDescription)
					{
						try
						{
							code.SetDescription(newDescription);
							updatedItems.Add(code);
						}
						catch (ValidationException ex)
						{
							failedUpdates.Add(new ResponseMessage { Id = code.Id, ErrorMessage = ex.Message });

							// Raise Fact - trigger preterm update & allocation updates:
							DomainFacts.Raise(
								new CodesUpdated(
									projectId,
									request.CodeSetId,
									new[] { code }));
						}
					}
				}
			}

			// Raise Fact - trigger preterm update & allocation updates:
			DomainFacts.Raise(
				new CodesUpdated(
					projectId,
					request.CodeSetId,
					updatedItems.ToArray()));
		}

		/// <summary>
		/// Renames one code after two local checks, then lets the code's own SetName validation
		/// have the final say.
		/// </summary>
		private static void UpdateName(
			Guid projectId,
			CodeSets codeSets,
			UpdateCodeNameRequestDto request,
			List<ResponseMessage> failedUpdates,
			List<ICode> updatedItems)
		{
			ICodeSet codeSet = codeSets.Items.SingleOrDefault(cs => cs.Id == request.CodeSetId);
			if (codeSet != null)
			{
				Guid codeId = request.Id;
				ICode code = codeSet.Items.SingleOrDefault(c => c.Id == codeId);
				if (code != null)
				{
					string newName = request.Name;
					if (code.Name != newName)
					{
						// Names must be unique among siblings, meaning codes with the same
						// ParentId. The code itself cannot match because its name differs from the
						// new one. For example, with siblings "Labour" and "Plant", renaming
						// "Plant" to "Labour" fails.
						if (codeSet.Items.Where(c => c.ParentId == code.ParentId).Any(i => i.Name == request.Name))
						{
							failedUpdates.Add(new ResponseMessage { Id = code.Id, ErrorMessage = "Code must have a unique name" });

							// Raise Fact - trigger preterm update & allocation updates:
							DomainFacts.Raise(
								new CodesUpdated(
									projectId,
									request.CodeSetId,
									new[] { code }));
						}
						else if (request.Name == "Misallocation" && code.ParentId == Guid.Empty)
						{
							failedUpdates.Add(new ResponseMessage { Id = code.Id, ErrorMessage = "Codes on the Root level cannot be rename to Misallocation" });

							DomainFacts.Raise(
								new CodesUpdated(
									projectId,
									request.CodeSetId,
									new[] { code }));
						}
						else
						{
							try
							{
								code.SetName(request.Name);
								updatedItems.Add(code);
							}
							catch (ValidationException ex)
							{
								failedUpdates.Add(new ResponseMessage { Id = code.Id, ErrorMessage = ex.Message });

								// Raise Fact - trigger preterm update & allocation updates:
								DomainFacts.Raise(
									new CodesUpdated(
										projectId,
										request.CodeSetId,
										new[] { code }));
							}
						}
					}
				}
			}

			// Raise Fact - trigger preterm update & allocation updates:
			DomainFacts.Raise(
				new CodesUpdated(
					projectId,
					request.CodeSetId,
					updatedItems.ToArray()));
		}

		/// <summary>
		/// Unlike its siblings, this method raises no facts. UpdateLookupValues raises one
		/// CodeLookupValuesUpdated after all requests instead.
		/// </summary>
		private static void UpdateLookUpValue(
			Guid projectId,
			CodeSets codeSets,
			UpdateCodeLookupValueRequestDto request,
			List<ICode> updatedItems,
			List<ResponseMessage> failedUpdates)
		{
			ICodeSet codeSet = codeSets.Items.SingleOrDefault(cs => cs.Id == request.CodeSetId);
			if (codeSet != null)
			{
				Guid codeId = request.Id;
				ICode code = codeSet.Items.SingleOrDefault(c => c.Id == codeId);
				if (code != null)
				{
					string newLookupValue = request.LookupValue;
					if (code.LookupValue != newLookupValue)
					{
						try
						{
							code.SetLookupValue(newLookupValue);
							updatedItems.Add(code);
						}
						catch (ValidationException ex)
						{
							failedUpdates.Add(new ResponseMessage { Id = code.Id, ErrorMessage = ex.Message });
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern as UpdateDescription: unit strings are compared ordinally, and a rejected
		/// unit raises a single-code fact before the closing batch fact.
		/// </summary>
		private static void UpdateUnit(
			Guid projectId,
			CodeSets codeSets,
			UpdateCodeUnitRequestDto request,
			List<ICode> updatedItems,
			List<ResponseMessage> failedUpdates)
		{
			ICodeSet codeSet = codeSets.Items.SingleOrDefault(cs => cs.Id == request.CodeSetId);
			if (codeSet != null)
			{
				Guid codeId = request.Id;
				ICode code = codeSet.Items.SingleOrDefault(c => c.Id == codeId);
				if (code != null)
				{
					string newUnit = request.Unit;
					if (code.Unit != newUnit)
					{
						try
						{
							code.SetUnit(newUnit);
							updatedItems.Add(code);
						}
						catch (ValidationException ex)
						{
							failedUpdates.Add(new ResponseMessage { Id = code.Id, ErrorMessage = ex.Message });

							// Raise Fact - trigger preterm update & allocation updates:
							DomainFacts.Raise(
								new CodesUpdated(projectId, request.CodeSetId, new[] { code }));
						}
					}
				}
			}

			// Raise Fact - trigger preterm update & allocation updates:
			DomainFacts.Raise(new CodesUpdated(projectId, request.CodeSetId, updatedItems.ToArray()));
		}

		/// <summary>
		/// Quantities are compared as decimals, so 2.0 and 2.00 count as equal and produce no
		/// SetQuantity call.
		/// </summary>
		private static void UpdateQuantity(
			Guid projectId,
			CodeSets codeSets,
			UpdateCodeQuantityRequestDto request,
			List<ICode> updatedItems,
			List<ResponseMessage> failedUpdates)
		{
			ICodeSet codeSet = codeSets.Items.SingleOrDefault(cs => cs.Id == request.CodeSetId);
			if (codeSet != null)
			{
				Guid codeId = request.Id;
				ICode code = codeSet.Items.SingleOrDefault(c => c.Id == codeId);
				if (code != null)
				{
					decimal newQuantity = request.Quantity;
					if (code.Quantity != newQuantity)
					{
						try
						{
							code.SetQuantity(newQuantity);
						}
						catch (ValidationException ex)
						{
							failedUpdates.Add(new ResponseMessage { Id = code.Id, ErrorMessage = ex.Message });

							// Raise Fact - trigger preterm update & allocation updates:
							DomainFacts.Raise(
								new CodesUpdated(projectId, request.CodeSetId, new[] { code }));
						}
					}
					// Added whenever the code exists, outside the change check, so the closing
					// fact includes it even when the quantity was equal or rejected.
					updatedItems.Add(code);
				}
			}

			// Raise Fact - trigger preterm update & allocation updates:
			DomainFacts.Raise(new CodesUpdated(projectId, request.CodeSetId, updatedItems.ToArray()));
		}
	}
}
