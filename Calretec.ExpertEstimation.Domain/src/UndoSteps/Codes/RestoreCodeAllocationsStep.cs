/*
 * An undo step that puts recorded code allocations back onto the codes of one code set in a
 * project. Execute loads the project's code sets for writing through the unit of work, finds the
 * set by CodeSetId and indexes its codes by id. It then runs one restore method for each
 * allocation array that is not null. Each method adds the recorded allocations to the matching
 * live code objects and skips entries whose code is gone. In six of the eight categories it also
 * skips targets another code already holds. Any skip clears a shared success flag, and each method
 * then raises one domain fact listing the codes it visited.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CodeAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CodeAllocation;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.UndoSteps.Codes
{
	/// <summary>
	/// Holds the data to replay as public properties, which must be set before Execute runs; the
	/// base class supplies UnitOfWork.
	/// </summary>
	public class RestoreCodeAllocationsStep : UndoableOperationStep
	{
		/// <summary>
		/// Used to load the code sets for writing, so changes made to the returned codes go through
		/// the same unit of work.
		/// </summary>
		private readonly ICodeSetRepository _codeSetRepository;

		public RestoreCodeAllocationsStep(IUnitOfWork unitOfWork, ICodeSetRepository codeSetRepository)
			: base(unitOfWork)
		{
			_codeSetRepository = codeSetRepository;
		}

		/// <summary>
		/// ProjectId selects which code sets load and is also passed into every raised fact;
		/// CodeSetId picks one set among them.
		/// </summary>
		public Guid ProjectId { get; set; }
		public Guid CodeSetId { get; set; }

		/// <summary>
		/// Each array is one allocation category; null means that category is left untouched, while
		/// an empty array raises no fact.
		/// </summary>
		public ResourceCodeAllocationDto[] ResourceAllocations { get; set; }
		public GroupResourceCostEstimateLineAllocationsForCodeDto[] GroupResourceCostEstimateLineAllocations { get; set; }
		public CodeDirectScheduleItemAllocationsDto[] DirectCostScheduleItemAllocations { get; set; }
		public OverheadCostScheduleItemAllocationsForCodeDto[] OverheadCostScheduleItemAllocations { get; set; }
		public DirectScheduleCostEstimateLineAllocationsForCodeDto[] DirectCostEstimateLineAllocations { get; set; }
		public ScheduleCostEstimateLineAllocationsForCodeDto[] OverheadCostEstimateLineAllocations { get; set; }
		public MatrixCodeAllocationsDto[] MatrixTemplateAllocations { get; set; }
		public CostEstimateLineAllocationsForCodeDto[] MatrixTemplateCostEstimateLineAllocations { get; set; }

		public override bool Execute(UndoContext context)
		{
			// SingleOrDefault yields null when no set has CodeSetId and throws if more than one
			// does.
			var codeSet = _codeSetRepository.GetForWrite(ProjectId, UnitOfWork).Items.SingleOrDefault(cs => cs.Id == CodeSetId);

			// A missing code set restores nothing and reports failure at once.
			if (codeSet == null)
			{
				return false;
			}

			// Every restore method shares this dictionary of live code objects, so additions made
			// by one entry are seen by the conflict checks of later entries. ToDictionary throws
			// if two codes share an id.
			var codesById = codeSet.Items.ToDictionary(c => c.Id, c => c);

			// Starts true and is only ever set to false, so one skipped item anywhere makes
			// Execute return false even though the other items were still applied.
			var hasRestoreBeenSuccessful = true;

			if (ResourceAllocations != null)
			{
				RestoreResourceAllocations(codesById, CodeSetId, ref hasRestoreBeenSuccessful);
			}

			if (GroupResourceCostEstimateLineAllocations != null)
			{
				RestoreGroupResourceCostEstimateLineAllocations(codesById, CodeSetId, ref hasRestoreBeenSuccessful);
			}

			if (DirectCostScheduleItemAllocations != null)
			{
				RestoreDirectCostScheduleItemAllocations(codesById, CodeSetId, ref hasRestoreBeenSuccessful);
			}

			if (OverheadCostScheduleItemAllocations != null)
			{
				RestoreOverheadCostScheduleItemAllocations(codesById, CodeSetId, ref hasRestoreBeenSuccessful);
			}

			if (DirectCostEstimateLineAllocations != null)
			{
				RestoreDirectCostEstimateLineAllocations(codesById, CodeSetId, ref hasRestoreBeenSuccessful);
			}

			if (OverheadCostEstimateLineAllocations != null)
			{
				RestoreOverheadCostEstimateLineAllocations(codesById, CodeSetId, ref hasRestoreBeenSuccessful);
			}

			if (MatrixTemplateAllocations != null)
			{
				RestoreMatrixTemplateAllocations(codesById, CodeSetId, ref hasRestoreBeenSuccessful);
			}

			if (MatrixTemplateCostEstimateLineAllocations != null)
			{
				RestoreMatrixTemplateCostEstimateLineAllocations(codesById, CodeSetId, ref hasRestoreBeenSuccessful);
			}

			return hasRestoreBeenSuccessful;
		}

		/// <summary>
		/// Returns whether the code still exists in the set and, if it does not, clears the
		/// caller's success flag as a side effect.
		/// </summary>
		private static bool CheckCodeExists(IDictionary<Guid, ICode> codesById, Guid codeId,
			ref bool wasRestoreSuccessful)
		{
			if (!codesById.ContainsKey(codeId))
			{
				wasRestoreSuccessful = false;
				return false;
			}

			return true;
		}

		/// <summary>
		/// Restores resource-to-code links, keeping each resource on at most one code in the set.
		/// </summary>
		private void RestoreResourceAllocations(IDictionary<Guid, ICode> codesById, Guid codeSetId, ref bool wasRestoreSuccessful)
		{
			var changedCodesInASet = new Dictionary<Guid, List<ICode>>();

			foreach (var codeAllocation in ResourceAllocations)
			{
				if (!CheckCodeExists(codesById, codeAllocation.CodeId, ref wasRestoreSuccessful))
				{
					continue;
				}

				var code = codesById[codeAllocation.CodeId];

				foreach (var resourceId in codeAllocation.AllocatedResourceIds)
				{
					// Only other codes count, so a resource the target code already holds passes
					// the check. Example: resource R held by code B while the entry restores R to
					// code A, so R is skipped, B keeps it and the flag goes false. If two entries
					// give R to different codes, the first wins.
					if (codesById.Values.Any(c => c.Id != code.Id && c.ResourceIds.Contains(resourceId)))
					{
						wasRestoreSuccessful = false;
						continue;
					}

					code.AddResourceId(resourceId);
				}

				// The only key ever used is codeSetId, so the grouping always ends with at most
				// one list. A code is added once per entry naming it, even if every one of its
				// items was skipped.
				if (changedCodesInASet.ContainsKey(codeSetId))
				{
					changedCodesInASet[codeSetId].Add(code);
				}
				else
				{
					changedCodesInASet[codeSetId] = new List<ICode> { code };
				}
			}

			// Runs once when at least one entry had an existing code and not at all otherwise.
			// Example: three entries with one unknown code raise a fact with two codes and leave
			// the flag false.
			foreach (var changedCodeSet in changedCodesInASet)
			{
				DomainFacts.Raise(new ResourceCodeAllocationUpdated(ProjectId, changedCodeSet.Value.ToArray(), changedCodeSet.Key));
			}
		}

		/// <summary>
		/// Restores group resource estimate lines, keyed by the dictionary key with a list of line
		/// ids under each key.
		/// </summary>
		private void RestoreGroupResourceCostEstimateLineAllocations(Dictionary<Guid, ICode> codesById,
			Guid codeSetId, ref bool wasRestoreSuccessful)
		{
			var changedCodesInASet = new Dictionary<Guid, List<ICode>>();

			foreach (var groupResourceCostAllocation in GroupResourceCostEstimateLineAllocations)
			{
				if (!CheckCodeExists(codesById, groupResourceCostAllocation.CodeId, ref wasRestoreSuccessful))
				{
					continue;
				}

				var code = codesById[groupResourceCostAllocation.CodeId];

				foreach (var kvp in groupResourceCostAllocation.AllocatedGroupResourceCostEstimateLines)
				{
					foreach (var lineId in kvp.Value.Lines)
					{
						// A line conflicts only when another code has the same key and that line
						// id under it; the same line id under a different key is allowed.
						if (codesById.Values.Any(c => c.Id != code.Id && c.GroupResourceCostEstimateLines.ContainsKey(kvp.Key) && c.GroupResourceCostEstimateLines[kvp.Key].Contains(lineId)))
						{
							wasRestoreSuccessful = false;
							continue;
						}

						code.AddGroupResourceCostEstimateLine(kvp.Key, lineId);
					}
				}

				if (changedCodesInASet.ContainsKey(codeSetId))
				{
					changedCodesInASet[codeSetId].Add(code);
				}
				else
				{
					changedCodesInASet[codeSetId] = new List<ICode> { code };
				}
			}

			foreach (var changedCodeSet in changedCodesInASet)
			{
				DomainFacts.Raise(new GroupResourceCostEstimateLineAllocationsUpdated(ProjectId, changedCodeSet.Value.ToArray(), changedCodeSet.Key));
			}
		}

		/// <summary>
		/// Restores direct schedule item allocations with their percentage and allocation type.
		/// There is no check against other codes here, so only a missing code clears the flag.
		/// </summary>
		private void RestoreDirectCostScheduleItemAllocations(Dictionary<Guid, ICode> codesById, Guid codeSetId,
			ref bool wasRestoreSuccessful)
		{
			var changedCodesInASet = new Dictionary<Guid, List<ICode>>();

			foreach (var allocation in DirectCostScheduleItemAllocations)
			{
				if (!CheckCodeExists(codesById, allocation.CodeId, ref wasRestoreSuccessful))
				{
					continue;
				}

				var code = codesById[allocation.CodeId];

				foreach (var directAllocation in allocation.DirectScheduleItemAllocations)
				{
					code.AddDirectScheduleItemAllocation(
						new CodeDirectScheduleItemAllocation(directAllocation.ScheduleItemId,
							directAllocation.AllocatedPercentage, directAllocation.AllocationType));
				}

				if (changedCodesInASet.ContainsKey(codeSetId))
				{
					changedCodesInASet[codeSetId].Add(code);
				}
				else
				{
					changedCodesInASet[codeSetId] = new List<ICode> { code };
				}
			}

			foreach (var changedCodeSet in changedCodesInASet)
			{
				DomainFacts.Raise(new DirectCostScheduleItemCodeAllocationsAdded(ProjectId, changedCodeSet.Value.ToArray(), changedCodeSet.Key));
			}
		}

		/// <summary>
		/// Restores overhead schedule item allocations by passing each dictionary key and value
		/// straight to the code, again with no check against other codes.
		/// </summary>
		private void RestoreOverheadCostScheduleItemAllocations(Dictionary<Guid, ICode> codesById,
			Guid codeSetId, ref bool wasRestoreSuccessful)
		{
			var changedCodesInASet = new Dictionary<Guid, List<ICode>>();

			foreach (var allocation in OverheadCostScheduleItemAllocations)
			{
				if (!CheckCodeExists(codesById, allocation.CodeId, ref wasRestoreSuccessful))
				{
					continue;
				}

				var code = codesById[allocation.CodeId];

				foreach (var overheadAllocation in allocation.AllocatedScheduleItems)
				{
					code.AddOverheadCostScheduleItem(overheadAllocation.Key, overheadAllocation.Value);
				}

				if (changedCodesInASet.ContainsKey(codeSetId))
				{
					changedCodesInASet[codeSetId].Add(code);
				}
				else
				{
					changedCodesInASet[codeSetId] = new List<ICode> { code };
				}
			}

			foreach (var changedCodeSet in changedCodesInASet)
			{
				DomainFacts.Raise(new OverheadCostScheduleItemCodeAllocationsAdded(ProjectId, changedCodeSet.Value.ToArray(), changedCodeSet.Key));
			}
		}

		/// <summary>
		/// Restores direct estimate lines, each identified by a schedule item id and an estimate
		/// line id.
		/// </summary>
		private void RestoreDirectCostEstimateLineAllocations(Dictionary<Guid, ICode> codesById,
			Guid codeSetId, ref bool wasRestoreSuccessful)
		{
			var changedCodesInASet = new Dictionary<Guid, List<ICode>>();

			foreach (var allocation in DirectCostEstimateLineAllocations)
			{
				if (!CheckCodeExists(codesById, allocation.CodeId, ref wasRestoreSuccessful))
				{
					continue;
				}

				var code = codesById[allocation.CodeId];

				foreach (var kvp in allocation.AllocatedScheduleCostEstimateLines)
				{
					// A conflict needs both ids to match a line on another code; AllocationType
					// plays no part in the match.
					if (codesById.Values.Any(c => c.Id != code.Id && c.DirectCostScheduleCostEstimateLines.Any(a => a.ScheduleItemId == kvp.ScheduleItemId && a.EstimateLineId == kvp.EstimateLineId)))
					{
						wasRestoreSuccessful = false;
						continue;
					}

					code.AddDirectCostScheduleEstimateLine(
						new CodeDirectScheduleCostEstimateLineAllocation(kvp.ScheduleItemId, kvp.EstimateLineId, kvp.AllocationType));
				}

				if (changedCodesInASet.ContainsKey(codeSetId))
				{
					changedCodesInASet[codeSetId].Add(code);
				}
				else
				{
					changedCodesInASet[codeSetId] = new List<ICode> { code };
				}
			}

			foreach (var changedCodeSet in changedCodesInASet)
			{
				DomainFacts.Raise(new DirectScheduleCostEstimateLineAllocationsUpdated(ProjectId, changedCodeSet.Value.ToArray(), changedCodeSet.Key));
			}
		}

		/// <summary>
		/// Restores overhead estimate lines, grouped by schedule key with line ids under each key.
		/// </summary>
		private void RestoreOverheadCostEstimateLineAllocations(Dictionary<Guid, ICode> codesById, Guid codeSetId,
			ref bool wasRestoreSuccessful)
		{
			var changedCodesInASet = new Dictionary<Guid, List<ICode>>();

			foreach (var allocation in OverheadCostEstimateLineAllocations)
			{
				if (!CheckCodeExists(codesById, allocation.CodeId, ref wasRestoreSuccessful))
				{
					continue;
				}

				var code = codesById[allocation.CodeId];

				foreach (var kvp in allocation.AllocatedScheduleCostEstimateLines)
				{
					foreach (var lineId in kvp.Value.Lines)
					{
						// The key must exist on the other code before it is indexed, so codes
						// without that key never count as conflicts.
						if (codesById.Values.Any(c => c.Id != code.Id && c.OverheadCostScheduleCostEstimateLines.ContainsKey(kvp.Key) && c.OverheadCostScheduleCostEstimateLines[kvp.Key].Contains(lineId)))
						{
							wasRestoreSuccessful = false;
							continue;
						}

						code.AddOverheadCostScheduleEstimateLine(kvp.Key, lineId);
					}
				}

				if (changedCodesInASet.ContainsKey(codeSetId))
				{
					changedCodesInASet[codeSetId].Add(code);
				}
				else
				{
					changedCodesInASet[codeSetId] = new List<ICode> { code };
				}
			}

			foreach (var changedCodeSet in changedCodesInASet)
			{
				DomainFacts.Raise(new OverheadScheduleCostEstimateLineAllocationsUpdated(ProjectId, changedCodeSet.Value.ToArray(), changedCodeSet.Key));
			}
		}

		/// <summary>
		/// Restores matrix template allocations, where each entry lists template ids under a matrix
		/// id.
		/// </summary>
		private void RestoreMatrixTemplateAllocations(IDictionary<Guid, ICode> codesById, Guid codeSetId,
			ref bool wasRestoreSuccessful)
		{
			var changedCodesInASet = new Dictionary<Guid, List<ICode>>();

			foreach (var allocation in MatrixTemplateAllocations)
			{
				if (!CheckCodeExists(codesById, allocation.CodeId, ref wasRestoreSuccessful))
				{
					continue;
				}

				var code = codesById[allocation.CodeId];

				foreach (var matrixAllocations in allocation.MatrixTemplateCodeAllocationsDtos)
				{
					foreach (var matrixTemplateId in matrixAllocations.MatrixTemplateIds)
					{
						// A template id conflicts only when another code holds it under the same
						// matrix id.
						if (codesById.Values.Any(c => c.Id != code.Id && c.MatrixTemplateAllocations.Any(mta => mta.MatrixId == matrixAllocations.MatrixId && mta.MatrixTemplateIds.Contains(matrixTemplateId))))
						{
							wasRestoreSuccessful = false;
							continue;
						}

						code.AddMatrixTemplateId(matrixAllocations.MatrixId, matrixTemplateId);
					}
				}

				if (changedCodesInASet.ContainsKey(codeSetId))
				{
					changedCodesInASet[codeSetId].Add(code);
				}
				else
				{
					changedCodesInASet[codeSetId] = new List<ICode> { code };
				}
			}

			foreach (var changedCodeSet in changedCodesInASet)
			{
				DomainFacts.Raise(new MatrixTemplateCodeAllocationUpdated(ProjectId, changedCodeSet.Value.ToArray(), changedCodeSet.Key));
			}
		}

		/// <summary>
		/// Restores matrix template estimate lines, each identified by matrix id, template id and
		/// estimate line id together.
		/// </summary>
		private void RestoreMatrixTemplateCostEstimateLineAllocations(IDictionary<Guid, ICode> codesById,
			Guid codeSetId, ref bool wasRestoreSuccessful)
		{
			var changedCodesInASet = new Dictionary<Guid, List<ICode>>();

			foreach (var allocation in MatrixTemplateCostEstimateLineAllocations)
			{
				if (!CheckCodeExists(codesById, allocation.CodeId, ref wasRestoreSuccessful))
				{
					continue;
				}

				var code = codesById[allocation.CodeId];

				// OfType keeps only matrix template line entries; any other entry type is passed
				// over without clearing the flag.
				foreach (var matrixAllocations in allocation.AllocatedCostEstimateLines.OfType<MatrixTemplateCostEstimateLineAllocationForCodeDto>())
				{
					// A conflict needs all three ids to match a line already on another code.
					if (codesById.Values.Any(c => c.Id != code.Id && c.MatrixTemplateCostEstimateLines.Any(mtcela => mtcela.MatrixId == matrixAllocations.MatrixId && mtcela.MatrixTemplateId == matrixAllocations.MatrixTemplateId && mtcela.EstimateLineId == matrixAllocations.EstimateLineId)))
					{
						wasRestoreSuccessful = false;
						continue;
					}

					code.AddMatrixTemplateCostScheduleEstimateLine(
						new CodeMatrixTemplateCostEstimateLineAllocation(matrixAllocations.MatrixId,
							matrixAllocations.MatrixTemplateId,
							matrixAllocations.EstimateLineId));
				}

				if (changedCodesInASet.ContainsKey(codeSetId))
				{
					changedCodesInASet[codeSetId].Add(code);
				}
				else
				{
					changedCodesInASet[codeSetId] = new List<ICode> { code };
				}
			}

			// Raises one fact listing the codes visited here, in the same way as the other
			// categories.
			foreach (var changedCodeSet in changedCodesInASet)
			{
				DomainFacts.Raise(new MatrixTemplateCostEstimateLineAllocationsUpdated(ProjectId, changedCodeSet.Value.ToArray(), changedCodeSet.Key));
			}
		}
	}
}
