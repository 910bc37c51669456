/*
 * Builds the cost-payment-lag tree the cash-flow calculation uses for one project and scenario.
 * Every category folder and resource in the project's resource schedule, plus a global node with
 * the empty id, is wrapped in a calculation model and fed the scenario's item of the same id. Each
 * model is then linked to its parent by id. The returned dictionary gives each node's effective
 * cost delay by folder or resource id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.CalculationModels;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.CostPaymentLag
{
    public class CostPaymentLagItemGenerator : ICostPaymentLagItemGenerator
    {
        private readonly IResourceScheduleRepository _resourceScheduleRepository;

        public CostPaymentLagItemGenerator(IResourceScheduleRepository resourceScheduleRepository)
        {
            _resourceScheduleRepository = resourceScheduleRepository;
        }

        public IDictionary<Guid, ICostPaymentLagItemCalculationModel> GenerateCostPaymentLagItemsForCalculation(Guid projectId, ICashFlowScenario activeScenario)
        {
            var resourceSchedule = _resourceScheduleRepository.GetForRead(projectId, false);

            // ToDictionary throws if the scenario holds two items with the same id.
            var costPaymentLagItemsById = activeScenario.ScenarioOptions.CostPaymentLagItems.ToDictionary(i => i.Id, i => i);

            var cashFlowResourceFolders = resourceSchedule.CategoryFolders.Select(cf =>
                new CostPaymentLagItemCalculationModel(cf.Id, costPaymentLagItemsById.ContainsKey(cf.Id) ? costPaymentLagItemsById[cf.Id] : null, cf.ParentId));

            // A resource's FolderId serves as its parent id, so resources hang under their folder.
            var cashFlowResources = resourceSchedule.GetResourcesOfType<IBaseResource>().Select(res =>
                new CostPaymentLagItemCalculationModel(res.Id, costPaymentLagItemsById.TryGetValue(res.Id, out ICostPaymentLagItem item) ? item : null, res.FolderId));

            var costPaymentLagCalculationModels = new List<CostPaymentLagItemCalculationModel>
            {
                // The "global model", is different to other models because there is no concrete resource/cost folder file to derive it from
                new CostPaymentLagItemCalculationModel(Guid.Empty, costPaymentLagItemsById.TryGetValue(Guid.Empty, out ICostPaymentLagItem globalItem) ? globalItem : null, Guid.Empty)
            };

            costPaymentLagCalculationModels.AddRange(cashFlowResourceFolders.Concat(cashFlowResources));

            // Ids must be unique across folders, resources and the global node, or ToDictionary
            // throws.
            var costPaymentLagCalculationModelItemsById = costPaymentLagCalculationModels.ToDictionary(i => i.Id, i => i as ICostPaymentLagItemCalculationModel);
            // Every ParentId must match a model, or the indexer throws. The global node, whose
            // parent id is the empty id, becomes its own parent.
            costPaymentLagCalculationModels.ForEach(cppi => cppi.ParentItem = costPaymentLagCalculationModelItemsById[cppi.ParentId]);
            return costPaymentLagCalculationModelItemsById;
        }

    }
}
