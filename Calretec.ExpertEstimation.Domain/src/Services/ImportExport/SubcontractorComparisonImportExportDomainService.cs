/*
 * Converts a project's subcontractor comparisons into portable export models, and rebuilds
 * comparisons from those models during a project import. On export, links to direct cost schedule
 * items are replaced by the items' line numbers. On import, those line numbers are looked up in
 * the target project's cost schedule, and every comparison, comparison item, subcontractor and
 * subcontractor item gets a fresh Guid. Resource ids are remapped through the import context's
 * ResourceNewIdsByExportId table, and nested cost estimates are passed to the cost estimate
 * import/export service in both directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Services.Calculators.RateSource;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    /// <summary>
    /// Relies on the cost estimate service for nested estimates and on the update service to
    /// refresh cost schedule items once each imported comparison is fully built.
    /// </summary>
    public class SubcontractorComparisonImportExportDomainService :
        DomainServiceThatWritesAggregates, ISubcontractorComparisonImportExportDomainService, IImportAndExport
    {
        private readonly ISubcontractorComparisonRepository _subcontractorComparisonRepository;
        /// <summary>
        /// Only ever read here: the schedule supplies line numbers on export and the line-number
        /// lookup on import.
        /// </summary>
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly ICostEstimateImportExportDomainService _costEstimateImportExportDomainService;
        private readonly ISubcontractorComparisonUpdateDomainService _subcontractorComparisonUpdateDomainService;

        public SubcontractorComparisonImportExportDomainService(IUnitOfWork unitOfWork,
            ISubcontractorComparisonRepository subcontractorComparisonRepository,
            IDirectCostScheduleRepository directCostScheduleRepository,
            ICostEstimateImportExportDomainService costEstimateImportExportDomainService,
            ISubcontractorComparisonUpdateDomainService subcontractorComparisonUpdateDomainService) : base(unitOfWork)
        {
            _subcontractorComparisonRepository = subcontractorComparisonRepository;
            _directCostScheduleRepository = directCostScheduleRepository;
            _costEstimateImportExportDomainService = costEstimateImportExportDomainService;
            _subcontractorComparisonUpdateDomainService = subcontractorComparisonUpdateDomainService;
        }

        /// <summary>
        /// Returns one model per comparison, in the aggregate's order. The cost schedule is loaded
        /// once and shared by every comparison, and each comparison item's CostScheduleItemId must
        /// exist in ItemsById or the indexer throws.
        /// </summary>
        public SubcontractorComparisonExportModel[] Export(Guid projectId, bool withSpreadsheetLinks)
        {
            var subcontractorComparisons = 
                _subcontractorComparisonRepository.GetForRead(projectId, true);

            var exportModels = new List<SubcontractorComparisonExportModel>();

            var directCostSchedule = _directCostScheduleRepository.GetForRead(projectId, true);

            foreach (var comparison in subcontractorComparisons.Comparisons)
            {
                var comparisonItems =
                    ExportComparisonItems(comparison.Items, directCostSchedule.ItemsById);

                var costScheduleLineNumbers = comparison.Items.ToDictionaryWithCapacity(i => i.Id,
                    i => directCostSchedule.ItemsById[i.CostScheduleItemId].LineNumber);

                var exportModel = new SubcontractorComparisonExportModel
                {
                    Name = comparison.Name,
                    Description = comparison.Description,
                    IsConfirmed = comparison.IsConfirmed,
                    Items = comparisonItems,
                    Subcontractors = ExportSubcontractors(comparison.Subcontractors, 
                        comparison.SelectedSubcontractorId, costScheduleLineNumbers, withSpreadsheetLinks),
                    QuotedResourceIds = comparison.QuotedResourceIds.ToArray()
                };

                exportModels.Add(exportModel);
            }

            return exportModels.ToArray();
        }

        private SubcontractorExportModel[] ExportSubcontractors(IReadOnlyCollection<ISubcontractor> subcontractors,
            Guid selectedSubcontractorId, IDictionary<Guid, int> costScheduleLineNumbersByComparisonItemId,
            bool withSpreadsheetLinks)
        {
            var subcontractorExports = new List<SubcontractorExportModel>(subcontractors.Count);

            foreach (var subcontractor in subcontractors)
            {
                // The old Id is written so that import can remap rate-source references between
                // subcontractors. The comparison's selected subcontractor becomes a flag on each
                // subcontractor.
                var export = new SubcontractorExportModel
                {
                    Id = subcontractor.Id,
                    Name = subcontractor.Name,
                    Notes = subcontractor.Notes,
                    Factor = subcontractor.Factor,
                    IsExcluded = subcontractor.IsExcluded,
                    IsAutomaticProportioned = subcontractor.IsAutomaticProportioned,
                    IsSelectedSubcontractor = subcontractor.Id == selectedSubcontractorId,
                    Items = ExportSubcontractorItems(subcontractor.Items,
                        costScheduleLineNumbersByComparisonItemId,
                        withSpreadsheetLinks),
                    CostEstimate = 
                        _costEstimateImportExportDomainService.Export(subcontractor.CostEstimate, withSpreadsheetLinks)
                };

                subcontractorExports.Add(export);
            }

            return subcontractorExports.ToArray();
        }

        /// <summary>
        /// RateSourceSubcontractorId is written unchanged as an id of this project, and
        /// GetRateSourceSubcontractorIdFromExportModel translates it on import. The exported
        /// EstimatedQuantity is taken from OverrideEstimatedQuantity.
        /// </summary>
        private SubcontractorItemExportModel[] ExportSubcontractorItems(IReadOnlyCollection<ISubcontractorItem> subcontractorItems, 
            IDictionary<Guid, int> costScheduleLineNumbersByComparisonItemId, bool withSpreadsheetLinks)
        {
            var transformationItemExports =
                new List<SubcontractorItemExportModel>(subcontractorItems.Count);

            foreach (var subcontractorItem in subcontractorItems)
            {
                var itemExport = new SubcontractorItemExportModel
                {
                    CostScheduleLineNumber = costScheduleLineNumbersByComparisonItemId[subcontractorItem.SubcontractorComparisonItemId],
                    QuotersRate = subcontractorItem.QuotedRate,
                    Comments = subcontractorItem.Comments,
                    Factor = subcontractorItem.Factor,
                    ResourceState = subcontractorItem.ResourceState,
                    OverrideQuantity = subcontractorItem.OverrideQuantity,
                    EstimatedQuantity = subcontractorItem.OverrideEstimatedQuantity,
                    IndependentCostEstimatePercent = subcontractorItem.IndependentCostEstimatePercent,
                    CostEstimate = 
                        _costEstimateImportExportDomainService.Export(subcontractorItem.CostEstimate, withSpreadsheetLinks),
                    RateSourceSubcontractorId = subcontractorItem.RateSourceSubcontractorId,
                    UseQuantityOnly = subcontractorItem.UseQuantityOnly,
                };

                transformationItemExports.Add(itemExport);
            }

            return transformationItemExports.ToArray();
        }

        /// <summary>
        /// ResourceId is exported unchanged, which is why import requires every such id to appear
        /// in ResourceNewIdsByExportId.
        /// </summary>
        private static SubcontractorComparisonItemExportModel[] ExportComparisonItems(IReadOnlyCollection<ISubcontractorComparisonItem> comparisonItems,
            IDictionary<Guid, Entities.DirectCostScheduleAggregate.IDirectCostScheduleItem> costScheduleItemsById)
        {
            var comparisonItemExports = new List<SubcontractorComparisonItemExportModel>(comparisonItems.Count);

            foreach (var comparisonItem in comparisonItems)
            {
                var costScheduleItem = costScheduleItemsById[comparisonItem.CostScheduleItemId];

                var exportModel = new SubcontractorComparisonItemExportModel
                {
                    ResourceId = comparisonItem.ResourceId,
                    CostScheduleItemLineNumber = costScheduleItem.LineNumber,
                    Quantity = comparisonItem.Quantity,
                    EstimatedQuantity = comparisonItem.EstimatedQuantity
                };

                comparisonItemExports.Add(exportModel);
            }

            return comparisonItemExports.ToArray();
        }

        /// <summary>
        /// Does nothing when the export holds no comparisons. Each exported comparison is appended
        /// as a new comparison, and the comparisons already in the aggregate are not touched by
        /// this method.
        /// </summary>
        public void Import(IProjectImportContext importContext)
        {
            if (importContext.ExportModel.SubcontractorComparisons.IsNullOrEmpty())
            {
                return;
            }

            var projectId = importContext.ProjectId;
            var subcontractorComparisons = 
                _subcontractorComparisonRepository.GetForWrite(projectId, UnitOfWork);

            var directCostSchedule =
                _directCostScheduleRepository.GetForRead(projectId, false);

            // Keyed by line number, with the cost schedule item as value. Every line number the
            // export refers to must exist in the target schedule, or the lookups in the
            // FromExportModel methods throw.
            var costScheduleLineNumbersByItem = directCostSchedule.ItemsById.Values
                .ToDictionaryWithCapacity(csi => csi.LineNumber);

            foreach (var comparisonExport in importContext.ExportModel.SubcontractorComparisons)
            {
                // Created before the children so that subcontractors and their items can carry
                // their parent comparison's id when they are constructed.
                var newComparisonId = Guid.NewGuid();

                var importedItems = ImportComparisonItems(
                    comparisonExport.Items, costScheduleLineNumbersByItem, importContext);

                // Reverse lookup from a cost schedule line number to the new comparison item id,
                // used to attach each imported subcontractor item to its comparison item.
                var newItemsByLineNumber = importedItems
                    .ToDictionaryWithCapacity(i => directCostSchedule.ItemsById[i.CostScheduleItemId].LineNumber, 
                        i => i.Id);

                var importedSubcontractors = ImportSubcontractors(
                    newComparisonId, comparisonExport.Subcontractors,
                    newItemsByLineNumber, costScheduleLineNumbersByItem, importContext,
                    out var newSelectedSubcontractorId);

                // If no exported subcontractor carried the selected flag, the self-performing
                // subcontractor is chosen instead, and Single throws when there is none or more
                // than one. If several carried the flag, the last one in the list was kept by
                // ImportSubcontractors.
                if (newSelectedSubcontractorId == default)
                {
                    newSelectedSubcontractorId = importedSubcontractors.Single(s => s.IsSelfPerformingSubcontractor).Id;
                }

                // A null list on an unconfirmed comparison gives no quoted resources. A null list
                // on a confirmed comparison is rebuilt from those item resources that have a new
                // id, so the mapping below cannot fail for them. A resource used by two items
                // appears twice.
                var quotedResourceIds = comparisonExport.QuotedResourceIds ?? Array.Empty<Guid>();

                if (comparisonExport.QuotedResourceIds is null && comparisonExport.IsConfirmed)
                {
                    var newResourceIds = importContext.ResourceNewIdsByExportId;
                    quotedResourceIds = comparisonExport.Items
                        .Where(item => newResourceIds.ContainsKey(item.ResourceId))
                        .Select(item => item.ResourceId)
                        .ToArray();
                }

                var newQuotedResourceIds = GetNewQuotedResourceIds(importContext, quotedResourceIds);

                var newComparison = new Entities.SubcontractorComparisonsAggregate.SubcontractorComparison(newComparisonId,
                    comparisonExport.Name, comparisonExport.Description, importedItems,
                    importedSubcontractors, newSelectedSubcontractorId,
                    comparisonExport.IsConfirmed, Guid.NewGuid(), newQuotedResourceIds);

                // Receives the complete comparison, with its items, subcontractors and selection,
                // before the comparison is added to the aggregate.
                _subcontractorComparisonUpdateDomainService.UpdateCostScheduleItems(importContext.ProjectId, newComparison, null);

                subcontractorComparisons.AddComparison(newComparison);
            }
        }

        /// <summary>
        /// Translates exported resource ids to the target project's ids. The first id with no
        /// mapping throws out of Import rather than being dropped.
        /// </summary>
        private static Guid[] GetNewQuotedResourceIds(IProjectImportContext importContext, Guid[] quotedResourceIds)
        {
            return quotedResourceIds.Select(id =>
            {
                if (importContext.ResourceNewIdsByExportId.TryGetValue(id, out var newId))
                {
                    return newId;
                }

                throw new ExpertEstimationException($"The Resource Id {id} could not be mapped to a new Resource Id.");
            })
            .ToArray();
        }

        /// <summary>
        /// Works in two passes. The first pass creates each subcontractor with no items and records
        /// old-to-new id pairs. The second pass builds the items, which may name another
        /// subcontractor, possibly one later in the list, as their rate source, so the id map must
        /// be complete before any item is built.
        /// </summary>
        private IReadOnlyCollection<Subcontractor> ImportSubcontractors(Guid newComparisonId, 
            SubcontractorExportModel[] models,
            IReadOnlyDictionary<int, Guid> comparisonItemIdsByCostScheduleLineNumber,
            IReadOnlyDictionary<int, Entities.DirectCostScheduleAggregate.IDirectCostScheduleItem> costScheduleItemsByLineNumber,
            IProjectImportContext context, out Guid selectedSubcontractorId)
        {
            var importedSubcontractors = new List<Subcontractor>(models.Length);
            selectedSubcontractorId = Guid.Empty;

            var newSubcontractorIdByExportId = new Dictionary<Guid, Guid>();
            var subcontractorExportModels = new Dictionary<Guid, SubcontractorExportModel>();

            foreach (var subcontractorExport in models)
            {
                var newSubcontractorId = Guid.NewGuid();
                // A missing Factor defaults to 1 and a missing IsExcluded to false. The
                // subcontractor's cost estimate is imported now, while its items are attached in
                // the second pass.
                var subcontractor = new Subcontractor(
                    newSubcontractorId,
                    newComparisonId,
                    subcontractorExport.Name,
                    subcontractorExport.Notes,
                    subcontractorExport.Factor ?? 1,
                    Array.Empty<SubcontractorItem>(),
                    _costEstimateImportExportDomainService.Import(subcontractorExport.CostEstimate, context),
                    subcontractorExport.IsAutomaticProportioned,
                    subcontractorExport.IsExcluded ?? false);

                // Exports with an empty Id are not registered, so items that reference them fall
                // back to their own subcontractor. Two exports sharing a non-empty Id make
                // Dictionary.Add throw.
                if (subcontractorExport.Id != Guid.Empty)
                {
                    newSubcontractorIdByExportId.Add(subcontractorExport.Id, subcontractor.Id);
                }

                // Keyed by the new id, so the second pass can find each subcontractor's export
                // model.
                subcontractorExportModels.Add(newSubcontractorId, subcontractorExport);
                importedSubcontractors.Add(subcontractor);

                if (subcontractorExport.IsSelectedSubcontractor)
                {
                    selectedSubcontractorId = subcontractor.Id;
                }
            }

            foreach (var subcontractor in importedSubcontractors)
            {
                var subcontractorExport = subcontractorExportModels[subcontractor.Id];

                var subcontractorItems = ImportSubcontractorItems(
                    newComparisonId, subcontractor.Id, subcontractorExport.Items, 
                    comparisonItemIdsByCostScheduleLineNumber, costScheduleItemsByLineNumber,
                    newSubcontractorIdByExportId, context);

                subcontractor.SetItems(context.ProjectId, subcontractorItems, false);
            }

            return importedSubcontractors;
        }

        private SubcontractorItem[] ImportSubcontractorItems(Guid subcontractorComparisonId, 
            Guid subcontractorId,
            SubcontractorItemExportModel[] models, 
            IReadOnlyDictionary<int, Guid> comparisonItemIdsByLineNumber,
            IReadOnlyDictionary<int, Entities.DirectCostScheduleAggregate.IDirectCostScheduleItem> costScheduleItemsByLineNumber,
            IReadOnlyDictionary<Guid, Guid> newSubcontractorIdByExportId,
            IProjectImportContext context)
        {
            // A null or empty item list leaves the subcontractor with no items.
            if (models.IsNullOrEmpty())
            {
                return Array.Empty<SubcontractorItem>();
            }

            return models.Select(m => FromExportModel(subcontractorComparisonId, subcontractorId,
                    comparisonItemIdsByLineNumber, costScheduleItemsByLineNumber,
                    newSubcontractorIdByExportId, context, m))
                .ToArray();
        }

        /// <summary>
        /// Both the comparison item id and the cost schedule item id are resolved from the exported
        /// line number. A line number that has no comparison item in this comparison makes the
        /// lookup throw. A missing Factor becomes 1 and a missing ResourceState becomes Unplugged.
        /// </summary>
        private SubcontractorItem FromExportModel(Guid subcontractorComparisonId, Guid subcontractorId,
            IReadOnlyDictionary<int, Guid> comparisonItemIdsByLineNumber,
            IReadOnlyDictionary<int, Entities.DirectCostScheduleAggregate.IDirectCostScheduleItem> costScheduleItemsByLineNumber,
            IReadOnlyDictionary<Guid, Guid> newSubcontractorIdByExportId,
            IProjectImportContext context, SubcontractorItemExportModel exportModel)
        {
            var rateSourceSubcontractorId = GetRateSourceSubcontractorIdFromExportModel(
                subcontractorId, newSubcontractorIdByExportId, exportModel);

            var costEstimate = _costEstimateImportExportDomainService.Import(exportModel.CostEstimate, context);

            return new SubcontractorItem(Guid.NewGuid(),
                subcontractorComparisonId,
                comparisonItemIdsByLineNumber[exportModel.CostScheduleLineNumber],
                costScheduleItemsByLineNumber[exportModel.CostScheduleLineNumber].Id,
                subcontractorId,
                exportModel.Comments,
                exportModel.Factor ?? decimal.One,
                exportModel.ResourceState ?? BaseResourceState.Unplugged,
                exportModel.OverrideQuantity,
                exportModel.EstimatedQuantity,
                exportModel.QuotersRate,
                exportModel.IndependentCostEstimatePercent,
                costEstimate,
                rateSourceSubcontractorId,
                exportModel.UseQuantityOnly);
        }

        /// <summary>
        /// Has three outcomes. An id that RateSourceCalculator treats as calculated is kept
        /// unchanged. An id of an exported subcontractor is replaced by that subcontractor's new
        /// id. Any other id falls back to the item's own subcontractor. Example: old id X mapped to
        /// new id Y returns Y, while an unmapped old id Z returns subcontractorId.
        /// </summary>
        private static Guid GetRateSourceSubcontractorIdFromExportModel(Guid subcontractorId,
            IReadOnlyDictionary<Guid, Guid> newSubcontractorIdByExportId, SubcontractorItemExportModel exportModel)
        {
            if (RateSourceCalculator.IsCalculatedRateSourceId(exportModel.RateSourceSubcontractorId))
            {
                return exportModel.RateSourceSubcontractorId;
            }

            if (!newSubcontractorIdByExportId.TryGetValue(exportModel.RateSourceSubcontractorId,
                    out var rateSourceSubcontractorId))
            {
                return subcontractorId;
            }

            return rateSourceSubcontractorId;
        }

        private static SubcontractorComparisonItem[] ImportComparisonItems(
            SubcontractorComparisonItemExportModel[] models,
            IDictionary<int, Entities.DirectCostScheduleAggregate.IDirectCostScheduleItem> costScheduleItemsByLineNumber,
            IProjectImportContext importContext)
        {
            // Keeps the export order, and each model must pass the checks in FromExportModel.
            return models.Select(model => FromExportModel(costScheduleItemsByLineNumber, importContext, model))
                .ToArray();
        }

        private static SubcontractorComparisonItem FromExportModel(
            IDictionary<int, Entities.DirectCostScheduleAggregate.IDirectCostScheduleItem> costScheduleItemsByLineNumber,
            IProjectImportContext importContext, SubcontractorComparisonItemExportModel model)
        {
            // Each comparison item's resource must already have been imported, and an unmapped id
            // stops the import with an exception.
            if (!importContext.ResourceNewIdsByExportId.TryGetValue(model.ResourceId, out var resourceId))
            {
                throw new ExpertEstimationException($"A new Resource Id could not be found for {model.ResourceId}.");
            }

            var costScheduleItem = costScheduleItemsByLineNumber[model.CostScheduleItemLineNumber];
            var costScheduleItemId = costScheduleItem.Id;
            // Falls back to the cost schedule item's quantity, then to 1. A model quantity of 5
            // gives 5; a null model quantity with a schedule quantity of 20 gives 20; both null
            // gives 1. EstimatedQuantity is copied without any fallback.
            var quantity = model.Quantity ?? costScheduleItem.Quantity ?? decimal.One;

            return new SubcontractorComparisonItem(Guid.NewGuid(),
                costScheduleItemId,
                resourceId,
                quantity,
                model.EstimatedQuantity);
        }
    }
}
