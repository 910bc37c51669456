/*
 * Builds one calculation model per node of the project's resource schedule: a root keyed by
 * Guid.Empty, each category folder and each resource. Each model carries the active scenario's
 * cost payment processing item with the same Id, or null when none matches. The models are
 * collected in a dictionary by Id, and each is then linked to its parent model through its parent
 * Id. Finally, each model that does not inherit gets processing dates from the date generator
 * picked by its AccrualType. The returned dictionary holds every model, including the root.
 */
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Metadata;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.AccrualPaymentDateGenerators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.CalculationModels;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.CostPaymentProcessing
{
    public class CostPaymentProcessingItemGenerator : ICostPaymentProcessingItemGenerator
    {
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        /// <summary>
        /// Generator lookup by accrual type, built once from the Autofac metadata entries; each
        /// entry's AccrualTypeMetadata supplies the key.
        /// </summary>
        private readonly Dictionary<AccrualType, IAccrualPaymentDateGenerator> _accrualPaymentDateGenerators;

        public CostPaymentProcessingItemGenerator(IEnumerable<Meta<IAccrualPaymentDateGenerator, AccrualTypeMetadata>> accrualPaymentDateGenerators, IResourceScheduleRepository resourceScheduleRepository)
        {
            _resourceScheduleRepository = resourceScheduleRepository;
            _accrualPaymentDateGenerators =
                accrualPaymentDateGenerators
                    .ToDictionaryWithCapacity(g => g.Metadata.AccrualType, g => g.Value);
        }

        public IDictionary<Guid, ICostPaymentProcessingItemCalculationModel> GenerateCostPaymentProcessingItemsForCalculation(Guid projectId, ICashFlowScenario activeScenario)
        {
            var resourceSchedule = _resourceScheduleRepository.GetForRead(projectId, false);
            // ToDictionary throws ArgumentException if the scenario holds two items with the same
            // Id.
            var costPaymentItemsById = activeScenario.ScenarioOptions.CostPaymentProcessingItems.ToDictionary(i => i.Id, i => i);
            // Deferred query: folders are only enumerated when AddRange runs below.
            var categoryFoldersCalculationModels = resourceSchedule.CategoryFolders
                .Select(cf => new CostPaymentProcessingItemCalculationModel(cf.Id, costPaymentItemsById.ContainsKey(cf.Id) ? costPaymentItemsById[cf.Id] : null, cf.ParentId));
            var resourceCalculationModels =
                resourceSchedule
                    .GetResourcesOfType<IBaseResource>()
                    .Select(res => new CostPaymentProcessingItemCalculationModel(res.Id, costPaymentItemsById.TryGetValue(res.Id, out var cppi) ? cppi : null, res.FolderId));
            // The root model uses Guid.Empty both as its own Id and as its parent Id, so the
            // parent lookup below links it to itself.
            var resourceScheduleCalculationModel = new List<CostPaymentProcessingItemCalculationModel>
            {
                new CostPaymentProcessingItemCalculationModel(Guid.Empty, costPaymentItemsById.TryGetValue(Guid.Empty, out var cppiValue) ? cppiValue : null, Guid.Empty)
            };
            // The list order is root, then folders, then resources; later steps walk this same
            // list.
            resourceScheduleCalculationModel.AddRange(categoryFoldersCalculationModels.Concat(resourceCalculationModels));
            var costPaymentProcessingItemsById =
                 resourceScheduleCalculationModel
                    .ToDictionary(i => i.Id, i => (ICostPaymentProcessingItemCalculationModel)i);
            // The indexer throws KeyNotFoundException when a parent Id has no model, so every
            // FolderId and ParentId must name a folder in this schedule or Guid.Empty.
            resourceScheduleCalculationModel.ForEach(cppi => cppi.ParentItem = costPaymentProcessingItemsById[cppi.ParentId]);
            ResolveCostPaymentProcessingDatesForItems(resourceScheduleCalculationModel, activeScenario);
            return costPaymentProcessingItemsById;
        }

        private void ResolveCostPaymentProcessingDatesForItems(List<CostPaymentProcessingItemCalculationModel> costPaymentProcessingItems, ICashFlowScenario activeScenario)
        {
            activeScenario.TryGetDateRange(out var dateRange);
            // Inheriting items get no dates of their own here; only the others are processed.
            var outstandingCostPaymentProcessingItems = costPaymentProcessingItems.Where(cppi => !cppi.IsInheriting).ToArray();
            foreach (var costPaymentProcessingItem in outstandingCostPaymentProcessingItems)
            {
                // Throws KeyNotFoundException if no generator was registered for the item's
                // AccrualType.
                var accrualPaymentDateGenerator = _accrualPaymentDateGenerators[costPaymentProcessingItem.AccrualType];
                costPaymentProcessingItem.ProcessingDates.AddRange(accrualPaymentDateGenerator.GenerateDates(dateRange, costPaymentProcessingItem));
            }
        }
    }
}
