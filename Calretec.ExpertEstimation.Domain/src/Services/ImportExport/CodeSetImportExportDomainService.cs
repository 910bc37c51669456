/*
 * Translates a project's code sets to and from a portable export model. Export loads the project's
 * schedule items, cost estimates, group resources and matrices into instance fields, then walks
 * every code set and swaps the Guids of schedule items and estimate lines for their line numbers.
 * Import loads the same kinds of lookups for the target project, turns those line numbers back
 * into that project's Guids, and rebuilds each code set through the writable code set repository.
 * It also records the mapping from exported to imported code set ids in the import context. The
 * converter methods read the shared fields, so they give correct results only after Export or
 * Import has filled them for the current project.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CodeSets;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

#endregion

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    /// <summary>
    /// Writes go through the unit of work held by the base class, which Import passes to the code
    /// set repository's GetForWrite.
    /// </summary>
    public class CodeSetImportExportDomainService : DomainServiceThatWritesAggregates, ICodeSetImportExportDomainService, IImportAndExport
    {
        /// <summary>
        /// Repositories and query services are injected once and used only to fill the lookup
        /// fields below at the start of Export or Import.
        /// </summary>
        private readonly ICodeSetRepository                     _codeSetRepository;
        private readonly IDirectCostScheduleRepository          _directCostScheduleRepository;
        private readonly IOverheadCostScheduleRepository        _overheadCostScheduleRepository;
        private readonly IResourceScheduleRepository            _resourceScheduleRepository;
        private readonly IDirectCostEstimatesQueryDomainService _directCostEstimatesQueryDomainService;

        private readonly IOverheadCostEstimatesQueryDomainService _overheadCostEstimatesQueryDomainService;

        private readonly IMatricesRepository _matricesRepository;

        /// <summary>
        /// Per-call lookup state, overwritten at the start of every Export and Import. Export
        /// searches these schedule items by Id, and Import searches them by LineNumber, to
        /// translate between the two forms.
        /// </summary>
        private ICollection<IDirectCostScheduleItem>           _directCostScheduleItems;
        private ICollection<IOverheadCostScheduleItem>         _overheadCostScheduleItems;
        /// <summary>
        /// Group resources keyed by resource id; their own CostEstimate resolves group resource
        /// estimate line allocations in both directions.
        /// </summary>
        private IDictionary<Guid, IUpdatableGroupResource>     _groupResourcesById;
        /// <summary>
        /// Direct and overhead estimates merged into one map keyed by estimate id, reached from a
        /// schedule item through its CostEstimateId.
        /// </summary>
        private IDictionary<Guid, IUpdatableCostEstimate>      _estimatesById;
        /// <summary>
        /// Matrices keyed by id, used only to translate matrix template estimate lines between id
        /// and line number.
        /// </summary>
        private IDictionary<Guid, IMatrix>                     _matricesById;

        /// <summary>
        /// The unit of work goes to the base class and becomes the UnitOfWork property that Import
        /// uses for writing.
        /// </summary>
        public CodeSetImportExportDomainService(ICodeSetRepository codeSetRepository,
                                                IDirectCostScheduleRepository directCostScheduleRepository,
                                                IOverheadCostScheduleRepository overheadCostScheduleRepository,
                                                IResourceScheduleRepository resourceScheduleRepository,
                                                IMatricesRepository matricesRepository,
                                                IDirectCostEstimatesQueryDomainService directCostEstimatesQueryDomainService,
                                                IOverheadCostEstimatesQueryDomainService overheadCostEstimatesQueryDomainService,
                                                IUnitOfWork unitOfWork) : base(unitOfWork)
        {
            _codeSetRepository                       = codeSetRepository;
            _directCostScheduleRepository            = directCostScheduleRepository;
            _overheadCostScheduleRepository          = overheadCostScheduleRepository;
            _resourceScheduleRepository              = resourceScheduleRepository;
            _matricesRepository                      = matricesRepository;
            _directCostEstimatesQueryDomainService   = directCostEstimatesQueryDomainService;
            _overheadCostEstimatesQueryDomainService = overheadCostEstimatesQueryDomainService;
        }

        public CodeSetExportModel[] Export(Guid projectId, ResourceSchedule projectResourceSchedule)
        {
            // The export side of the schedule lookup: ItemsById.Values gives every item of each
            // schedule, searched linearly by Id in the converters.
            _directCostScheduleItems  = _directCostScheduleRepository.GetForRead(projectId).ItemsById.Values;
            _overheadCostScheduleItems = _overheadCostScheduleRepository.GetForRead(projectId).ItemsById.Values;
            // With no resource schedule the map is empty, so every group resource estimate line
            // allocation is dropped from the export instead of failing.
            _groupResourcesById        = projectResourceSchedule?.GetResourcesOfTypeById<IUpdatableGroupResource>() ?? new Dictionary<Guid, IUpdatableGroupResource>();
            // Both query services feed the same dictionary, so a schedule item of either kind
            // finds its estimate with one lookup.
            _estimatesById             = new Dictionary<Guid, IUpdatableCostEstimate>();
            _estimatesById.AddRange(_directCostEstimatesQueryDomainService.GetCostEstimatesById(projectId));
            _estimatesById.AddRange(_overheadCostEstimatesQueryDomainService.GetCostEstimatesById(projectId));
            _matricesById = _matricesRepository.GetForRead(projectId).ItemsById;

            // The Select is run by ToArray here, while the fields still hold this project's
            // lookups; each code set becomes one export model in repository order.
            return _codeSetRepository.GetForRead(projectId)
                                     .Items.Select(ToExportModel).ToArray();
        }

        /// <summary>
        /// Scalar properties are copied unchanged; only the codes need translation, because they
        /// hold references to schedule items, estimates and matrices.
        /// </summary>
        private CodeSetExportModel ToExportModel(ICodeSet codeSet)
        {
            return new CodeSetExportModel
                   {
                       Id                             = codeSet.Id,
                       Name                           = codeSet.Name,
                       Description                    = codeSet.Description,
                       Reference                      = codeSet.Reference,
                       Items                          = ToExportModel(codeSet.Items),
                       ValuesCalculatedBasedOnSpreadResults = codeSet.ValuesCalculatedBasedOnSpreadResults,
                       InheritAllocationsMode               = codeSet.InheritAllocationsMode
                   };
        }

        /// <summary>
        /// Each code keeps its own Id and ParentId and copies its resource ids and matrix template
        /// ids as they are. Schedule item and estimate line references are rewritten as line
        /// numbers through the converters, which read the shared lookup fields.
        /// </summary>
        private CodeExportModel[] ToExportModel(IEnumerable<ICode> codes)
        {
            return codes.Select(code => new CodeExportModel
                                        {
                                            Id                                           = code.Id,
                                            ParentLevelId                                = code.ParentId,
                                            Name                                         = code.Name,
                                            Description                                  = code.Description,
                                            LookupValue                                  = code.LookupValue,
                                            Quantity                                     = code.Quantity,
                                            Unit                                         = code.Unit,
                                            ResourceIds                                  = code.ResourceIds.ToArray(),
                                            DirectScheduleItemAllocations                = ConvertDirectScheduleAllocationsForExport(code.DirectScheduleItemAllocations, _directCostScheduleItems),
                                            OverheadCostScheduleItems                    = ConvertScheduleAllocationsForExport(code.OverheadCostScheduleItems, _overheadCostScheduleItems),
                                            GroupResourceCostEstimateLineAllocations     = ConvertGroupResourceCostEstimateLineAllocationsForExport(code.GroupResourceCostEstimateLines, _groupResourcesById),
                                            DirectCostScheduleCostEstimateLines          = ConvertDirectScheduleCostEstimateLineAllocationsForExport(code.DirectCostScheduleCostEstimateLines, _directCostScheduleItems, _estimatesById),
                                            OverheadCostScheduleCostEstimateLines        = ConvertScheduleCostEstimateLineAllocationsForExport(code.OverheadCostScheduleCostEstimateLines, _overheadCostScheduleItems, _estimatesById),
                                            MatrixTemplateIds                            = ConvertMatrixTemplateAllocationsForExport(code.MatrixTemplateAllocations),
                                            MatrixTemplateCostEstimateLineAllocations    = ConvertMatrixTemplateCostEstimateLineAllocationsForExport(code.MatrixTemplateCostEstimateLines)
                                        }).ToArray();
        }

        private CodeDirectScheduleItemAllocationExportModel[] ConvertDirectScheduleAllocationsForExport(IEnumerable<ICodeDirectScheduleItemAllocation>       directScheduleItemAllocations,
                                                                                                        ICollection<IDirectCostScheduleItem> directCostScheduleItems)
        {
            var allocationExports = new List<CodeDirectScheduleItemAllocationExportModel>();
            foreach (var allocation in directScheduleItemAllocations)
            {
                // Linear search per allocation. An allocation whose item is no longer in the
                // schedule is skipped, so the exported array can be shorter than the input.
                var scheduleItem = directCostScheduleItems.FirstOrDefault(i => (i.Id == allocation.ScheduleItemId));
                if (scheduleItem != null)
                {
                    allocationExports.Add(new CodeDirectScheduleItemAllocationExportModel
                                          {
                                              Id = allocation.Id,
                                              ScheduleItemLineNumber = scheduleItem.LineNumber,
                                              AllocatedPercentage    = allocation.AllocatedPercentage,
                                              AllocationType         = allocation.AllocationType
                                          }
                                         );
                }
            }

            return allocationExports.ToArray();
        }

        /// <summary>
        /// Rekeys an item-id-to-amount map by line number. For example, {item A: 25} becomes {3:
        /// 25} when item A has line number 3. Keys matching no schedule item are dropped.
        /// </summary>
        protected Dictionary<int, decimal> ConvertScheduleAllocationsForExport(
            IDictionary<Guid, decimal> costScheduleAllocations,
            IEnumerable<ICostScheduleItem> costScheduleItems)
        {
            // The Where filter guarantees that the First call inside Select finds a match, so
            // First cannot throw here.
            var result = costScheduleAllocations.Where(a => costScheduleItems.Any(i => i.Id == a.Key))
                                                .Select(i => new {LineNumber = costScheduleItems.First(csi => csi.Id == i.Key).LineNumber, i.Value})
                                                .ToArray();

            // An empty result gives a new empty dictionary rather than calling the extension on an
            // empty array.
            return !result.Any() ? new Dictionary<int, decimal>() : result.ToDictionaryWithCapacity(i => i.LineNumber, i => i.Value);
        }

        /// <summary>
        /// Produces one export entry per allocated estimate line, addressed by schedule item line
        /// number plus estimate line number instead of by Guids.
        /// </summary>
        protected CodeDirectScheduleCostEstimateLineAllocationExportModel[] ConvertDirectScheduleCostEstimateLineAllocationsForExport(
            IEnumerable<ICodeDirectScheduleCostEstimateLineAllocation> allocatedScheduleCostEstimateLines,
            IEnumerable<ICostScheduleItem> costScheduleItems,
            IDictionary<Guid, IUpdatableCostEstimate> estimatesById)
        {
            // Allocations are grouped by schedule item so that the item and its estimate are
            // looked up once per group rather than once per allocation.
            return allocatedScheduleCostEstimateLines.GroupBy(a => a.ScheduleItemId)
                                                     .Where(a =>
                                                     {
                                                         // A group is kept only when its schedule item
                                                         // exists, the item's estimate is in the merged map,
                                                         // and at least one allocated line id is still a line
                                                         // of that estimate.
                                                         var itemAllocs = costScheduleItems.FirstOrDefault(i => i.Id == a.Key);
                                                         if (itemAllocs == null)
                                                         {
                                                             return false;
                                                         }

                                                         return estimatesById.ContainsKey(itemAllocs.CostEstimateId) &&
                                                                estimatesById[itemAllocs.CostEstimateId]
                                                                    .Lines.Any(cel => a.Any(cela => cela.EstimateLineId == cel.Id));
                                                     })
                                                     .SelectMany(itemCelAllocs =>
                                                     {
                                                         // Because the Where above already rejected groups
                                                         // without a schedule item, this lookup finds the
                                                         // item for every group that reaches it.
                                                         var scheduleItem = costScheduleItems.FirstOrDefault(i => i.Id == itemCelAllocs.Key);
                                                         if (scheduleItem == null)
                                                         {
                                                             return null;
                                                         }

                                                         // GetValueOrDefault yields null for a missing
                                                         // estimate, and the null-conditional below then
                                                         // makes every line of that group null and filtered
                                                         // out.
                                                         var estimate = estimatesById.GetValueOrDefault(scheduleItem.CostEstimateId);

                                                         return itemCelAllocs.Select(icela => new
                                                                                              {
                                                                                                  icela,
                                                                                                  estimateLine = estimate?.GetLineById(icela.EstimateLineId)
                                                                                              })
                                                                             .Where(a => a.estimateLine != null)
                                                                             .Select(a => new CodeDirectScheduleCostEstimateLineAllocationExportModel
                                                                                          {
                                                                                              ScheduleItemLineNumber  = scheduleItem.LineNumber,
                                                                                              CostEstimateLineNumber  = a.estimateLine.LineNumber,
                                                                                              AllocationType          = a.icela.AllocationType
                                                                                          })
                                                                             .ToList();
                                                     }).ToArray();
        }

        /// <summary>
        /// Rekeys an item-id-to-line-ids map as item line number to estimate line numbers, for
        /// overhead schedule allocations.
        /// </summary>
        protected Dictionary<int, List<int>> ConvertScheduleCostEstimateLineAllocationsForExport(
            IDictionary<Guid, List<Guid>> allocatedScheduleCostEstimateLines,
            IEnumerable<ICostScheduleItem> costScheduleItems,
            IDictionary<Guid, IUpdatableCostEstimate> estimatesById)
        {
            // Entries whose schedule item is gone are dropped before the Select, so the
            // FirstOrDefault inside it always returns an item.
            var result = allocatedScheduleCostEstimateLines.Where(a => costScheduleItems.FirstOrDefault(i => i.Id == a.Key) != null)
                                                           .Select(a =>
                                                           {
                                                               var costScheduleItem = costScheduleItems.FirstOrDefault(i => i.Id == a.Key);
                                                               // TryGetValue leaves estimate null when the item's
                                                               // estimate is missing; the entry is then kept with
                                                               // an empty list instead of being removed.
                                                               estimatesById.TryGetValue(costScheduleItem.CostEstimateId, out var estimate);
                                                               return new
                                                                      {
                                                                          LineNumber               = costScheduleItem.LineNumber,
                                                                          AllocatedEstimateLines = estimate?.Lines.Where(l => a.Value.Contains(l.Id))
                                                                                                           .Select(l => l.LineNumber).ToList() ?? new List<int>()
                                                                      };
                                                           })
                                                           .ToArray();

            return !result.Any() ? new Dictionary<int, List<int>>() : result.ToDictionaryWithCapacity(i => i.LineNumber, i => i.AllocatedEstimateLines);
        }

        /// <summary>
        /// Exports group resource allocations as the resource's own id plus the line numbers of the
        /// allocated lines in that resource's estimate.
        /// </summary>
        private GroupResourceCostEstimateLineCodeAllocationsExportModel[] ConvertGroupResourceCostEstimateLineAllocationsForExport(
            IDictionary<Guid, List<Guid>> allocatedGroupResourceCostEstimateLineAllocations, IDictionary<Guid, IUpdatableGroupResource> groupResourcesById)
        {
            // Allocations for group resources that are not in the map are dropped, which covers
            // every allocation when Export received no resource schedule.
            var result = allocatedGroupResourceCostEstimateLineAllocations.Where(a => groupResourcesById.ContainsKey(a.Key))
                                                                          .Select(a =>
                                                                          {
                                                                              var groupResource      = groupResourcesById[a.Key];
                                                                              var estimateLineNumbers = groupResource.CostEstimate.Lines.Where(l => a.Value.Contains(l.Id)).Select(l => l.LineNumber).ToList();
                                                                              return new
                                                                                     {
                                                                                         GroupResourceId          = groupResource.Id,
                                                                                         AllocatedEstimateLines = estimateLineNumbers
                                                                                     };
                                                                          })
                                                                          .ToArray();
            // With no surviving allocations an empty array is returned directly.
            if (!result.Any())
            {
                return new GroupResourceCostEstimateLineCodeAllocationsExportModel[0];
            }

            // The resource id is exported untranslated; the import side maps it through the
            // context's resource id map.
            return result.Select(alloc =>
                                 {
                                     return new GroupResourceCostEstimateLineCodeAllocationsExportModel
                                            {
                                                GroupResourceId          = alloc.GroupResourceId,
                                                CostEstimateLineNumbers = alloc.AllocatedEstimateLines.ToArray()
                                            };
                                 })
                         .ToArray();
        }

        /// <summary>
        /// Matrix and template ids are copied unchanged; the import side maps them through the
        /// context's matrix and template id maps.
        /// </summary>
        private MatrixTemplateCodeAllocationsExportModel[] ConvertMatrixTemplateAllocationsForExport(
            IEnumerable<ICodeMatrixTemplateAllocation> codeMatrixTemplateAllocations)
        {
            return codeMatrixTemplateAllocations.Select(mta => new MatrixTemplateCodeAllocationsExportModel
                                                               {
                                                                   MatrixId          = mta.MatrixId,
                                                                   MatrixTemplateIds = mta.MatrixTemplateIds.ToArray()
                                                               })
                                                .ToArray();
        }

        /// <summary>
        /// Keeps matrix and template ids but rewrites each estimate line id as its line number
        /// within that template's estimate.
        /// </summary>
        private MatrixTemplateCostEstimateLineCodeAllocationsExportModel[] ConvertMatrixTemplateCostEstimateLineAllocationsForExport(
            IEnumerable<ICodeMatrixTemplateCostEstimateLineAllocation> codeMatrixTemplateCostEstimateLineAllocations)
        {
            return codeMatrixTemplateCostEstimateLineAllocations.Select(mtcela => new MatrixTemplateCostEstimateLineCodeAllocationsExportModel
                                                                                  {
                                                                                      MatrixId            = mtcela.MatrixId,
                                                                                      MatrixTemplateId    = mtcela.MatrixTemplateId,
                                                                                      CostEstimateLineNumber = GetMatrixTemplateCostEstimateLineNumber(mtcela.MatrixId, mtcela.MatrixTemplateId, mtcela.EstimateLineId)
                                                                                  })
                                                                .ToArray();
        }

        /// <summary>
        /// The matrix must be in _matricesById. A line id the template estimate no longer holds
        /// exports as -1 instead of failing.
        /// </summary>
        private int GetMatrixTemplateCostEstimateLineNumber(Guid matrixId, Guid matrixTemplateId, Guid costEstimateLineId)
        {
            return _matricesById[matrixId].GetTemplate(matrixTemplateId).CostEstimate.GetLineById(costEstimateLineId)?.LineNumber ?? -1;
        }

        /// <summary>
        /// Rebuilds every exported code set in the target project under new code set ids. Shared
        /// lookups are refilled from the target project first, because all converters resolve line
        /// numbers against them.
        /// </summary>
        public void Import(IProjectImportContext importContext)
        {
            // An export without code sets imports nothing and leaves the context unchanged.
            if (importContext.ExportModel.CodeSets == null)
            {
                return;
            }

            // These lookups come from the target project, so the line numbers in the export
            // resolve to that project's items and estimates.
            _directCostScheduleItems  = _directCostScheduleRepository.GetForRead(importContext.ProjectId, false).ItemsById.Values;
            _overheadCostScheduleItems = _overheadCostScheduleRepository.GetForRead(importContext.ProjectId, false).ItemsById.Values;
            // Unlike Export, group resources come from the repository for the target project
            // rather than from a parameter.
            _groupResourcesById        = _resourceScheduleRepository.GetForRead(importContext.ProjectId, false).GetResourcesOfTypeById<IUpdatableGroupResource>();
            _estimatesById             = new Dictionary<Guid, IUpdatableCostEstimate>();
            _estimatesById.AddRange(_directCostEstimatesQueryDomainService.GetCostEstimatesById(importContext.ProjectId, false));
            _estimatesById.AddRange(_overheadCostEstimatesQueryDomainService.GetCostEstimatesById(importContext.ProjectId, false));
            _matricesById = _matricesRepository.GetForRead(importContext.ProjectId, false).ItemsById;

            // The code set aggregate is loaded for writing under the base class's unit of work;
            // each imported code set is added to it.
            var codeSets = _codeSetRepository.GetForWrite(importContext.ProjectId, UnitOfWork);

            // Each exported code set is processed fully (codes converted, set created, codes
            // inserted, fact raised) before the next one begins.
            importContext.ExportModel.CodeSets.ForEach(c =>
                                                       {
                                                           // ToArray runs the conversion eagerly, so each
                                                           // code's entry is added to CodeNewIdsByExportId
                                                           // exactly once, and before the code set is created.
                                                           var codeReInsertModels = c.Items
                                                                                     .Select(codeExportModel =>
                                                                                             {
                                                                                                 // Resource ids are translated through the context
                                                                                                 // map, which must already hold every exported
                                                                                                 // resource id; a null or empty list gives an empty
                                                                                                 // one.
                                                                                                 var resourceIds = codeExportModel.ResourceIds.IsNullOrEmpty()
                                                                                                                       ? new List<Guid>()
                                                                                                                       : codeExportModel.ResourceIds
                                                                                                                                        .Select(rid => importContext.ResourceNewIdsByExportId[rid])
                                                                                                                                        .ToList();
                                                                                                 // Codes keep their exported ids, so the map records
                                                                                                 // each id against itself for later steps that
                                                                                                 // translate code ids.
                                                                                                 importContext.CodeNewIdsByExportId.Add(codeExportModel.Id, codeExportModel.Id);
                                                                                                 return new CodeReInsertModel
                                                                                                        {
                                                                                                            Id                                           = codeExportModel.Id,
                                                                                                            ParentId                                     = codeExportModel.ParentLevelId,
                                                                                                            Name                                         = codeExportModel.Name,
                                                                                                            Description                                  = codeExportModel.Description,
                                                                                                            LookUpValue                                  = codeExportModel.LookupValue,
                                                                                                            Quantity                                     = codeExportModel.Quantity,
                                                                                                            Unit                                         = codeExportModel.Unit,
                                                                                                            ResourceIds                                  = resourceIds,
                                                                                                            DirectScheduleItemAllocations                = ConvertDirectScheduleAllocationsForImport(codeExportModel.DirectScheduleItemAllocations, _directCostScheduleItems),
                                                                                                            OverheadCostAllocations                      = ConvertCostScheduleAllocationsForImport(codeExportModel.OverheadCostScheduleItems, _overheadCostScheduleItems),
                                                                                                            GroupResourceCostEstimateLineAllocations     =
                                                                                                                ConvertGroupResourceCostEstimateLineAllocationsForImport(
                                                                                                                                                                         codeExportModel.GroupResourceCostEstimateLineAllocations,
                                                                                                                                                                         _groupResourcesById, importContext),
                                                                                                            DirectScheduleCostEstimateLineAllocations =
                                                                                                                ConvertDirectScheduleCostEstimateAllocationForImport(codeExportModel.DirectCostScheduleCostEstimateLines,
                                                                                                                                                                     _directCostScheduleItems, _estimatesById),
                                                                                                            OverheadScheduleCostEstimateLineAllocations =
                                                                                                                ConvertScheduleCostEstimateAllocationsForImport(codeExportModel.OverheadCostScheduleCostEstimateLines,
                                                                                                                                                                _overheadCostScheduleItems, _estimatesById),
                                                                                                            MatrixTemplateAllocations                    = ConvertMatrixTemplateAllocationsForImport(codeExportModel.MatrixTemplateIds,
                                                                                                                                                                          importContext),
                                                                                                            MatrixTemplateCostEstimateLineAllocations    = ConvertMatrixTemplateCostEstimateLineAllocationsForImport(
                                                                                                                                                                                                                     codeExportModel.MatrixTemplateCostEstimateLineAllocations, importContext)
                                                                                                        };
                                                                                             }).ToArray();

                                                           // The flag is true only when no root-level code
                                                           // (ParentId equal to Guid.Empty) is named
                                                           // Misallocation among the imported codes, and is
                                                           // passed on to ReInsertCodeSet.
                                                           var addUnallocatedCode = codeReInsertModels.None(i => i.Name == "Misallocation" &&
                                                                                                                 i.ParentId == Guid.Empty);
                                                           // The code set receives a fresh Guid rather than its
                                                           // exported Id; the reference recorded below links
                                                           // the two.
                                                           var codeSet = codeSets.ReInsertCodeSet(importContext.ProjectId, Guid.NewGuid(), c.Name, c.Description, c.Reference,
                                                                                                  c.ValuesCalculatedBasedOnSpreadResults, c.InheritAllocationsMode, addUnallocatedCode);

                                                           // Stores exported id, name and new id so that later
                                                           // import steps can translate references to this code
                                                           // set.
                                                           importContext.CodeSetImportReferences.Add(new CodeSetReference
                                                                                                     {
                                                                                                         ExportedId    = c.Id,
                                                                                                         CodeSetName = c.Name,
                                                                                                         ImportedId    = codeSet.Id
                                                                                                     });
                                                           // Codes are inserted only after the code set exists,
                                                           // since ReInsertCodes is called on the set that
                                                           // ReInsertCodeSet returned.
                                                           codeSet.ReInsertCodes(codeReInsertModels);

                                                           // The fact is raised once per imported code set,
                                                           // after its codes are in place.
                                                           DomainFacts.Raise<CodeSetAdded>(new CodeSetAdded(importContext.ProjectId, codeSet));
                                                       });
        }

        /// <summary>
        /// Reverses the export: each schedule item line number becomes the Id of the first item
        /// with that number in the target schedule, keeping the allocation Id, percentage and type.
        /// </summary>
        private List<CodeDirectScheduleItemAllocationReInsertModel> ConvertDirectScheduleAllocationsForImport(
            IEnumerable<CodeDirectScheduleItemAllocationExportModel> directScheduleItemAllocations, ICollection<IDirectCostScheduleItem> directCostScheduleItems)
        {
            var allocations = new List<CodeDirectScheduleItemAllocationReInsertModel>();
            foreach (var allocation in directScheduleItemAllocations)
            {
                // An allocation whose line number has no item in the target schedule is skipped
                // rather than imported with an empty id.
                var scheduleItem = directCostScheduleItems.FirstOrDefault(i => i.LineNumber == allocation.ScheduleItemLineNumber);
                if (scheduleItem != null)
                {
                    allocations.Add(new CodeDirectScheduleItemAllocationReInsertModel
                                    {
                                        Id = allocation.Id,
                                        ScheduleItemId = scheduleItem.Id,
                                        AllocatedPercentage = allocation.AllocatedPercentage,
                                        AllocationType      = allocation.AllocationType
                                    });  
                }
            }

            return allocations;
        }

        /// <summary>
        /// Rekeys a line-number-to-amount map by schedule item id. For example, {3: 25} becomes
        /// {item id: 25} when an item has line number 3.
        /// </summary>
        private Dictionary<Guid, decimal> ConvertCostScheduleAllocationsForImport(IDictionary<int, decimal> costScheduleAllocations,
                                                                                  IEnumerable<ICostScheduleItem> costScheduleItems)
        {
            // A null map or item collection gives an empty dictionary instead of throwing.
            if (costScheduleAllocations == null || costScheduleItems == null)
            {
                return new Dictionary<Guid, decimal>();
            }

            // Unmatched line numbers are filtered out first, so the First call in the Select
            // always finds an item.
            var result = costScheduleAllocations.Where(a => costScheduleItems.Any(i => i.LineNumber == a.Key))
                                                .Select(i => new {LineId = costScheduleItems.First(csi => csi.LineNumber == i.Key).Id, i.Value})
                                                .ToArray();

            return !result.Any() ? new Dictionary<Guid, decimal>() : result.ToDictionaryWithCapacity(i => i.LineId, i => i.Value);
        }

        /// <summary>
        /// Turns item line number to estimate line numbers into schedule item id to estimate line
        /// ids, for overhead schedule allocations.
        /// </summary>
        private Dictionary<Guid, List<Guid>> ConvertScheduleCostEstimateAllocationsForImport(Dictionary<int, List<int>> costScheduleCostEstimateLineAllocations,
                                                                                              IEnumerable<ICostScheduleItem> costScheduleItems, IDictionary<Guid, IUpdatableCostEstimate> costEstimateById)
        {
            if (costScheduleCostEstimateLineAllocations == null || costScheduleItems == null)
            {
                return new Dictionary<Guid, List<Guid>>();
            }

            // Entries whose line number matches no target schedule item are dropped; the First
            // call below then always succeeds.
            var result = costScheduleCostEstimateLineAllocations.Where(a => costScheduleItems.Any(i => i.LineNumber == a.Key))
                                                                .Select(a =>
                                                                {
                                                                    var costScheduleItem = costScheduleItems.First(i => i.LineNumber == a.Key);
                                                                    // A missing estimate leaves estimate null, and the
                                                                    // entry is kept with an empty list of line ids.
                                                                    costEstimateById.TryGetValue(costScheduleItem.CostEstimateId, out var estimate);
                                                                    return new
                                                                           {
                                                                               LineId           = costScheduleItem.Id,
                                                                               AllocatedEstimateLines = estimate?.Lines.Where(l => a.Value.Contains(l.LineNumber)).Select(l => l.Id).ToList() ?? new List<Guid>()
                                                                           };
                                                                })
                                                                .ToArray();

            return !result.Any() ? new Dictionary<Guid, List<Guid>>() : result.ToDictionaryWithCapacity(i => i.LineId, i => i.AllocatedEstimateLines.ToList());
        }

        /// <summary>
        /// Resolves each exported pair of schedule item line number and estimate line number into
        /// item id and estimate line id in the target project.
        /// </summary>
        private List<CodeDirectScheduleCostEstimateLineAllocationReInsertModel> ConvertDirectScheduleCostEstimateAllocationForImport(
            CodeDirectScheduleCostEstimateLineAllocationExportModel[] estimateAllocations,
            IEnumerable<ICostScheduleItem> costScheduleItems, IDictionary<Guid, IUpdatableCostEstimate> costEstimatesById)
        {
            // An empty array skips the mapping and returns a new empty list.
            if (estimateAllocations.Any())
            {
                return estimateAllocations.Select(a =>
                                                  {
                                                      // First throws when no target schedule item has the
                                                      // exported line number, so unlike the other
                                                      // converters an unmatched number stops the import
                                                      // rather than being dropped.
                                                      var scheduleItem = costScheduleItems.First(i => i.LineNumber == a.ScheduleItemLineNumber);
                                                      // A missing estimate or an unknown line number gives
                                                      // Guid.Empty as the EstimateLineId; the allocation
                                                      // is kept with that value.
                                                      var estimate     = (costEstimatesById.ContainsKey(scheduleItem.CostEstimateId))
                                                                             ? costEstimatesById[scheduleItem.CostEstimateId]
                                                                             : null;
                                                      return new CodeDirectScheduleCostEstimateLineAllocationReInsertModel
                                                             {
                                                                 ScheduleItemId          = scheduleItem.Id,
                                                                 EstimateLineId          = estimate?.GetLineByNumber(a.CostEstimateLineNumber)?.Id ?? Guid.Empty,
                                                                 AllocationType          = a.AllocationType
                                                             };
                                                  })
                                          .ToList();
            }

            return new List<CodeDirectScheduleCostEstimateLineAllocationReInsertModel>();
        }

        /// <summary>
        /// Maps exported group resource ids to their new ids and estimate line numbers to line ids
        /// in each resource's estimate in the target project.
        /// </summary>
        private Dictionary<Guid, List<Guid>> ConvertGroupResourceCostEstimateLineAllocationsForImport(
            GroupResourceCostEstimateLineCodeAllocationsExportModel[] groupResourceCostEstimateLineAllocations,
            IDictionary<Guid, IUpdatableGroupResource> groupResourcesById, IProjectImportContext importContext)
        {
            // No allocations, or no group resources in the target project, gives an empty map.
            if (groupResourceCostEstimateLineAllocations == null || groupResourcesById.IsNullOrEmpty())
            {
                return new Dictionary<Guid, List<Guid>>();
            }

            // Every exported group resource id must be in the context's resource map; a single
            // unmapped id throws before any allocation is converted.
            if (groupResourceCostEstimateLineAllocations.Any(alloc => !importContext.ResourceNewIdsByExportId.ContainsKey(alloc.GroupResourceId)))
            {
                throw new ExpertEstimationException(
                                                    "One or more Group Resource Ids could not be mapped while importing Code Allocations for Group Resource Cost Estimate Lines.");
            }

            // Keys are translated to new resource ids first, then filtered to resources present in
            // the target project, so resources mapped but absent are dropped silently.
            var result =
                groupResourceCostEstimateLineAllocations
                   .ToDictionaryWithCapacity(alloc => importContext.ResourceNewIdsByExportId[alloc.GroupResourceId], v => v.CostEstimateLineNumbers)
                   .Where(a => groupResourcesById.ContainsKey(a.Key))
                   .Select(a =>
                           {
                               var groupResource = groupResourcesById[a.Key];
                               return new
                                      {
                                          groupResource.Id,
                                          AllocatedEstimateLines = groupResource.CostEstimate.Lines.Where(l => a.Value.Contains(l.LineNumber)).Select(l => l.Id).ToList()
                                      };
                           })
                   .ToArray();

            return !result.Any() ? new Dictionary<Guid, List<Guid>>() : result.ToDictionaryWithCapacity(i => i.Id, i => i.AllocatedEstimateLines.ToList());
        }

        /// <summary>
        /// Each matrix allocation gets the matrix's new id, and the matrix's template id map is
        /// filtered to the exported template ids to give their new ids.
        /// </summary>
        private List<MatrixCodeAllocationReInsertModel> ConvertMatrixTemplateAllocationsForImport(
            MatrixTemplateCodeAllocationsExportModel[] matrixTemplateIds, IProjectImportContext importContext)
        {
            if (matrixTemplateIds == null)
            {
                return new List<MatrixCodeAllocationReInsertModel>();
            }

            // Both context maps are indexed by the exported matrix id and must contain it.
            // Exported template ids missing from the template map are dropped, and the new ids
            // follow that map's order.
            return matrixTemplateIds.Select(matrix => new MatrixCodeAllocationReInsertModel
                                                      {
                                                          MatrixId = importContext.MatrixNewIdsByExportId[matrix.MatrixId],
                                                          MatrixTemplateIds = importContext.MatrixTemplateNewIdsByExportId[matrix.MatrixId]
                                                                                           .Where(templateMapping => matrix.MatrixTemplateIds.Contains(templateMapping.Key))
                                                                                           .Select(templateMapping => templateMapping.Value).ToList()
                                                      }).ToList();
        }

        /// <summary>
        /// Converts matrix template estimate line allocations to new matrix and template ids plus
        /// the estimate line id found in the target template.
        /// </summary>
        private List<CodeMatrixTemplateCostEstimateLineAllocationReInsertModel> ConvertMatrixTemplateCostEstimateLineAllocationsForImport(
            MatrixTemplateCostEstimateLineCodeAllocationsExportModel[] matrixTemplateCostEstimateLineAllocations, IProjectImportContext importContext)
        {
            if (matrixTemplateCostEstimateLineAllocations == null)
            {
                return new List<CodeMatrixTemplateCostEstimateLineAllocationReInsertModel>();
            }

            // The exported matrix id and template id must both be in the context maps, since each
            // is read with an indexer and looked up again for the line id.
            return matrixTemplateCostEstimateLineAllocations.Select(matrix => new CodeMatrixTemplateCostEstimateLineAllocationReInsertModel
                                                                              {
                                                                                  MatrixId          = importContext.MatrixNewIdsByExportId[matrix.MatrixId],
                                                                                  MatrixTemplateId  = importContext.MatrixTemplateNewIdsByExportId[matrix.MatrixId][matrix.MatrixTemplateId],
                                                                                  EstimateLineId    = GetMatrixTemplateCostEstimateLineId(importContext.MatrixNewIdsByExportId[matrix.MatrixId],
                                                                                                                                             importContext.MatrixTemplateNewIdsByExportId[matrix.MatrixId][matrix.MatrixTemplateId],
                                                                                                                                             matrix.CostEstimateLineNumber)
                                                                              }).ToList();
        }

        /// <summary>
        /// Uses the new matrix and template ids, so _matricesById, loaded from the target project,
        /// must already hold the imported matrix; an unknown line number gives Guid.Empty.
        /// </summary>
        private Guid GetMatrixTemplateCostEstimateLineId(Guid matrixId, Guid matrixTemplateId, int costEstimateLineNumber)
        {
            return _matricesById[matrixId].GetTemplate(matrixTemplateId).CostEstimate.GetLineByNumber(costEstimateLineNumber)?.Id ?? Guid.Empty;
        }
    }
}
