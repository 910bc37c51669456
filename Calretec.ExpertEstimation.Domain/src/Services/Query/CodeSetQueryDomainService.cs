/*
 * Serves read-only views of a project's code sets. The repository returns one aggregate per
 * project, and each of its codes is turned into a DTO with items and allocation results by the DTO
 * domain service. The lookup methods filter those DTOs by id and return an empty response when the
 * project has no aggregate. The clipboard method keeps only code sets with an allocation matching
 * the requested resources, schedule items, group resources or matrix templates. For each matched
 * code it copies just the matching allocations, then adds the code's ancestors so the copied
 * hierarchy stays connected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.CodeSets.Query;
using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.Dtos.Codes.NestedCollectionDtos;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
	/// <summary>
	/// Holds no state beyond the two injected services, so every call reads fresh data from the
	/// repository.
	/// </summary>
	public class CodeSetQueryDomainService : DomainService, ICodeSetQueryDomainService
	{
		
		/// <summary>
		/// Supplies the project's code-set aggregate through GetForRead, which may return null when
		/// the project has none.
		/// </summary>
		readonly ICodeSetRepository _codeSetRepository;
		/// <summary>
		/// Builds each code set's DTO, including its items and allocation results; every public
		/// read method goes through it.
		/// </summary>
		private readonly ICodeSetDtoDomainService _codeSetDtoDomainService;

		public CodeSetQueryDomainService(

			ICodeSetRepository codeSetRepository, ICodeSetDtoDomainService codeSetDtoDomainService)
		{
			
			_codeSetRepository = codeSetRepository;
			_codeSetDtoDomainService = codeSetDtoDomainService;
		}
		
		public GetCodeSetsResponse GetAllForProject(RequestBase<GetAllCodeSetsRequest> request)
		{
			// Materialises the array into a list for the response; a project with no aggregate
			// gives an empty list rather than null.
			var allItems = GetAllCodeSetDtosForProject(request.CurrentContext.ProjectId);

			return new GetCodeSetsResponse() { CodeSets = allItems.ToList() };
		}

		public CodeSetDto[] GetAllCodeSetDtosForProject(Guid projectId)
		{
			// One repository read per call; the returned aggregate holds all code sets of the
			// project in its Items.
			var latest = _codeSetRepository.GetForRead(projectId);

			// A missing aggregate is treated as a project with no code sets.
			if (latest == null)
			{
				return new CodeSetDto[0];
			}

			// Output order follows the aggregate's Items, one DTO per code set.
			return latest.Items.Select(
				i => _codeSetDtoDomainService.ToCodeSetWithItemsAndAllocationResultsDto(projectId, i))
				.ToArray();
		}

		public GetCodeSetsResponse GetCodeSets(GetCodeSetsRequestInternalDto request)
		{
            // Unlike GetAllForProject, the project id comes from the internal request DTO rather
            // than the current context.
            var codeSets = _codeSetRepository.GetForRead(request.ProjectId);

			if (codeSets == null)
			{
				// With no aggregate the response is left at its defaults, so CodeSets is whatever
				// the response type initialises it to.
				return new GetCodeSetsResponse();
			}

			
			// Requested ids that are not in the aggregate are silently dropped, and results keep
			// the aggregate's order, not the request's.
			var dtos = codeSets.Items.Where(i => request.CodeSetIds.Contains(i.Id))
				.Select(i => _codeSetDtoDomainService.ToCodeSetWithItemsAndAllocationResultsDto(
					request.ProjectId,
                    i)).ToArray();

			return new GetCodeSetsResponse { CodeSets = dtos.ToList() };
		}

		public GetCodeSetResponse GetCodeSet(RequestBase<GetCodeSetRequest> request)
		{
			// The single code set is picked from the same project-wide aggregate the other methods
			// read.
			var codeSet = _codeSetRepository.GetForRead(request.CurrentContext.ProjectId);
			if (codeSet == null)
			{
				return new GetCodeSetResponse();
			}

			// SingleOrDefault throws if two code sets share the requested id; no match returns an
			// empty response below.
			var serviceCodeSet = codeSet.Items.SingleOrDefault(i => i.Id == request.Request.CodeSetId);
			if (serviceCodeSet == null)
			{
				return new GetCodeSetResponse();
			}

			return new GetCodeSetResponse
			{
				CodeSet = _codeSetDtoDomainService.ToCodeSetWithItemsAndAllocationResultsDto(request.CurrentContext.ProjectId, serviceCodeSet)
			};
		}

		public GetCodeSetAllocationsForCostEstimateLinesResponse GetCodeSetClipboardModel(RequestBase<GetCodeSetAllocationsForCostEstimateLinesRequest> request)
		{
			var projectId = request.CurrentContext.ProjectId;
			// A code set passes if any one item matches any one category. Each `?.Contains ... ??
			// false` makes a null id list match nothing. IsDirect selects direct or overhead
			// schedule allocations, while resource, group resource and matrix matches ignore it.
			// The per-item checks below repeat these tests to decide what to copy.
			var codeSets = GetAllCodeSetDtosForProject(projectId)
				.Where(codeSet =>
					codeSet.Items.Any(item => item.AllocatedResourceIds.Any(rid => request.Request.ResourceIds?.Contains(rid) ?? false))
					|| codeSet.Items.Any(item => request.Request.IsDirect && item.DirectScheduleItemAllocations.DirectScheduleItemAllocations.Any(i => request.Request.ScheduleItemIds?.Contains(i.ScheduleItemId) ?? false))
					|| codeSet.Items.Any(item => request.Request.IsDirect && item.DirectScheduleCostEstimateLineAllocations.AllocatedScheduleCostEstimateLines.Any(ascel => request.Request.ScheduleItemIds?.Contains(ascel.ScheduleItemId) ?? false))
					|| codeSet.Items.Any(item => !request.Request.IsDirect && item.AllocatedOverheadCostScheduleItems.Keys.Any(id => request.Request.ScheduleItemIds?.Contains(id) ?? false))
					|| codeSet.Items.Any(item => !request.Request.IsDirect && item.OverheadScheduleCostEstimateLineAllocations.Keys.Any(id => request.Request.ScheduleItemIds?.Contains(id) ?? false))
					|| codeSet.Items.Any(item => item.GroupResourceCostEstimateLineAllocations.Any(grcela => request.Request.GroupResourceIds?.Contains(grcela.Key) ?? false))
					|| codeSet.Items.Any(item => HasMatrixAllocation(request.Request, item)))
				.ToList();

			// Output for the clipboard: one entry per code set that contributes at least one code.
			var clipboardModel = new CodeScheduleClipboardModel();
			var codeSetsClipboardModel = new List<CodeSetClipboardModel>();
			foreach (var codeSet in codeSets)
			{
				// Only descriptive fields are copied; codes are added below as they match.
				var clipboardCodeSet = new CodeSetClipboardModel
				{
					Id = codeSet.Id,
					Name = codeSet.Name,
					Description = codeSet.Description,
					Reference = codeSet.Reference,
					ValuesCalculatedBasedOnSpreadResults = codeSet.ValuesCalculatedBasedOnSpreadResults
				};

				// Every item is visited, but only those that match at least one category are added
				// to the clipboard.
				foreach (var item in codeSet.Items)
				{
					// Raised by any category that finds a match, so a code appears once even when
					// several categories contribute allocations.
					var addItemToClipboard = false;
					var clipboardCode = new CodeClipboardModel
					{
						Id = item.Id,
						Name = item.Name,
						Description = item.Description,
						ParentId = item.ParentId,
						LookupValue = item.LookupValue
					};

					// Add Resource Item allocations
					if (!request.Request.ResourceIds.IsNullOrEmpty())
					{
						// Contains is passed as a method group; the enclosing empty-check
						// guarantees ResourceIds is non-null here.
						if (item.AllocatedResourceIds.Any(request.Request.ResourceIds.Contains))
						{
							addItemToClipboard = true;
							// One clipboard allocation per requested resource the code is
							// allocated to.
							clipboardCode.ResourceAllocations = item.AllocatedResourceIds
								.Where(request.Request.ResourceIds.Contains)
								.Select(id => new ResourceCodeAllocationClipboardModel
								{
									CodeId = item.Id,
									Percent = 1, // Actual percentage isn't important, the presence of a Resource Item allocation is.
									Type = CodeAllocationType.Resource,
									ResourceId = id
								}).ToList();
						}
					}

					// Both direct and overhead schedule allocations need schedule item ids;
					// without them neither branch runs.
					if (!request.Request.ScheduleItemIds.IsNullOrEmpty())
					{
						// Add Direct Cost Item allocations
						if (request.Request.IsDirect)
						{
							// Direct schedule item allocations keep their stored percentage and
							// allocation type, unlike the line-level allocations below.
							if (item.DirectScheduleItemAllocations.DirectScheduleItemAllocations.Any(dcia => request.Request.ScheduleItemIds?.Contains(dcia.ScheduleItemId) ?? false))
							{
								addItemToClipboard = true;
								clipboardCode.DirectCostItemAllocations = item.DirectScheduleItemAllocations.DirectScheduleItemAllocations
									.Where(alloc => request.Request.ScheduleItemIds.Contains(alloc.ScheduleItemId))
									.Select(alloc => new DirectCostItemCodeAllocationClipboardModel
									{
										CodeId = item.Id,
										Percent = alloc.AllocatedPercentage,
										Type = alloc.AllocationType,
										CostScheduleItemId = alloc.ScheduleItemId
									}).ToList();
							}

							// Add Direct Cost Estimate Line allocations
							if (item.DirectScheduleCostEstimateLineAllocations.AllocatedScheduleCostEstimateLines.Any(
								ascel => request.Request.ScheduleItemIds?.Contains(ascel.ScheduleItemId) ?? false))
							{
								addItemToClipboard = true;
								// One entry per allocated estimate line whose schedule item was
								// requested; the line's own allocation type is carried over.
								clipboardCode.DirectCostEstimateLineAllocations = item.DirectScheduleCostEstimateLineAllocations.AllocatedScheduleCostEstimateLines
									.Where(alloc => request.Request.ScheduleItemIds.Contains(alloc.ScheduleItemId))
									.Select(alloc => new DirectCostEstimateLineCodeAllocationClipboardModel
									{
										CodeId = item.Id,
										CostScheduleItemId = alloc.ScheduleItemId,
										CostEstimateLineId = alloc.EstimateLineId,
										Type = alloc.AllocationType,
										Percent = 1 // Actual percentage isn't important, the presence of a Cost Line Item allocation is. 
									}).ToList();
							}
						}
						// Add Overhead Cost Item allocations
						else
						{
							// The dictionary keys are schedule item ids, and ScheduleItemIds is
							// known to be non-empty here.
							if (item.AllocatedOverheadCostScheduleItems.Keys.Any(request.Request.ScheduleItemIds.Contains))
							{
								addItemToClipboard = true;
								// The dictionary value is used directly as the percentage for each
								// requested overhead schedule item.
								clipboardCode.OverheadCostItemAllocations = item.AllocatedOverheadCostScheduleItems
									.Where(ohAlloc => request.Request.ScheduleItemIds?.Contains(ohAlloc.Key) ?? false)
									.Select(alloc => new OverheadCostItemCodeAllocationClipboardModel
									{
										CodeId = item.Id,
										Percent = alloc.Value,
										Type = CodeAllocationType.OverheadCost,
										CostScheduleItemId = alloc.Key
									}).ToList();
							}

							// Add Overhead Cost Estimate Line allocations
							if (item.OverheadScheduleCostEstimateLineAllocations.Keys.Any(request.Request.ScheduleItemIds.Contains))
							{
								addItemToClipboard = true;
								// Keeps only the requested schedule items, then flattens their
								// line lists into one entry per line. For example, item A with
								// lines L1 and L2 plus item B with L3 gives three entries.
								var ohCelAllocs = item.OverheadScheduleCostEstimateLineAllocations
									.Where(alloc => request.Request.ScheduleItemIds.Contains(alloc.Key))
									.ToDictionary(k => k.Key, v => v.Value);
								List<OverheadCostEstimateLineCodeAllocationClipboardModel> clipboards =
									new List<OverheadCostEstimateLineCodeAllocationClipboardModel>();
								foreach (KeyValuePair<Guid, LineAllocationsDto> ohAlloc in ohCelAllocs)
								{
									clipboards.AddRange(ohAlloc.Value.Lines
										.Select(celAlloc => new OverheadCostEstimateLineCodeAllocationClipboardModel
										{
											CodeId = item.Id,
											CostEstimateLineId = celAlloc,
											CostScheduleItemId = ohAlloc.Key,
											Percent = 1, // Actual percentage isn't important, the presence of a Cost Line Item allocation is.
											Type = CodeAllocationType.OverheadCost
										}).ToList());
								}

								clipboardCode.OverheadCostEstimateLineAllocations = clipboards;
							}
						}
					}

					// Group resource allocations are keyed by group resource id, and each value
					// lists the estimate lines allocated under it.
					if (!request.Request.GroupResourceIds.IsNullOrEmpty() &&
					    item.GroupResourceCostEstimateLineAllocations.Any(grcela => request.Request.GroupResourceIds.Contains(grcela.Key)))
					{
						addItemToClipboard = true;
						// Flattened the same way as overhead line allocations, with the key
						// recorded as GroupResourceId on each line entry.
						var aGrAllocs = item.GroupResourceCostEstimateLineAllocations
							.Where(gr => request.Request.GroupResourceIds.Contains(gr.Key))
							.ToDictionary(k => k.Key, v => v.Value);
						var list = new List<GroupResourceEstimateLineCodeAllocationClipboardModel>();
						foreach (KeyValuePair<Guid, LineAllocationsDto> gra in aGrAllocs)
						{
							var grId = gra.Key;
							list.AddRange(gra.Value.Lines.Select(a => new GroupResourceEstimateLineCodeAllocationClipboardModel
							{
								CodeId = item.Id,
								CostEstimateLineId = a,
								GroupResourceId = grId,
								Percent = 1, // Actual percentage isn't important, the presence of a Group Resource allocation is.
								Type = CodeAllocationType.Resource
							}));
						}

						clipboardCode.GroupResourceEstimateLineAllocations = list;
					}

					// The count check skips matrix work entirely when no templates were requested.
					if (request.Request.MatrixTemplatesByMatrixId.Count > 0 && HasMatrixAllocation(request.Request, item))
					{
						addItemToClipboard = true;
						// Returns only template allocations whose matrix is requested and which
						// share at least one template id with that matrix's request.
						var templateAllocations = GetMatrixTemplateAllocations(request.Request, item);
						// ToArray runs the lazy iterator once before the entries are added.
						foreach (var templateAllocation in templateAllocations.ToArray())
						{
							// Every template id of a matching allocation is copied, including ids
							// not in the request, as long as one of them matched.
							var clipboards = templateAllocation.MatrixTemplateIds.Select(
								templateId => new MatrixTemplateAllocationsClipboardModel
								{
									CodeId = item.Id,
									Percent = 1, // Actual percentage isn't important, the presence of a Cost Line Item allocation is.
									Type = CodeAllocationType.Resource,
									MatrixId = templateAllocation.MatrixId,
									MatrixCostEstimateTemplateId = templateId
								});
							
							clipboardCode.MatrixTemplateAllocations.AddRange(clipboards);
						}

						// Line allocations of the matrix-template subtype whose own template id
						// was requested for their matrix.
						var costEstimateTemplatesLineAllocations = GetMatrixCostEstimateTemplateLineAllocations(request.Request, item);
						foreach (var templateLineAllocation in costEstimateTemplatesLineAllocations.ToArray())
						{
							// One entry per matching line allocation, carrying its line, matrix
							// and template ids.
							var clipboards = new MatrixCostEstimateTemplateLineCodeAllocationClipboardModel
							{
								CodeId = item.Id,
								Percent = 1, // Actual percentage isn't important, the presence of a Cost Line Item allocation is.
								Type = CodeAllocationType.OverheadCost,
								CostEstimateLineId = templateLineAllocation.EstimateLineId,
								MatrixId = templateLineAllocation.MatrixId,
								MatrixCostEstimateTemplateId = templateLineAllocation.MatrixTemplateId
							};
							clipboardCode.MatrixTemplateCostEstimateLineAllocations.Add(clipboards);
						}
					}

					if (addItemToClipboard)
					{
						// A code added earlier as an ancestor of a matched child is replaced by
						// this entry, which carries its own allocations.
						var existingCode = clipboardCodeSet.Items.FirstOrDefault(m => m.Id == clipboardCode.Id);
						if (existingCode != null)
						{
							clipboardCodeSet.Items.Remove(existingCode);
						}

						clipboardCodeSet.Items.Add(clipboardCode);
						// Adds missing ancestors after the code itself, so a later match on an
						// ancestor replaces the bare copy through the removal above.
						CreateParentCodeForClipboard(codeSet.Items, clipboardCodeSet, clipboardCode.ParentId);
					}
				}

				// Code sets that passed the filter but gained no code here are left out of the
				// clipboard.
				if (clipboardCodeSet.Items.Any())
				{
					codeSetsClipboardModel.Add(clipboardCodeSet);
				}
			}

			clipboardModel.CodeSets = codeSetsClipboardModel;

			return new GetCodeSetAllocationsForCostEstimateLinesResponse { ClipboardModel = clipboardModel };
		}

		/// <summary>
		/// True when the request's templates for a matrix overlap the item's template allocations
		/// on that matrix, or when any of the item's matrix-template line allocations names a
		/// requested template. For example, a request of {M1: [T1]} matches an item holding T1 or
		/// T2 under M1.
		/// </summary>
		private static bool HasMatrixAllocation(GetCodeSetAllocationsForCostEstimateLinesRequest request, CodeDto item)
		{
			if (request.MatrixTemplatesByMatrixId.Count == 0)
			{
				return false;
			}

			// Same test that GetMatrixTemplateAllocations uses to yield entries, so the two stay
			// consistent.
			foreach (var templateAllocation in item.MatrixTemplateAllocations.MatrixTemplateCodeAllocationsDtos)
			{
				if (request.MatrixTemplatesByMatrixId.TryGetValue(templateAllocation.MatrixId, out var allocations) && 
				    templateAllocation.MatrixTemplateIds.Any(templateId => allocations.Contains(templateId)))
				{
					return true;
				}
			}

			foreach (var lineAllocation in item.MatrixTemplateCostEstimateLineAllocations.AllocatedCostEstimateLines)
			{
				
				// Line allocations of other types are skipped; only the matrix-template subtype
				// carries a matrix and template id.
				if (lineAllocation is MatrixTemplateCostEstimateLineAllocationForCodeDto matrixTemplateCostEstimateLineAllocationForCodeDto
				    && request.MatrixTemplatesByMatrixId.TryGetValue(matrixTemplateCostEstimateLineAllocationForCodeDto.MatrixId, out var a) 
				    && a.Contains(matrixTemplateCostEstimateLineAllocationForCodeDto.MatrixTemplateId))
				{
					return true;
				}
			}

			return false;
		}
		
		/// <summary>
		/// Lazy iterator; it yields each template allocation for which HasMatrixAllocation's first
		/// loop would return true.
		/// </summary>
		private static IEnumerable<MatrixTemplateCodeAllocationsDto> GetMatrixTemplateAllocations(GetCodeSetAllocationsForCostEstimateLinesRequest request, CodeDto item)
		{
			if (request.MatrixTemplatesByMatrixId.Count == 0)
			{
				yield break;
			}

			foreach (var templateAllocation in item.MatrixTemplateAllocations.MatrixTemplateCodeAllocationsDtos)
			{
				if (request.MatrixTemplatesByMatrixId.TryGetValue(templateAllocation.MatrixId, out var allocations) && 
				    templateAllocation.MatrixTemplateIds.Any(templateId => allocations.Contains(templateId)))
				{
					yield return templateAllocation;
				}
			}
		}
		
		/// <summary>
		/// Lazy iterator mirroring HasMatrixAllocation's second loop, yielding every matching line
		/// allocation instead of stopping at the first.
		/// </summary>
		private static IEnumerable<MatrixTemplateCostEstimateLineAllocationForCodeDto> GetMatrixCostEstimateTemplateLineAllocations(GetCodeSetAllocationsForCostEstimateLinesRequest request, CodeDto item)
		{
			if (request.MatrixTemplatesByMatrixId.Count == 0)
			{
				yield break;
			}
			foreach (var lineAllocation in item.MatrixTemplateCostEstimateLineAllocations.AllocatedCostEstimateLines)
			{
				if (lineAllocation is not MatrixTemplateCostEstimateLineAllocationForCodeDto templateLineAllocation)
				{
					continue;
				}
				
				if (request.MatrixTemplatesByMatrixId.TryGetValue(templateLineAllocation.MatrixId, out var a) && a.Contains(templateLineAllocation.MatrixTemplateId))
				{
					yield return templateLineAllocation;
				}
			}
		}

		/// <summary>
		/// Walks up from a matched code's parent, adding each ancestor until it reaches a root, an
		/// ancestor already in the clipboard, or an id not found among the code set's items.
		/// </summary>
		private void CreateParentCodeForClipboard(
			IReadOnlyCollection<CodeDto> codeSetItems,
			CodeSetClipboardModel clipboardModel,
			Guid parentId)
		{
			if (parentId == Guid.Empty)
			{
				return;
			}

			// Once an ancestor is present, its own ancestors were added with it, so the walk can
			// stop here.
			if (clipboardModel.Items.Any(m => m.Id == parentId))
			{
				return;
			}

			var nextParent = codeSetItems.FirstOrDefault(c => c.Id == parentId);
			if (nextParent == null)
			{
				return;
			}

			// Ancestors carry no allocations; if such a code later matches itself, the caller
			// replaces this entry.
			var parentModel = new CodeClipboardModel
			{
				Id = nextParent.Id,
				Name = nextParent.Name,
				Description = nextParent.Description,
				ParentId = nextParent.ParentId,
				LookupValue = nextParent.LookupValue
			};
			clipboardModel.Items.Add(parentModel);
			// Recurses one level up; depth is bounded by the height of the code tree.
			CreateParentCodeForClipboard(codeSetItems, clipboardModel, nextParent.ParentId);
		}
	}
}
