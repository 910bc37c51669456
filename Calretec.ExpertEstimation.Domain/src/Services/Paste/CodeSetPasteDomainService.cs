/*
 * Pastes clipboard code sets into a project's code sets and re-applies the pasted codes'
 * allocations to the newly pasted items. For each pasted set that has items, it finds a set with
 * the same name in the project or creates one. It then walks the pasted code tree depth-first,
 * reusing a same-named sibling code or adding a new one. For every visited code it rewrites eight
 * kinds of allocation through the id maps in the paste context, dropping any allocation whose
 * pasted item, estimate line or template has no mapping. The response returns the mapping from
 * pasted set ids to target set ids, and from pasted code ids to target code ids for each target
 * set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Codes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.CodeSets.Command;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using Calretec.ExpertEstimation.WebServices.Code;
using Calretec.ExpertEstimation.WebServices.CodeSet;

namespace Calretec.ExpertEstimation.Domain.Services.Paste
{
    public class CodeSetPasteDomainService: DomainServiceThatWritesAggregates, ICodeSetPasteDomainService
    {
        private readonly IDirectCostScheduleCodeAllocationUpdateDomainService _dcCodeAllocationUpdateDomainService;
        private readonly IOverheadCostScheduleCodeAllocationUpdateDomainService _overheadCostScheduleCodeAllocationUpdateDomainService;
        private readonly ICostEstimateCodeAllocationUpdateDomainService _costEstimateCodeAllocationUpdateDomainService;
        private readonly IMatrixTemplateCodeAllocationUpdateDomainService _matrixTemplateCodeAllocationUpdateDomainService;
        private readonly IResourceCodeAllocationUpdateDomainService _resourceCodeAllocationUpdateDomainService;
        /// <summary>
        /// Supplies the project's code-set aggregate. It is loaded for write through the unit of
        /// work, so set and code changes made on it belong to that unit of work.
        /// </summary>
        private readonly ICodeSetRepository _codeSetRepository; 
        
        public CodeSetPasteDomainService(IUnitOfWork unitOfWork,  IDirectCostScheduleCodeAllocationUpdateDomainService dcCodeAllocationUpdateDomainService,
            IOverheadCostScheduleCodeAllocationUpdateDomainService overheadCostScheduleCodeAllocationUpdateDomainService, ICostEstimateCodeAllocationUpdateDomainService costEstimateCodeAllocationUpdateDomainService,  IResourceCodeAllocationUpdateDomainService resourceCodeAllocationUpdateDomainService, ICodeSetRepository codeSetRepository,
            IMatrixTemplateCodeAllocationUpdateDomainService matrixTemplateCodeAllocationUpdateDomainService) : base(unitOfWork)
        {
            _dcCodeAllocationUpdateDomainService = dcCodeAllocationUpdateDomainService;
            _overheadCostScheduleCodeAllocationUpdateDomainService = overheadCostScheduleCodeAllocationUpdateDomainService;
            _costEstimateCodeAllocationUpdateDomainService = costEstimateCodeAllocationUpdateDomainService;
            _resourceCodeAllocationUpdateDomainService = resourceCodeAllocationUpdateDomainService;
            _codeSetRepository = codeSetRepository;
            _matrixTemplateCodeAllocationUpdateDomainService = matrixTemplateCodeAllocationUpdateDomainService;
        }

        /// <summary>
        /// Goes through pasted sets in clipboard order. Each set with items gets exactly one entry
        /// in PastedCodeSetLookup and an initially empty entry in PastedCodesByCodeSetIdLookup,
        /// keyed by the target set id. Both entries are added with Add, so two pasted sets that
        /// share an id, or that resolve to the same target set by name, reach Add with a key that
        /// is already present.
        /// </summary>
        public CodeSetsPasteResponse PasteCodeSets(Guid projectId, PasteCodeSetsRequest request)
        {
            var response = new CodeSetsPasteResponse();
            // Loaded once, before the loop. A set created for an earlier pasted set is therefore
            // in codeSets.Items when later sets are matched by name.
            var codeSets = _codeSetRepository.GetForWrite(projectId, UnitOfWork);
            foreach (var pasteSet in request.PasteContext.CodeSets)
            {
                var pastedCodeSet = pasteSet.CodeSet;
                // A pasted set with null or no items is skipped completely: no target set is
                // created and it gets no entry in either response lookup.
                if (pastedCodeSet.Items.IsNullOrEmpty())
                {
                    continue;
                }
                // A set is matched by calvetro, case-sensitive name only. When a set is reused, its
                // description, reference and spread-results flag stay as they are.
                var existingCodeSet = codeSets.Items.FirstOrDefault(i => i.Name == pastedCodeSet.Name);

                // A new set is named through the aggregate's ChangeCodeSetName, not on the set
                // itself. Its description, reference and spread-results flag are copied from the
                // pasted set.
                if (existingCodeSet == null)
                {
                    existingCodeSet = codeSets.AddCodeSet(projectId);
                    codeSets.ChangeCodeSetName(projectId, existingCodeSet.Id, pastedCodeSet.Name);
                    existingCodeSet.SetDescription(projectId,pastedCodeSet.Description);
                    existingCodeSet.SetReference(projectId, pastedCodeSet.Reference);
                    existingCodeSet.SetValuesCalculatedBasedOnSpreadResults(projectId, pastedCodeSet.ValuesCalculatedBasedOnSpreadResults);
                }
                
                response.PastedCodeSetLookup.Add(pastedCodeSet.Id, existingCodeSet.Id);
                // PopulatePastedCodes indexes this lookup by the target set id without checking
                // that the key exists, so the empty dictionary has to be added before that call.
                response.PastedCodesByCodeSetIdLookup.Add(existingCodeSet.Id, new Dictionary<Guid, Guid>());

                // The items are copied to an array once. Every level of the recursion then filters
                // this same array by parent id.
                PopulatePastedCodes(projectId, existingCodeSet, pastedCodeSet.Items.ToArray(), response, request.PasteContext);
            }

            return response;
        }
        
        /// <summary>
        /// Depth-first walk over one level of the pasted tree. A null parent on either side becomes
        /// Guid.Empty, so the first call handles pasted codes with ParentId Guid.Empty and matches
        /// them against target codes with ParentId Guid.Empty. Each call rescans the whole incoming
        /// array, so n pasted codes take about n×n comparisons. Allocations are pasted, and the id
        /// mapping recorded, before the code's children are visited.
        /// </summary>
        private void PopulatePastedCodes(Guid projectId, ICodeSet codeSet, CodeClipboardModel[] incomingCodeClipboardModels, CodeSetsPasteResponse response,
            CodeSetsPasteContext codeSetPasteContext, Guid? pastedParentCodeId = null, Guid? parentCodeId = null)
        {
            var pastedParentId = pastedParentCodeId ?? Guid.Empty;
            var entityParentId = parentCodeId ?? Guid.Empty;
            // Codes named "Misallocation" are left out on both sides, so they are never matched,
            // added or allocated. Pasted codes under a pasted "Misallocation" code are never
            // reached either, because the recursion only passes on from codes it visited. The
            // snapshot is taken before the loop, so a code added here for one pasted sibling is
            // not a match candidate for a later sibling with the same name.
            var descendantCodes = codeSet.Items.Where(c=> c.ParentId == entityParentId && c.Name!="Misallocation").ToArray();
            foreach (var codeModel in incomingCodeClipboardModels.Where(c=>c.ParentId == pastedParentId && c.Name!="Misallocation"))
            {
                // A code is matched only among existing siblings under the same target parent, by
                // calvetro name. For example, a pasted "A/B" reuses an existing "A/B" but not an
                // existing "C/B". If names repeat, the first match wins.
                var matchedCode = descendantCodes.FirstOrDefault(c => c.Name == codeModel.Name);
                if (matchedCode == null)
                {
                    // The code is added under the target parent's id, not the pasted parent's id.
                    // Only new codes take the pasted description and lookup value and raise
                    // CodeAdded; a reused code keeps its own values.
                    matchedCode = codeSet.AddCode(entityParentId, codeModel.Name);
                    matchedCode.SetDescription(codeModel.Description);
                    matchedCode.SetLookupValue(codeModel.LookupValue);
                    DomainFacts.Raise(new CodeAdded(projectId, matchedCode, codeSet.Id));
                }

                // Runs for both reused and new codes. A reused code keeps its existing allocations
                // and receives the pasted ones as well.
                PasteAllocations(projectId, codeModel, codeSetPasteContext, codeSet.Id, matchedCode.Id);
                
                // If a pasted code id is visited a second time, the target id recorded the first
                // time is kept.
                if (!response.PastedCodesByCodeSetIdLookup[codeSet.Id].ContainsKey(codeModel.Id))
                {
                    response.PastedCodesByCodeSetIdLookup[codeSet.Id].Add(codeModel.Id, matchedCode.Id);
                }

                // Example: pasted A (id a1) with child B (parent a1). The root call maps A to
                // target code t1, then recurses with (a1, t1). That call picks B because its
                // ParentId is a1, and matches it only among t1's children.
                PopulatePastedCodes(projectId, codeSet, incomingCodeClipboardModels, response, codeSetPasteContext, codeModel.Id, matchedCode.Id);
            }
        }

        /// <summary>
        /// Applies all eight allocation kinds for one pasted code to the target code, one after
        /// another. Each step returns without a service call when the code has none of that kind or
        /// the context has no matching id map. The steps do not depend on each other's results.
        /// </summary>
        private void PasteAllocations(Guid projectId, CodeClipboardModel pastedCode, CodeSetsPasteContext context, Guid codeSetId, Guid codeId)
        {
            ApplyPastedDirectCostItemAllocations(projectId, pastedCode, context, codeSetId, codeId);
            ApplyPastedDirectCostEstimateLineAllocations(projectId, pastedCode, context, codeSetId, codeId);
            ApplyPastedOverheadCostItemAllocations(projectId, pastedCode, context, codeSetId, codeId);
            ApplyPastedOverheadCostEstimateLineAllocations(projectId, pastedCode, context, codeSetId, codeId);
            ApplyPastedResourceAllocations(projectId, pastedCode, context, codeSetId, codeId);
            ApplyPastedGroupResourceCostEstimateLineAllocations(projectId, pastedCode, context, codeSetId, codeId);
            ApplyPastedMatrixTemplateCostEstimateLineCodeAllocation(projectId, pastedCode, context, codeSetId, codeId);
            ApplyPastedMatrixTemplateCodeAllocation(projectId, pastedCode, context, codeSetId, codeId);
        }

        /// <summary>
        /// Only allocations whose pasted schedule item has a mapping in DirectItemIdLookups are
        /// kept; percentage and type are copied over. Example: a pasted allocation of 40 on item X,
        /// with X mapped to Y, becomes an allocation of 40 on Y for this code.
        /// </summary>
        private void ApplyPastedDirectCostItemAllocations(Guid projectId, CodeClipboardModel pastedCode,
            CodeSetsPasteContext context, Guid codeSetId, Guid codeId)
        {
            if (pastedCode.DirectCostItemAllocations.None() || context.DirectItemIdLookups.IsNullOrEmpty())
            {
                return;
            }

            var dcAllocations = pastedCode.DirectCostItemAllocations.Where(dca =>
                    context.DirectItemIdLookups.ContainsKey(dca.CostScheduleItemId))
                .Select(dca => new AddDirectScheduleAllocationDto()
                {
                    AllocatedPercentage = dca.Percent,
                    AllocationType = dca.Type,
                    ScheduleItemId = context.DirectItemIdLookups[dca.CostScheduleItemId].NewItemId
                }).ToArray();

            // Unmapped allocations may leave nothing to add, and then the service is not called.
            if (dcAllocations.IsNullOrEmpty())
            {
                return;
            }

            var domainRequest = new AddDirectScheduleAllocationsDto()
            {
                CodeId = codeId,
                CodeSetId = codeSetId,
                DirectScheduleItemAllocations = dcAllocations
            };
            _dcCodeAllocationUpdateDomainService.AddAllocations(projectId, domainRequest);
        }

        /// <summary>
        /// Overhead allocations carry only a percentage per item; no type is copied.
        /// </summary>
        private void ApplyPastedOverheadCostItemAllocations(Guid projectId, CodeClipboardModel pastedCode,
            CodeSetsPasteContext context, Guid codeSetId, Guid codeId)
        {
            if (pastedCode.OverheadCostItemAllocations.None() || context.OverheadItemIdLookups.IsNullOrEmpty())
            {
                return;
            }

            // Keyed by the new item id. ToDictionary throws ArgumentException if two kept
            // allocations map to the same new item id.
            var overheadAllocations = pastedCode.OverheadCostItemAllocations
                .Where(oca => context.OverheadItemIdLookups.ContainsKey(oca.CostScheduleItemId))
                .ToDictionary( oca => context.OverheadItemIdLookups[oca.CostScheduleItemId].NewItemId, 
                    oca => oca.Percent);

            if (overheadAllocations.IsNullOrEmpty())
            {
                return;
            }

            var overheadDomainRequest = new AddOverheadCostScheduleAllocationsDto()
            {
                CodeId = codeId,
                CodeSetId = codeSetId,
                ItemAllocations = overheadAllocations
            };
            _overheadCostScheduleCodeAllocationUpdateDomainService.AddAllocations(projectId, overheadDomainRequest);
        }

        /// <summary>
        /// Each mapped resource becomes a request that sets this code on the new resource, with
        /// ClearAllocation false. The pasted allocation contributes only its resource id.
        /// </summary>
        private void ApplyPastedResourceAllocations(Guid projectId, CodeClipboardModel pastedCode,
            CodeSetsPasteContext context, Guid codeSetId, Guid codeId)
        {
            if (pastedCode.ResourceAllocations.None() || context.ResourceIdLookups.IsNullOrEmpty())
            {
                return;
            }

            var resourceAllocations = pastedCode.ResourceAllocations
                .Where(ra => context.ResourceIdLookups.ContainsKey(ra.ResourceId))
                .Select(ra => new UpdateResourceCodeAllocationRequestDto()
                {
                    ClearAllocation = false,
                    CodeId = codeId,
                    CodeSetId = codeSetId,
                    ResourceId = context.ResourceIdLookups[ra.ResourceId].NewItemId
                }).ToList();
            
            // Unlike the schedule-item methods, Update is called even when the filter keeps no
            // resource.
            _resourceCodeAllocationUpdateDomainService.Update(projectId, resourceAllocations);
        }
        
        /// <summary>
        /// Allocations are grouped by their pasted schedule item. A group counts only if that item
        /// has a mapping. Within it, an allocation counts only if its pasted estimate line has a
        /// mapping in that item's NewCostEstimateLineIdByPastedId. Example: item X→Y with line
        /// L1→M1 but no mapping for L2 yields one request for line M1 under parent Y; the
        /// allocation on L2 is dropped.
        /// </summary>
        private void ApplyPastedDirectCostEstimateLineAllocations(Guid projectId, CodeClipboardModel pastedCode,
           CodeSetsPasteContext context, Guid codeSetId, Guid codeId)
        {
            if (pastedCode.DirectCostEstimateLineAllocations.None() || context.DirectItemIdLookups.IsNullOrEmpty())
            {
                return;
            }

            var groupedDirectCostEstimateLineCodeAllocationClipboardModels = pastedCode.DirectCostEstimateLineAllocations
                .GroupBy(a => a.CostScheduleItemId);

            var updateEstimateLineCodeAllocationRequestsDto = new List<UpdateScheduleEstimateLineCodeAllocationRequestDto>();
            foreach (var gp_alloc in groupedDirectCostEstimateLineCodeAllocationClipboardModels)
            {
                var itemId = gp_alloc.Key;
                var context_lookup = context.DirectItemIdLookups.GetValueOrDefault(itemId);
                if (context_lookup == null)
                {
                    continue;
                }
                
                var allocation_requests = new List<UpdateScheduleEstimateLineCodeAllocationRequestDto>();
                foreach (var allocation in gp_alloc)
                {
                    if (context_lookup.NewCostEstimateLineIdByPastedId.ContainsKey(allocation.CostEstimateLineId))
                    {
                        allocation_requests.Add(new UpdateScheduleEstimateLineCodeAllocationRequestDto()
                        {
                            CodeSetId = codeSetId,
                            CodeId = codeId,
                            EstimateLineId = context_lookup.NewCostEstimateLineIdByPastedId[allocation.CostEstimateLineId],
                            ParentId =  context_lookup.NewItemId,
                            AllocationType = allocation.Type
                        });
                    }
                }

                updateEstimateLineCodeAllocationRequestsDto.AddRange(allocation_requests);
            }
            // Called once with every request for this code, even when no group or line was mapped
            // and the list is empty.
            _costEstimateCodeAllocationUpdateDomainService.UpdateDirectScheduleCostEstimateLineCodeAllocation(projectId, updateEstimateLineCodeAllocationRequestsDto.ToList());
        }
        
        /// <summary>
        /// Same grouping and line mapping as the direct-schedule version, but it resolves through
        /// OverheadItemIdLookups and sends the result to the overhead estimate-line update.
        /// </summary>
        private void ApplyPastedOverheadCostEstimateLineAllocations(Guid projectId, CodeClipboardModel pastedCode,
            CodeSetsPasteContext context, Guid codeSetId, Guid codeId)
        {
            if (pastedCode.OverheadCostEstimateLineAllocations.None() || context.OverheadItemIdLookups.IsNullOrEmpty())
            {
                return;
            }

            var groupedOverheadCostEstimateLineCodeAllocationClipboardModels = pastedCode.OverheadCostEstimateLineAllocations
                .GroupBy(a => a.CostScheduleItemId);
            
            var updateEstimateLineCodeAllocationRequestsDto = new List<UpdateScheduleEstimateLineCodeAllocationRequestDto>();
            foreach (var gp_alloc in groupedOverheadCostEstimateLineCodeAllocationClipboardModels)
            {
                var itemId = gp_alloc.Key;
                var context_lookup = context.OverheadItemIdLookups.GetValueOrDefault(itemId);
                if (context_lookup == null)
                {
                    continue;
                }
                
                var allocation_requests = new List<UpdateScheduleEstimateLineCodeAllocationRequestDto>();
                foreach (var allocation in gp_alloc)
                {
                    if (context_lookup.NewCostEstimateLineIdByPastedId.ContainsKey(allocation.CostEstimateLineId))
                    {
                        allocation_requests.Add(new UpdateScheduleEstimateLineCodeAllocationRequestDto()
                        {
                            CodeSetId = codeSetId,
                            CodeId = codeId,
                            EstimateLineId = context_lookup.NewCostEstimateLineIdByPastedId[allocation.CostEstimateLineId],
                            ParentId = context_lookup.NewItemId,
                            AllocationType = allocation.Type
                        });
                    }
                }

                updateEstimateLineCodeAllocationRequestsDto.AddRange(allocation_requests);
            }

            _costEstimateCodeAllocationUpdateDomainService.UpdateOverheadScheduleCostEstimateLineCodeAllocation(projectId, updateEstimateLineCodeAllocationRequestsDto.ToList());
        }
        
        private void ApplyPastedGroupResourceCostEstimateLineAllocations(Guid projectId, CodeClipboardModel pastedCode,
            CodeSetsPasteContext context, Guid codeSetId, Guid codeId)
        {
            // Keeps only resource lookups that have estimate-line mappings. A null
            // ResourceIdLookups gives an empty dictionary here, which makes the method return
            // below. This dictionary only decides the early return; the loop resolves each group
            // through ResourceIdLookups itself.
            var resolvedResources =
                context.ResourceIdLookups?.Values.Where(lu => !lu.NewCostEstimateLineIdByPastedId.IsNullOrEmpty())
                    .ToDictionaryWithCapacity(k=>k.PastedId)?? new Dictionary<Guid, ItemIdLookupsContext>();
            
            if (pastedCode.GroupResourceEstimateLineAllocations.None()
                || resolvedResources.IsNullOrEmpty())
            {
                return;
            }

            var groupedGroupResourceEstimateLineCodeAllocationClipboardModels = pastedCode.GroupResourceEstimateLineAllocations
                .GroupBy(a => a.GroupResourceId);
            
            var updateEstimateLineCodeAllocationRequestsDto = new List<UpdateResourceEstimateLineCodeAllocationRequestDto>();
            foreach (var gp_alloc in groupedGroupResourceEstimateLineCodeAllocationClipboardModels)
            {
                var itemId = gp_alloc.Key;
                var context_lookup = context.ResourceIdLookups.GetValueOrDefault(itemId);
                if (context_lookup == null)
                {
                    continue;
                }
                
                var allocation_requests = new List<UpdateResourceEstimateLineCodeAllocationRequestDto>();
                foreach (var allocation in gp_alloc)
                {
                    if (context_lookup.NewCostEstimateLineIdByPastedId.ContainsKey(allocation.CostEstimateLineId))
                    {
                        allocation_requests.Add(new UpdateResourceEstimateLineCodeAllocationRequestDto()
                        {
                            CodeSetId = codeSetId,
                            CodeId = codeId,
                            EstimateLineId = context_lookup.NewCostEstimateLineIdByPastedId[allocation.CostEstimateLineId],
                            ResourceId = context_lookup.NewItemId
                        });
                    }
                }

                updateEstimateLineCodeAllocationRequestsDto.AddRange(allocation_requests);
            }
            // Called once with all collected requests, including when none were built.
            _costEstimateCodeAllocationUpdateDomainService.UpdateGroupResourceCostEstimateLineCodeAllocation(projectId, updateEstimateLineCodeAllocationRequestsDto.ToList());
        }
        
        /// <summary>
        /// Each allocation in a template group that has a mapping becomes one request, with no
        /// estimate-line check. Count is read directly, so the list must not be null; the other
        /// methods test theirs with None instead.
        /// </summary>
        private void ApplyPastedMatrixTemplateCodeAllocation(Guid projectId,
            CodeClipboardModel pastedCode, CodeSetsPasteContext context, Guid codeSetId, Guid codeId)
        {
            if (pastedCode.MatrixTemplateAllocations.Count == 0)
            {
                return;
            }

            // The same template map is used by the estimate-line matrix method below.
            var matrixTemplateIdLookups = context.MatrixCostEstimateTemplateIdLookups;

            if (matrixTemplateIdLookups.IsNullOrEmpty())
            {
                return;
            }

            var groupedMatrixcostEstimateLineCodeAllocationClipboardModels = pastedCode.MatrixTemplateAllocations
                .GroupBy(a => a.MatrixCostEstimateTemplateId);

            var updateEstimateLineCodeAllocationRequestsDto = new List<UpdateMatrixTemplateCodeAllocationRequestDto>();

            foreach (var group_allocation in groupedMatrixcostEstimateLineCodeAllocationClipboardModels)
            {
                var templateId = group_allocation.Key;
                var context_lookup = matrixTemplateIdLookups.GetValueOrDefault(templateId);
                if (context_lookup == null)
                {
                    continue;
                }
                
                foreach (var allocation in group_allocation)
                {
                    // The return value of TryGetValue is not checked. A pasted matrix id with no
                    // mapping leaves matrixId at the default value of the map's value type, and
                    // the request is still added.
                    context.MatrixIdLookups.TryGetValue(allocation.MatrixId, out var matrixId);
                    updateEstimateLineCodeAllocationRequestsDto.Add(new UpdateMatrixTemplateCodeAllocationRequestDto()
                    {
                        CodeSetId = codeSetId,
                        CodeId = codeId,
                        MatrixTemplateId = context_lookup.NewItemId,
                        MatrixId = matrixId
                    });
                }
            }

            // Called once with every request for this code, including when the loop added none.
            _matrixTemplateCodeAllocationUpdateDomainService.Update(projectId, updateEstimateLineCodeAllocationRequestsDto);
        }

        /// <summary>
        /// Like the template allocation method, but each allocation also needs its pasted estimate
        /// line mapped within the template's lookup; otherwise it is dropped.
        /// </summary>
        private void ApplyPastedMatrixTemplateCostEstimateLineCodeAllocation(Guid projectId,
            CodeClipboardModel pastedCode, CodeSetsPasteContext context, Guid codeSetId, Guid codeId)
        {
            if (pastedCode.MatrixTemplateCostEstimateLineAllocations.Count == 0)
            {
                return;
            }

            var matrixTemplateIdLookups = context.MatrixCostEstimateTemplateIdLookups;

            if (matrixTemplateIdLookups.IsNullOrEmpty())
            {
                return;
            }

            var groupedMatrixcostEstimateLineCodeAllocationClipboardModels = pastedCode.MatrixTemplateCostEstimateLineAllocations
                .GroupBy(a => a.MatrixCostEstimateTemplateId);

            var updateEstimateLineCodeAllocationRequestsDto = new List<UpdateMatrixTemplateCostEstimateLineCodeAllocationRequestDto>();

            foreach (var group_allocation in groupedMatrixcostEstimateLineCodeAllocationClipboardModels)
            {
                var templateId = group_allocation.Key;
                var context_lookup = matrixTemplateIdLookups.GetValueOrDefault(templateId);
                if (context_lookup == null)
                {
                    continue;
                }

                foreach (var allocation in group_allocation)
                {
                    if (context_lookup.NewCostEstimateLineIdByPastedId.TryGetValue(allocation.CostEstimateLineId, out var costEstimateLineId))
                    {
                        // As in the template allocation method, an unmapped matrix id gives the
                        // default value, and the request is still added.
                        context.MatrixIdLookups.TryGetValue(allocation.MatrixId, out var matrixId);
                        updateEstimateLineCodeAllocationRequestsDto.Add(new UpdateMatrixTemplateCostEstimateLineCodeAllocationRequestDto
                        {
                            CodeSetId = codeSetId,
                            CodeId = codeId,
                            EstimateLineId = costEstimateLineId,
                            MatrixTemplateId = context_lookup.NewItemId,
                            MatrixId = matrixId
                        });
                    }
                }
            }

            // One call per pasted code carries all its mapped matrix-template estimate-line
            // allocations. The list may be empty.
            _costEstimateCodeAllocationUpdateDomainService.UpdateMatrixTemplateCostEstimateLineCodeAllocation(
                projectId, updateEstimateLineCodeAllocationRequestsDto);
        }
    }
}
